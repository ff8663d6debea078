using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The game's vehicle data, read from XML: a Categories element holding VehicleCategory elements.
/// </summary>
public class VehicleCategory
{
	[XmlAttribute] public string name;
	public List<VehicleData> vehicles = new List<VehicleData>();
	public List<VehicleData> promotions = new List<VehicleData>();

	public static VehicleCategory[] Load(TextAsset asset)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(VehicleCategory[]), new XmlRootAttribute("Categories"));
		using(StringReader reader = new StringReader(asset.text))
		{
			return (VehicleCategory[])serializer.Deserialize(reader);
		}
	}
}

public class VehicleData
{
	[XmlAttribute] public string name;
	/// <summary>
	/// The name of a Vehicle.Type member.
	/// </summary>
	[XmlAttribute] public string type;
	[XmlAttribute] public bool unlocked;
	public List<VehicleCustom> customs = new List<VehicleCustom>();
}

public class VehicleCustom
{
	[XmlAttribute] public string name;
	[XmlAttribute] public bool unlocked;
}
