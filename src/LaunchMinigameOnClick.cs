using UnityEngine;

public class LaunchMinigameOnClick : MonoBehaviour
{
	/// <summary>
	/// CreateSign sets this on the copy and leaves the prefab's value unchanged.
	/// </summary>
	public int difficulty;
}
