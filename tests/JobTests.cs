/*
 * Checks how Job maps level names to job types and sign indices, the gizmo icons a Job draws in
 * edit mode, how JobBuilding reports its jobs up the hierarchy, and how JobController makes signs
 * from prefabs. Application.isPlaying, Camera.current and Gizmos.drawnIcons are assigned or
 * cleared directly around each check.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	/// <summary>
	/// Collects AddBuilding messages by OR-ing the flags, so the field ends as the union of
	/// everything reported.
	/// </summary>
	class BuildingCounter : MonoBehaviour
	{
		public JobType received;

		void AddBuilding(JobType jobs)
		{
			received |= jobs;
		}
	}

	[Fact]
	public void LevelNameGivesJobTypeAndSignIndex()
	{
		// ToIndex gives the sign slot. A level name that matches no job, such as the garage, gives
		// -1.
		Assert.Equal(JobType.Police, Job.GetTypeFromLevelName("City_Chase_2"));
		Assert.Equal(0, Job.GetTypeFromLevelName("City_Chase_2").ToIndex());
		Assert.Equal(12, Job.GetTypeFromLevelName("TreasureHunter_1").ToIndex());
		Assert.Equal(JobType.Arctic, Job.GetTypeFromLevelName("Arctic_Train"));
		Assert.Equal(-1, Job.GetTypeFromLevelName("Garage").ToIndex());
	}

	[Fact]
	public void EditorDrawsOneIconPerJobCentredOnTheBuilding()
	{
		// In edit mode, a building at x = 100 with three jobs gets icons 12 units apart centred on
		// it, at 88, 100 and 112, in the order listed, each under its own path.
		Application.isPlaying = false;
		Camera.current = new GameObject("Camera").AddComponent<Camera>();
		GameObject building = new GameObject("Building");
		building.transform.position = new Vector3(100, 5, 0);
		building.AddComponent<Job>().availableJobs = JobType.Police | JobType.Fire | JobType.TreasureHunter;
		Gizmos.drawnIcons.Clear();
		building.SendMessage("OnDrawGizmos");
		Assert.Equal(new[] {
			new KeyValuePair<Vector3, string>(new Vector3(88, 5, 0), "Jobs/PoliceGizmo"),
			new KeyValuePair<Vector3, string>(new Vector3(100, 5, 0), "Jobs/FireGizmo"),
			new KeyValuePair<Vector3, string>(new Vector3(112, 5, 0), "Jobs/TreasureHunterGizmo") }, Gizmos.drawnIcons);

		// In play mode the same call draws nothing.
		Application.isPlaying = true;
		Gizmos.drawnIcons.Clear();
		building.SendMessage("OnDrawGizmos");
		Assert.Empty(Gizmos.drawnIcons);
	}

	[Fact]
	public void BuildingReportsItsJobsToItsAncestors()
	{
		// The building is two levels below the counter, so the report has to reach its grandparent
		// to be received.
		GameObject city = new GameObject("City");
		BuildingCounter counter = city.AddComponent<BuildingCounter>();
		GameObject street = new GameObject("Street");
		street.transform.parent = city.transform;
		GameObject building = new GameObject("Building");
		building.transform.parent = street.transform;
		building.AddComponent<Job>().availableJobs = JobType.Fire | JobType.Train;
		building.AddComponent<JobBuilding>();
		building.SendMessage("Start");
		Assert.Equal(JobType.Fire | JobType.Train, counter.received);

		// A building with no parent has no assertion, so the test passes as long as Start does not
		// throw.
		GameObject lone = new GameObject("Lone");
		lone.AddComponent<Job>().availableJobs = JobType.Swamp;
		lone.AddComponent<JobBuilding>();
		lone.SendMessage("Start");
	}

	[Fact]
	public void SignIsACopyOfItsTypesPrefabWithTheDifficulty()
	{
		// The prefab starts with difficulty 0. The clone gets 3 while the prefab stays at 0, so
		// the difficulty is set on the copy only. Fire, Racer and the garage's type all give null
		// with this two-slot array.
		GameObject prefab = new GameObject("PoliceSign");
		prefab.AddComponent<LaunchMinigameOnClick>();
		JobController controller = new GameObject("Jobs").AddComponent<JobController>();
		controller.signPrefabs = new GameObject[] { prefab, null };

		GameObject sign = controller.CreateSign(JobType.Police, 3);
		Assert.Equal("PoliceSign(Clone)", sign.name);
		Assert.Equal(3, sign.GetComponent<LaunchMinigameOnClick>().difficulty);
		Assert.Equal(0, prefab.GetComponent<LaunchMinigameOnClick>().difficulty);
		Assert.Null(controller.CreateSign(JobType.Fire, 3));
		Assert.Null(controller.CreateSign(JobType.Racer, 3));
		Assert.Null(controller.CreateSign(Job.GetTypeFromLevelName("Garage"), 3));
	}
}
