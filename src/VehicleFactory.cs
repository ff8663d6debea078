/*
 * Builds pools of vehicle names when the singleton wakes, and instantiates vehicles from those
 * pools on request. Categories from a TextAsset are filtered by the loaded scene and by
 * VehiclePartController unlock state. They are then sorted by Vehicle.Type into grouped pools,
 * flat Generic pools and, for rail and land trailers, buckets keyed by the train or trailer type
 * read from each prefab's template component. Prefabs come from asset bundles chosen by scene name
 * and are cached on first load. The public Create methods draw names from the pools, either one
 * random member per group or by walking a shuffled order, and pass each name to Create.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class VehicleFactory : SingletonBehaviour<VehicleFactory>
{
	public TextAsset asset;
	[HideInInspector] public GameObject[] prefabs;
	/// <summary>
	/// Name-to-prefab cache filled by GetPrefab; a name whose load failed is not stored, so it is
	/// retried on every call.
	/// </summary>
	private Dictionary<string, GameObject> m_vehicles = new Dictionary<string, GameObject>();
	private VehiclePartController m_vehiclePartController;
	/// <summary>
	/// Per Vehicle.Type slot, a list of groups; each group is a base name followed by its unlocked
	/// customs, or a single Generic name.
	/// </summary>
	private List<List<List<string>>> 					m_shuffleList 					= new List<List<List<string>>>();
	/// <summary>
	/// Per Vehicle.Type slot, a flat list of unlocked Generic-category names.
	/// </summary>
	private List<List<string>> 							m_shuffleListGeneric 			= new List<List<string>>();
	/// <summary>
	/// For Rail, RailTrailer, RailTrailerEnd and LandTrailer, a list of name buckets indexed by
	/// TrainType or LandTrailerType ToIndex.
	/// </summary>
	private Dictionary<Vehicle.Type, List<List<string>>> 	m_shuffleListSpecials 			= new Dictionary<Vehicle.Type, List<List<string>>>();
	/// <summary>
	/// Cursors passed by ref to the shuffle walkers; the specials cursor is shared by trailers,
	/// train ends and trains.
	/// </summary>
	private int m_shuffleListGenericIndex;
	private int m_shuffleListSpecialsIndex;
	private int m_shuffleListIndex;

	protected override void OnSingletonAwake ()
	{
		base.OnSingletonAwake();
		// Must be set before the category loop, because registering a vehicle asks it for unlock
		// state.
		m_vehiclePartController = SingletonBehaviour<VehiclePartController>.instance;
		// One slot per Vehicle.Type value, indexed by (int)Vehicle.Type.
		for( int j = 0; j < Enum.GetValues(typeof(Vehicle.Type)).Length; j++ )
		{
			m_shuffleList			.Add( new List<List<string>>() );
			m_shuffleListGeneric	.Add( new List<string>() );
		}
		// Without an assigned asset, the data comes from the GameData/Vehicles resource.
		if(null == asset)
		{
			asset = Resources.Load("GameData/Vehicles", typeof(TextAsset)) as TextAsset;
		}
		VehicleCategory[] newCategories = VehicleCategory.Load(asset);
		for( int i = 0; i < newCategories.Length; ++i )
		{
			// The Generic category is taken in every scene; only the other categories are filtered
			// by scene below.
			if( newCategories[i].name.Equals("Generic") )
			{
				GenericCategory( newCategories[i].vehicles );
			}
			else
			{
				// City skips the Arctic and Swamp categories, the Arctic and Swamp scenes keep
				// only their own category, and any other scene keeps all categories. Promotions
				// are pooled the same way as vehicles.
				if( Application.loadedLevelName.Equals("City") )
				{
					if( newCategories[i].name.Equals("Arctic") || 
					    newCategories[i].name.Equals("Swamp") )
					{
						continue;
					}
					GenerateCategories( newCategories[i].vehicles );
					GenerateCategories( newCategories[i].promotions );
				}
				else if( Application.loadedLevelName.Equals("Arctic") )
				{
					if( !newCategories[i].name.Equals("Arctic") )
					{
						continue;
					}
					GenerateCategories( newCategories[i].vehicles );
					GenerateCategories( newCategories[i].promotions );
				}
				else if( Application.loadedLevelName.Equals("Swamp") )
				{
					if( !newCategories[i].name.Equals("Swamp") )
					{
						continue;
					}
					GenerateCategories( newCategories[i].vehicles );
					GenerateCategories( newCategories[i].promotions );
				}
				else
				{
					GenerateCategories( newCategories[i].vehicles );
					GenerateCategories( newCategories[i].promotions );
				}
			}
		}
		// Outside Arctic and Swamp, each Generic name is also appended to the grouped pool of its
		// type as a one-name group, so CreateRandom can pick it. Generic trailers never entered
		// m_shuffleListGeneric, so they are not merged.
		if( !Application.loadedLevelName.Equals("Swamp") && 
		    !Application.loadedLevelName.Equals("Arctic") )
		{
			for( int i = 0; i < m_shuffleListGeneric.Count; ++i )
			{
				for( int j = 0; j < m_shuffleListGeneric[i].Count; ++j )
				{
					List<string> list = new List<string>();
					list.Add(m_shuffleListGeneric[i][j]);
					m_shuffleList[i].Add( list );
				}
			}
		}
	}

	public GameObject GetPrefab(string name)
	{
		GameObject prefab = null;
		// Each prefab loaded is kept in m_vehicles under its name and reused. Returns null when no
		// bundle searched for this scene holds the name.
		if( !m_vehicles.TryGetValue(name, out prefab) )
		{
			prefab = LoadPrefabFromBundle(name);
			if( null != prefab )
			{
				m_vehicles.Add(name, prefab);
			}
		}
		return prefab;
	}

	public GameObject Create(string _name, bool driver=true)
	{
		// A name with no prefab in this scene's bundles gives null rather than an object.
		GameObject prefab = GetPrefab(_name);
		if( prefab != null )
		{
			GameObject vehicle = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
			// Only direct children with these four names are searched. Destroy takes effect at the
			// end of the frame, so the children still exist on the returned object until then.
			if( !driver )
			{
				Transform character = vehicle.transform.FindChild("driver");
				if(null != character)
				{
					Destroy(character.gameObject);
				}
				
				character = vehicle.transform.FindChild("pilot");
				if(null != character)
				{
					Destroy(character.gameObject);
				}
				
				character = vehicle.transform.FindChild("passenger");
				if(null != character)
				{
					Destroy(character.gameObject);
				}
				
				character = vehicle.transform.FindChild("prisoner");
				if(null != character)
				{
					Destroy(character.gameObject);
				}
			}
			// Renaming to the pool name drops the "(Clone)" suffix that Instantiate adds.
			vehicle.name = _name;
			return vehicle;
		}
		return null;
	}
	
	/// <summary>
	/// Creates one random member of every group of the type, the same result as CreateRandom(type).
	/// </summary>
	public GameObject[] CreateEachUnlockedVehicleOneTime(Vehicle.Type type, bool driver=true)
	{
		return CreateEachVehicle(m_shuffleList[(int)type], driver);
	}

	public GameObject[] CreateLandTrailers(int count, Vehicle.Type type, LandTrailerType trailerType)
	{
		// The LandTrailer entry must already exist, and it is made only when GenericCategory
		// registers a land trailer. Trailers are always made without drivers, from the bucket at
		// trailerType's ToIndex slot.
		return CreateFromShuffleList(count, ref m_shuffleListSpecialsIndex, m_shuffleListSpecials[type][trailerType.ToIndex()], false, true);
	}
	
	public GameObject[] CreateRailTrailersGame(int count, string[] names, bool shuffle)
	{
		// With shuffle, each slot gets names[0] after a Shuffle call, so a name can repeat;
		// without shuffle, names must hold at least count entries, which are taken in order.
		GameObject[] gameObjectList = new GameObject[count];
		for( int i = 0; i < count; ++i )
		{
			if( shuffle )
			{
				names.Shuffle();
				gameObjectList[i] = Create(names[0], false);
			} else {
				gameObjectList[i] = Create(names[i], false);
			}
		}
		return gameObjectList;
	}

	public GameObject[] CreateRailTrailers(int count, Vehicle.Type type, TrainType trainType)
	{
		// The first entry of the shuffled template list selects which TrainType bucket to draw
		// from.
		List<int> list = trainType.GetTemplate();
		list.Shuffle();
		return CreateFromShuffleList(count, ref m_shuffleListSpecialsIndex, m_shuffleListSpecials[type][list[0]], false, true);
	}
	
	public GameObject[] CreateTrainEnd(Vehicle.Type type, TrainType trainType)
	{
		List<int> list = trainType.GetTemplate();
		list.Shuffle();
		if( m_shuffleListSpecials.ContainsKey(type) )
		{
			// Makes a single driverless vehicle from the selected bucket.
			return CreateFromShuffleList(1, ref m_shuffleListSpecialsIndex, m_shuffleListSpecials[type][list[0]], false, true);
		}
		return new GameObject[0];
	}
	
	public GameObject[] CreateTrain(int count, Vehicle.Type type, TrainType trainType, bool driver=true)
	{
		// Returns empty when no vehicle of this type was registered, as CreateTrainEnd does.
		if( m_shuffleListSpecials.ContainsKey(type) )
		{
			return CreateTrainFromShuffleList(count, ref m_shuffleListSpecialsIndex, m_shuffleListSpecials[type], trainType, driver);
		}
		return new GameObject[0];
	}
	
	public GameObject[] CreateRandom(Vehicle.Type type, bool driver=true)
	{
		// One random member of each group, so the result size is the group count less any failed
		// loads.
		return CreateEachVehicle(m_shuffleList[(int)type], driver);
	}
	
	public GameObject[] CreateRandom(int count, Vehicle.Type type, bool driver=true)
	{
		// Walks the groups in their current order, taking every member of each, until count names
		// are used.
		return CreateFromShuffleList(count, ref m_shuffleListIndex, m_shuffleList[(int)type], driver);
	}
	
	public GameObject[] CreateGenericRandom(int count, Vehicle.Type type, bool driver=true)
	{
		// Draws from the flat Generic pool, which is filled in every scene, including Arctic and
		// Swamp.
		return CreateFromShuffleList(count, ref m_shuffleListGenericIndex, m_shuffleListGeneric[(int)type], driver);
	}

	private GameObject LoadPrefabFromBundle(string name)
	{
		GameObject prefab = null;
		// Plaza, Arctic, Swamp and City read the traffic bundle, Garage reads the garage bundle,
		// and any other scene tries the games bundle and then the traffic bundle.
		switch( Application.loadedLevelName )
		{
		case "Plaza":
		case "Arctic":
		case "Swamp":
		case "City":
			if( SingletonBehaviour<AssetBundleController>.instance.bundles["trafficvehicles.unity3d"].assetBundle.Contains(name) )
			{
				prefab = SingletonBehaviour<AssetBundleController>.instance.bundles["trafficvehicles.unity3d"].assetBundle.Load(name, typeof(GameObject)) as GameObject;
			}
			break;
		case "Garage":
			if( SingletonBehaviour<AssetBundleController>.instance.bundles["garagevehicles.unity3d"].assetBundle.Contains(name) )
			{
				prefab = SingletonBehaviour<AssetBundleController>.instance.bundles["garagevehicles.unity3d"].assetBundle.Load(name, typeof(GameObject)) as GameObject;
			}
			break;
		default:
			if( SingletonBehaviour<AssetBundleController>.instance.bundles["gamesvehicles.unity3d"].assetBundle.Contains(name) )
			{
				prefab = SingletonBehaviour<AssetBundleController>.instance.bundles["gamesvehicles.unity3d"].assetBundle.Load(name, typeof(GameObject)) as GameObject;
			} else if( SingletonBehaviour<AssetBundleController>.instance.bundles["trafficvehicles.unity3d"].assetBundle.Contains(name) )
			{
				prefab = SingletonBehaviour<AssetBundleController>.instance.bundles["trafficvehicles.unity3d"].assetBundle.Load(name, typeof(GameObject)) as GameObject;
			}
			break;
		}
		// In every scene, a name still not found is tried in the shared bundle last.
		if( prefab == null && SingletonBehaviour<AssetBundleController>.instance.bundles["sharedvehicles.unity3d"].assetBundle.Contains(name) )
		{
			prefab = SingletonBehaviour<AssetBundleController>.instance.bundles["sharedvehicles.unity3d"].assetBundle.Load(name, typeof(GameObject)) as GameObject;
		}
		return prefab;
	}
	
	/// <summary>
	/// The base name is always first in the group; customs are added only when unlocked. Each
	/// name's prefab is loaded into m_vehicles.
	/// </summary>
	private List<string> SetVehicles( VehicleData vehicle )
	{
		List<string> names 					= new List<string>();
		names.Add(vehicle.name);
		foreach(VehicleCustom custom in vehicle.customs)
		{
			if(m_vehiclePartController.IsUnlocked(custom.name))
			{
				names.Add (custom.name);
			}
		}
		names.ForEach(vehicleName => GetPrefab(vehicleName));
		return names;
	}

	private List<string> SetRailVehicles( VehicleData vehicle, Vehicle.Type type)
	{
		// Rail names go both into a group for m_shuffleList and, through SetRail, into the
		// train-type buckets of m_shuffleListSpecials.
		List<string> names = SetVehicles( vehicle );
		for( int i = 0; i < names.Count; ++i )
		{
			SetRail(names[i], type);
		}
		return names;
	}

	private GameObject[] CreateTrainFromShuffleList(int count, ref int index, List<List<string>> list, TrainType trainType, bool driver)
	{
		if( list.Count <= 0 )
		{
			return new GameObject[0];
		}
		List<int> trainTypeList = trainType.GetTemplate();
		trainTypeList.Shuffle();
		
		// Collects the bucket index of each TrainType value that IsSet reports in trainType; list
		// is indexed the same way.
		List<int> trainTypeList2 = new List<int>();
		foreach(TrainType type in Enum.GetValues(typeof(TrainType)))
		{
			if( type.IsSet(trainType) )
			{
				trainTypeList2.Add(type.ToIndex());
			}
		}
		
		if( trainTypeList2.Count <= 0 )
		{
			return new GameObject[0];
		}
		
		List<GameObject> gameObjectList = new List<GameObject>();
		// Count is only decremented while the matching RailTrailer bucket is non-empty. A train
		// type whose list or RailTrailer bucket is empty is dropped, and the loop ends once none
		// is left.
		while(count > 0 && trainTypeList2.Count > 0)
		{
			int before = count;
			// Example: count 5, with a slot holding two names and a non-empty RailTrailer bucket,
			// creates both names and leaves 3. The slots are then reshuffled and the walk repeats
			// until count reaches 0.
			for( int i = 0; i < list[trainTypeList2[0]].Count && count > 0; ++i )
			{
				if( m_shuffleListSpecials.ContainsKey(Vehicle.Type.RailTrailer) && m_shuffleListSpecials[Vehicle.Type.RailTrailer][trainTypeList2[0]].Count > 0 )
				{
					GameObject gameObject = Create(list[trainTypeList2[0]][i], driver);
					if( null != gameObject )
					{
						gameObjectList.Add(gameObject);
					}
					// Count drops even when Create returns null, so the array can be shorter than
					// requested.
					count--;
				}
			}
			if( count == before )
			{
				trainTypeList2.RemoveAt(0);
			}
			// Resets the caller's shared cursor, which this method otherwise does not read.
			index = 0;
			trainTypeList2.Shuffle();
		}
		return gameObjectList.ToArray();
	}
	
	private GameObject[] CreateFromShuffleList(int count, ref int index, List<List<string>> list, bool driver)
	{
		if( list.Count <= 0 )
		{
			return new GameObject[0];
		}
		List<GameObject> gameObjectList = new List<GameObject>();
		// Each pass walks groups from index, taking the members of each group in order, then
		// resets index to 0 and shuffles the group order. The reset ends every pass, so index is 0
		// whenever anything was requested, and the next call starts at the head of the last
		// shuffled order. Every group holds at least its base name, so each pass lowers count.
		while(count > 0)
		{
			while(index < list.Count && count > 0)
			{
				// Example: groups [A, A1] and [B] with count 3 yield A, A1 and B; count falls
				// after each member, whether or not Create succeeded.
				for( int i = 0; i < list[index].Count && count > 0; --count, ++i  )
				{
					GameObject gameObject = Create(list[index][i], driver);
					if( null != gameObject )
					{
						gameObjectList.Add(gameObject);
					}
				}
				++index;
			}
			index = 0;
			list.Shuffle();
		}
		return gameObjectList.ToArray();
	}
	
	private GameObject[] CreateFromShuffleList(int count, ref int index, List<string> list, bool driver, bool doShuffle=true)
	{
		if( list.Count <= 0 )
		{
			return new GameObject[0];
		}
		List<GameObject> gameObjectList = new List<GameObject>();
		// The same walk over single names: list [A, B, C] with count 5 gives A, B and C, then two
		// more from the new order after a shuffle. The cursor is again 0 on return.
		while(count > 0)
		{
			while(index < list.Count && count > 0)
			{
				GameObject gameObject = Create(list[index], driver);
				if( null != gameObject )
				{
					gameObjectList.Add(gameObject);
				}
				count--;
				++index;
			}
			index = 0;
			if( doShuffle )
			{
				list.Shuffle();
			}
		}
		return gameObjectList.ToArray();
	}
	
	private GameObject[] CreateEachVehicle(List<List<string>> list, bool driver)
	{
		if( list.Count <= 0 )
		{
			return new GameObject[0];
		}
		List<GameObject> gameObjectList = new List<GameObject>();
		for( int i = 0; i < list.Count; ++i )
		{
			// Random.Range with integer bounds excludes the upper bound, so a group of two gives
			// offset 0 or 1.
			int offset = UnityEngine.Random.Range(0, list[i].Count);
			GameObject gameObject = Create(list[i][offset], driver);
			if( null != gameObject )
			{
				gameObjectList.Add(gameObject);
			}
		}
		return gameObjectList.ToArray();
	}

	public List<GameObject> GetVehicleDecorationReferences()
	{
		List<GameObject> gameObjectList 					= new List<GameObject>();
		// Walks the controller's categories, not the ones loaded in OnSingletonAwake, and keeps
		// only prefabs carrying ItemProp from unlocked vehicles and unlocked customs.
		VehicleCategory[] categories 						= SingletonBehaviour<VehiclePartController>.instance.GetVehicleCategories();
		for(int i = 0; i < categories.Length; ++i)
		{
			if(categories[i] == null)
			{
				continue;
			}
			for(int j = 0; j < categories[i].vehicles.Count; ++j)
			{
				VehicleData vehicle 						= categories[i].vehicles[j];
				// GetPrefab fills m_vehicles, so only what this scene's bundles hold is found.
				if(!m_vehicles.ContainsKey(vehicle.name))
				{
					continue;
				}
				if(vehicle.unlocked)
				{
					if(null != m_vehicles[vehicle.name].GetComponent<ItemProp>())
					{
						gameObjectList.Add(m_vehicles[vehicle.name]);
					}
					for(int a = 0; a < vehicle.customs.Count; ++a)
					{
						if(vehicle.customs[a].unlocked && null != m_vehicles[vehicle.customs[a].name].GetComponent<ItemProp>())
						{
							gameObjectList.Add(m_vehicles[vehicle.customs[a].name]);
						}
					}
				}
			}
			for(int j = 0; j < categories[i].promotions.Count; ++j)
			{
				VehicleData vehicle 						= categories[i].promotions[j];
				if(!m_vehicles.ContainsKey(vehicle.name))
				{
					continue;
				}
				if(vehicle.unlocked)
				{
					if(null != m_vehicles[vehicle.name].GetComponent<ItemProp>())
					{
						gameObjectList.Add(m_vehicles[vehicle.name]);
					}
					for(int a = 0; a < vehicle.customs.Count; ++a)
					{
						if(vehicle.customs[a].unlocked && null != m_vehicles[vehicle.customs[a].name].GetComponent<ItemProp>())
						{
							gameObjectList.Add(m_vehicles[vehicle.customs[a].name]);
						}
					}
				}
			}
		}
		
		// Generic names are added without the ItemProp or unlock check; GenericCategory pooled
		// only unlocked ones.
		if(null != m_shuffleListGeneric)
		{
			for(int i = 0; i < m_shuffleListGeneric.Count; ++i)
			{
				for(int j = 0; j < m_shuffleListGeneric[i].Count; ++j)
				{
					gameObjectList.Add(m_vehicles[ m_shuffleListGeneric[i][j] ]);
				}
			}
		}

		return gameObjectList;
	}

	private void GenericCategory( List<VehicleData> vehicles )
	{
		for( int i = 0; i < vehicles.Count; ++i )
		{
			// Locked vehicles are never pooled; the prefab is loaded up front so that later calls
			// to Create hit the cache.
			if(m_vehiclePartController.IsUnlocked(vehicles[i].name))
			{
				Vehicle.Type type				= Vehicle.GetTypeFromName(vehicles[i].type);
				GetPrefab( vehicles[i].name );
				// Land, Fly, Water, Rail and Snow go to the flat pool of their type, trailers go
				// to the special buckets, and any other type is dropped.
				switch( type )
				{
				case Vehicle.Type.Land:
					m_shuffleListGeneric[(int)Vehicle.Type.Land].Add( vehicles[i].name );
					break;
				case Vehicle.Type.Fly:
					m_shuffleListGeneric[(int)Vehicle.Type.Fly].Add( vehicles[i].name );
					break;
				case Vehicle.Type.Water:
					m_shuffleListGeneric[(int)Vehicle.Type.Water].Add( vehicles[i].name );
					break;
				case Vehicle.Type.Rail:
					m_shuffleListGeneric[(int)Vehicle.Type.Rail].Add( vehicles[i].name );
					break;
				case Vehicle.Type.Snow:
					m_shuffleListGeneric[(int)Vehicle.Type.Snow].Add( vehicles[i].name );
					break;
				case Vehicle.Type.RailTrailer:
					SetRail( vehicles[i].name, Vehicle.Type.RailTrailer );
					break;
				case Vehicle.Type.RailTrailerEnd:
					SetRail( vehicles[i].name, Vehicle.Type.RailTrailerEnd );
					break;
				case Vehicle.Type.LandTrailer:
					SetLandTrailers( vehicles[i].name );
					break;
				}
			}
		}
	}
	
	private void GenerateCategories( List<VehicleData> vehicles )
	{
		for( int i = 0; i < vehicles.Count; ++i )
		{
			if(m_vehiclePartController.IsUnlocked(vehicles[i].name))
			{
				Vehicle.Type type				= Vehicle.GetTypeFromName(vehicles[i].type);
				// Unlike GenericCategory, this skips LandTrailer and other unlisted types, and it
				// also registers rail-type groups in the special buckets.
				switch( type )
				{
				case Vehicle.Type.Land:
					m_shuffleList[(int)Vehicle.Type.Land].Add( SetVehicles(vehicles[i]) );
					break;
				case Vehicle.Type.Fly:
					m_shuffleList[(int)Vehicle.Type.Fly].Add( SetVehicles(vehicles[i]) );
					break;
				case Vehicle.Type.Water:
					m_shuffleList[(int)Vehicle.Type.Water].Add( SetVehicles(vehicles[i]) );
					break;
				case Vehicle.Type.Rail:
					m_shuffleList[(int)Vehicle.Type.Rail].Add( SetRailVehicles( vehicles[i], Vehicle.Type.Rail ) );
					break;
				case Vehicle.Type.Snow:
					m_shuffleList[(int)Vehicle.Type.Snow].Add( SetVehicles( vehicles[i] ) );
					break;
				case Vehicle.Type.RailTrailer:
					m_shuffleList[(int)Vehicle.Type.RailTrailer].Add( SetRailVehicles( vehicles[i], Vehicle.Type.RailTrailer ) );
					break;
				case Vehicle.Type.RailTrailerEnd:
					m_shuffleList[(int)Vehicle.Type.RailTrailerEnd].Add( SetRailVehicles( vehicles[i], Vehicle.Type.RailTrailerEnd ) );
					break;
				}
			}
		}
	}

	private void SetRail( string name, Vehicle.Type railType )
	{
		if(string.IsNullOrEmpty(name))
		{
			return;
		}
		// A name with no prefab or no TrainsTemplate is never registered.
		GameObject prefab = GetPrefab(name);
		if( null != prefab )
		{
			TrainsTemplate trainsTemplate = prefab.GetComponent<TrainsTemplate>();
			if( trainsTemplate )
			{
				// For each TrainType value that IsSet reports in the template, the name joins that
				// type's bucket once, so a template with two flags lands in two buckets.
				foreach(TrainType type in Enum.GetValues(typeof(TrainType)))
				{
					if( type.IsSet(trainsTemplate.type) )
					{
						if( !m_shuffleListSpecials.ContainsKey(railType) )
						{
							m_shuffleListSpecials.Add(railType, new List<List<string>>());
						}
						// On first use the bucket list is sized to one entry per TrainType value,
						// so ToIndex is a direct position.
						if( m_shuffleListSpecials[railType].Count == 0 )
						{
							for( int i = 0; i < Enum.GetValues(typeof(TrainType)).Length; ++i )
							{
								m_shuffleListSpecials[railType].Add( new List<string>() );
							}
						}
						if( !m_shuffleListSpecials[railType][type.ToIndex()].Contains(name) )
						{
							m_shuffleListSpecials[railType][type.ToIndex()].Add(name);
						}
					}
				}
			}
		}
	}
	
	private void SetLandTrailers( string name )
	{
		if(string.IsNullOrEmpty(name))
		{
			return;
		}
		GameObject prefab = GetPrefab(name);
		LandTrailerTemplate landTrailerTemplate = null != prefab ? prefab.GetComponent<LandTrailerTemplate>() : null;
		if( landTrailerTemplate )
		{
			foreach(LandTrailerType type in Enum.GetValues(typeof(LandTrailerType)))
			{
				if( type.IsSet(landTrailerTemplate.type) )
				{
					if( !m_shuffleListSpecials.ContainsKey(Vehicle.Type.LandTrailer) )
					{
						m_shuffleListSpecials.Add(Vehicle.Type.LandTrailer, new List<List<string>>());
					}
					// The list grows by a full LandTrailerType count whenever the slot index is
					// not yet covered.
					if( m_shuffleListSpecials[Vehicle.Type.LandTrailer].Count == 0 || m_shuffleListSpecials[Vehicle.Type.LandTrailer].Count <= type.ToIndex() )
					{
						for( int i = 0; i < Enum.GetValues(typeof(LandTrailerType)).Length; ++i )
						{
							m_shuffleListSpecials[Vehicle.Type.LandTrailer].Add( new List<string>() );
						}
					}
					if( !m_shuffleListSpecials[Vehicle.Type.LandTrailer][type.ToIndex()].Contains(name) )
					{
						m_shuffleListSpecials[Vehicle.Type.LandTrailer][type.ToIndex()].Add(name);
					}
				}
			}
		}
	}
}
