/*
 * Sends this object's Job flags to itself and its ancestors as AddBuilding.
 */
using UnityEngine;

public class JobBuilding : MonoBehaviour
{
	void Start()
	{
		Job component					= gameObject.GetComponent<Job>();
		SendMessageUpwards("AddBuilding", component.availableJobs, SendMessageOptions.DontRequireReceiver);
	}
}
