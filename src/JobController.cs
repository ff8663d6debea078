/*
 * Builds a job sign from the prefab at the job's ToIndex slot and passes the sign its difficulty.
 */
using UnityEngine;

public class JobController : SingletonBehaviour<JobController>
{
	[HideInInspector] public GameObject[] signPrefabs;

	public GameObject CreateSign(JobType jobType, int difficulty)
	{
		int index = jobType.ToIndex();
		// Returns null for a -1 slot, a slot past the array, or an empty prefab entry.
		if( index >= 0 && signPrefabs.Length > index && null != signPrefabs[index] )
		{
			GameObject gameObject 					= Instantiate(signPrefabs[index], Vector3.zero, Quaternion.identity) as GameObject;
			LaunchMinigameOnClick launch			= gameObject.GetComponent<LaunchMinigameOnClick>();
			launch.difficulty 						= difficulty;
			return gameObject;
		}
		return null;
	}
}
