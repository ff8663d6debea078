/*
 * Drives VehicleFactory through scenes chosen by Application.loadedLevelName and checks which
 * vehicles each scene can make. Wake builds a fresh set of controllers for a scene and returns the
 * factory. Each test then calls Create, the random and per-type creators, the train and trailer
 * creators or the decoration lookup, and compares the names of the objects returned.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class VehicleTests
{
	/// <summary>
	/// Builds the scene's objects as the example does: each wakes after the ones it reads.
	/// </summary>
	static VehicleFactory Wake(string scene)
	{
		// The scene name is set before any component is added.
		Application.loadedLevelName = scene;
		GameObject game = new GameObject("Game");
		game.AddComponent<VehiclePartController>();
		game.AddComponent<AssetBundleController>();
		return game.AddComponent<VehicleFactory>();
	}

	/// <summary>
	/// Reduces the created objects to their names so results can be compared in order.
	/// </summary>
	static string[] Names(IEnumerable<GameObject> vehicles)
	{
		return vehicles.Select(vehicle => vehicle.name).ToArray();
	}

	[Fact]
	public void PoolsAtWakeFollowTheScene()
	{
		VehicleFactory city = Wake("City");
		// The first call walks the groups in order: unlocked members only, then the generic ones.
		Assert.Equal(new[] { "CitySedan", "CitySedanSport", "CityTaxi", "CityParade", "GenericCar" }, Names(city.CreateRandom(5, Vehicle.Type.Land)));
		// The City makes no snow vehicles.
		Assert.Empty(city.CreateRandom(Vehicle.Type.Snow));

		// The Arctic offers only its snowmobile and no land vehicles, and the Swamp offers only
		// its airboat on water.
		VehicleFactory arctic = Wake("Arctic");
		Assert.Equal(new[] { "ArcticSnowmobile" }, Names(arctic.CreateEachUnlockedVehicleOneTime(Vehicle.Type.Snow)));
		Assert.Empty(arctic.CreateRandom(Vehicle.Type.Land));
		Assert.Equal(new[] { "SwampAirboat" }, Names(Wake("Swamp").CreateEachUnlockedVehicleOneTime(Vehicle.Type.Water)));
	}

	[Fact]
	public void CreateCopiesFromTheScenesBundles()
	{
		VehicleFactory city = Wake("City");
		// Created objects take the key as their name, without a clone suffix. In the City a sedan
		// has a passenger child but no prisoner child.
		GameObject sedan = city.Create("CitySedan");
		Assert.Equal("CitySedan", sedan.name);
		Assert.NotNull(sedan.transform.FindChild("passenger"));
		Assert.Null(sedan.transform.FindChild("prisoner"));
		// Passing false strips the occupants: the driver and passenger of a sedan, and the pilot
		// of a plane. An unknown key gives null.
		GameObject empty = city.Create("CitySedan", false);
		Assert.Null(empty.transform.FindChild("driver"));
		Assert.Null(empty.transform.FindChild("passenger"));
		Assert.Null(city.Create("CityPlane", false).transform.FindChild("pilot"));
		Assert.NotNull(city.Create("CitySedan").transform.FindChild("driver"));
		Assert.Equal("GenericCar", city.Create("GenericCar").name);
		Assert.Null(city.Create("NoSuchVehicle"));

		// In a chase level the sedan carries a prisoner, and the taxi is available.
		VehicleFactory game = Wake("Chase_1");
		Assert.NotNull(game.Create("CitySedan").transform.FindChild("prisoner"));
		Assert.NotNull(game.Create("CityTaxi"));

		// In the Garage the sedan gets an ItemProp, and the taxi cannot be made.
		VehicleFactory garage = Wake("Garage");
		Assert.NotNull(garage.Create("CitySedan").GetComponent<ItemProp>());
		Assert.Null(garage.Create("CityTaxi"));
	}

	[Fact]
	public void RandomPicksFromTheTypesGroups()
	{
		VehicleFactory city = Wake("City");
		string[] land = { "CitySedan", "CitySedanSport", "CityTaxi", "CityParade", "GenericCar" };
		// Seven picks from five members must repeat some names, so only the count and membership
		// are checked.
		string[] picked = Names(city.CreateRandom(7, Vehicle.Type.Land));
		Assert.Equal(7, picked.Length);
		Assert.Subset(new HashSet<string>(land), new HashSet<string>(picked));

		// Without a count, the result has four entries: the three names checked below plus exactly
		// one that begins with CitySedan.
		string[] each = Names(city.CreateRandom(Vehicle.Type.Land));
		Assert.Equal(4, each.Length);
		Assert.Equal(new[] { "CityParade", "CityTaxi", "GenericCar" }, each.Where(name => !name.StartsWith("CitySedan")).OrderBy(name => name));
		Assert.Equal(new[] { "CityPlane", "GenericPlane" }, Names(city.CreateEachUnlockedVehicleOneTime(Vehicle.Type.Fly)));
		Assert.Equal(new[] { "GenericBoat", "GenericBoat", "GenericBoat" }, Names(city.CreateGenericRandom(3, Vehicle.Type.Water)));
	}

	[Fact]
	public void TrainsComeFromTheirTypesBuckets()
	{
		VehicleFactory city = Wake("City");
		// The rail creators repeat from one bucket per type and train kind: freight gives the
		// locomotive, passenger trailers give coaches, freight trailers mix flatcars and boxcars,
		// and the end is a single caboose.
		Assert.Equal(new[] { "CityLocomotive", "CityLocomotive" }, Names(city.CreateTrain(2, Vehicle.Type.Rail, TrainType.Freight)));
		Assert.Equal(new[] { "CityCoach", "CityCoach", "CityCoach" }, Names(city.CreateRailTrailers(3, Vehicle.Type.RailTrailer, TrainType.Passenger)));
		string[] freight = Names(city.CreateRailTrailers(4, Vehicle.Type.RailTrailer, TrainType.Freight));
		Assert.Equal(4, freight.Length);
		Assert.All(freight, name => Assert.Contains(name, new[] { "GenericFlatcar", "CityBoxcar" }));
		Assert.Equal(new[] { "GenericCaboose" }, Names(city.CreateTrainEnd(Vehicle.Type.RailTrailerEnd, TrainType.Freight)));

		// Builds the named vehicles in the order given, and false strips the driver.
		GameObject[] game = city.CreateRailTrailersGame(2, new[] { "CityLocomotive", "CityBoxcar" }, false);
		Assert.Equal(new[] { "CityLocomotive", "CityBoxcar" }, Names(game));
		Assert.Null(game[0].transform.FindChild("driver"));

		// The Garage's bundles hold no rail trailer end.
		Assert.Empty(Wake("Garage").CreateTrainEnd(Vehicle.Type.RailTrailerEnd, TrainType.Freight));

		// The Arctic registers no locomotive, and a caboose but no passenger rail trailer.
		VehicleFactory arctic = Wake("Arctic");
		Assert.Empty(arctic.CreateTrain(2, Vehicle.Type.Rail, TrainType.Freight));
		// A Passenger end finds nothing, but Passenger | Freight finds the caboose twice.
		Assert.Empty(arctic.CreateTrain(2, Vehicle.Type.RailTrailerEnd, TrainType.Passenger));
		Assert.Equal(new[] { "GenericCaboose", "GenericCaboose" }, Names(arctic.CreateTrain(2, Vehicle.Type.RailTrailerEnd, TrainType.Passenger | TrainType.Freight)));
	}

	[Fact]
	public void LandTrailersComeFromTheirKindsBucket()
	{
		VehicleFactory city = Wake("City");
		Assert.Equal(new[] { "GenericTrailer", "GenericTrailer" }, Names(city.CreateLandTrailers(2, Vehicle.Type.LandTrailer, LandTrailerType.Flatbed)));
		// The City has a flatbed trailer but no tanker.
		Assert.Empty(city.CreateLandTrailers(2, Vehicle.Type.LandTrailer, LandTrailerType.Tanker));
	}

	[Fact]
	public void DecorationReferencesAreUnlockedPropsAndGenericVehicles()
	{
		// The scene-specific names come first, followed by the generic car, plane and boat. The
		// City and the Garage differ in which sedans appear.
		Assert.Equal(new[] { "CitySedanSport", "CityParade", "GenericCar", "GenericPlane", "GenericBoat" }, Names(Wake("City").GetVehicleDecorationReferences()));
		Assert.Equal(new[] { "CitySedan", "CitySedanSport", "GenericCar", "GenericPlane", "GenericBoat" }, Names(Wake("Garage").GetVehicleDecorationReferences()));
	}
}
