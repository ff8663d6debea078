using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads every asset bundle in Application.streamingAssetsPath when it wakes, keyed by the
/// bundle's file name ("sharedvehicles.unity3d" and the rest).
/// </summary>
public class AssetBundleController : SingletonBehaviour<AssetBundleController>
{
	public Dictionary<string, WWW> bundles = new Dictionary<string, WWW>();

	protected override void OnSingletonAwake()
	{
		base.OnSingletonAwake();
		foreach(string path in Directory.GetFiles(Application.streamingAssetsPath, "*.unity3d"))
		{
			bundles[Path.GetFileName(path)] = new WWW("file://" + path);
		}
	}
}
