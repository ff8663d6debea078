using System.Linq;
using UnityEngine;

/// <summary>
/// Loads the game's vehicle data when it wakes and answers what is unlocked.
/// </summary>
public class VehiclePartController : SingletonBehaviour<VehiclePartController>
{
	private VehicleCategory[] m_categories;

	protected override void OnSingletonAwake()
	{
		base.OnSingletonAwake();
		m_categories = VehicleCategory.Load(Resources.Load("GameData/Vehicles", typeof(TextAsset)) as TextAsset);
	}

	public VehicleCategory[] GetVehicleCategories()
	{
		return m_categories;
	}

	/// <summary>
	/// True when a vehicle, promotion or custom of that name is marked unlocked.
	/// </summary>
	public bool IsUnlocked(string name)
	{
		foreach(VehicleCategory category in m_categories)
		{
			foreach(VehicleData vehicle in category.vehicles.Concat(category.promotions))
			{
				if(vehicle.name == name && vehicle.unlocked)
				{
					return true;
				}
				foreach(VehicleCustom custom in vehicle.customs)
				{
					if(custom.name == name && custom.unlocked)
					{
						return true;
					}
				}
			}
		}
		return false;
	}
}
