/*
 * Maps job types to small integer slots and level names to job types, and in the editor draws one
 * icon for each job set on the object. ToIndex gives the listed JobType values the slots 0 to 12,
 * which are used as array positions for sign prefabs. GetTypeFromLevelName tests substrings in a
 * fixed order. OnDrawGizmos reads availableJobs as a set of single-bit flags.
 */
using System.Collections.Generic;
using UnityEngine;

public static class JobTypeExtensions
{
	public static int ToIndex(this JobType type)
	{
		switch(type)
		{
		case JobType.Police:
			return 0;
		case JobType.Fire:
			return 1;
		case JobType.CoastGuard:
			return 2;
		case JobType.Airport:
			return 3;
		case JobType.Racer:
			return 4;
		case JobType.Emergency:
			return 5;
		case JobType.Raid:
			return 6;
		case JobType.Arctic:
			return 7;
		case JobType.Train:
			return 8;
		case JobType.Swamp:
			return 9;
		case JobType.Demolition:
			return 10;
		case JobType.DragRace:
			return 11;
		case JobType.TreasureHunter:
			return 12;
		}
		// Any value not listed above gets -1, so callers must reject a negative slot before
		// indexing.
		return -1;
	}
}

public class Job : MonoBehaviour
{
	public JobType availableJobs;
	[HideInInspector] public string id;

	public static JobType GetTypeFromLevelName(string levelName)
	{
		// The first matching substring wins, so a name holding both "Chase" and "Track" gives
		// Police.
		if(levelName.Contains("Chase"))
		{
			return JobType.Police;
		}
		else if(levelName.Contains("Firefighter"))
		{
			return JobType.Fire;
		}
		else if(levelName.Contains("Airplane"))
		{
			return JobType.Airport;
		}
		else if(levelName.Contains("Thief_Raid"))
		{
			return JobType.Raid;
		}
		else if(levelName.Contains("Emergency"))
		{
			return JobType.Emergency;
		}
		else if(levelName.Contains("Track"))
		{
			return JobType.Racer;
		}
		else if(levelName.Contains("CGR"))
		{
			return JobType.CoastGuard;
		}
		else if(levelName.Contains("Arctic"))
		{
			return JobType.Arctic;
		}
		else if(levelName.Contains("Train"))
		{
			return JobType.Train;
		}
		else if(levelName.Contains("Swamp"))
		{
			return JobType.Swamp;
		}
		else if(levelName.Contains("DragRace"))
		{
			return JobType.DragRace;
		}
		else if(levelName.Contains("Demolition"))
		{
			return JobType.Demolition;
		}
		else if(levelName.Contains("TreasureHunter"))
		{
			return JobType.TreasureHunter;
		}
		// A name matching none of the substrings yields -1 cast to JobType, which ToIndex also
		// maps to -1.
		return (JobType)(-1);
	}

	void OnDrawGizmos()
	{
		// Icons are drawn only while editing, not in play mode.
		if(Application.isPlaying)
		{
			return;
		}
		List<JobType> types = new List<JobType>();
		for( int i = 0; i < EnumExtensions.GetLength<JobType>(); ++i )
		{
			JobType type = (JobType)(1 << i);
			if(availableJobs.IsSet(type))
			{
				types.Add(type);
			}
		}
		float padding = 12.0f;
		// Centres the row of icons on the object along the camera's right axis: three icons start
		// at offset -12, then go to 0 and 12.
		float offset = -(types.Count-1)*padding*0.5f;
		if(null != Camera.current)
		{
			for(int i = 0; i < types.Count; ++i)
			{
				Gizmos.DrawIcon(transform.position + Camera.current.transform.TransformDirection(new Vector3(offset,0,0)), "Jobs/" + types[i].ToString() + "Gizmo", true);
				offset += padding;
			}
		}
	}
}
