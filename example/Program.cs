// The start: does the engine's part for one scene (its name the first argument, City where none is
// given) and prints, for each Vehicle.Type, what CreateEachUnlockedVehicleOneTime makes.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Application.loadedLevelName = args.Length > 0 ? args[0] : "City";
		// Added in this order so that each wakes after the ones it reads.
		GameObject game = new GameObject("Game");
		game.AddComponent<VehiclePartController>();
		game.AddComponent<AssetBundleController>();
		VehicleFactory factory = game.AddComponent<VehicleFactory>();
		Console.WriteLine("Scene " + Application.loadedLevelName);
		foreach(Vehicle.Type type in Enum.GetValues(typeof(Vehicle.Type)))
		{
			List<string> names = new List<string>();
			foreach(GameObject vehicle in factory.CreateEachUnlockedVehicleOneTime(type))
			{
				names.Add(vehicle.name);
			}
			Console.WriteLine(type + ": " + string.Join(", ", names));
		}
	}
}
