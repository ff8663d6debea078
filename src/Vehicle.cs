using System;

public class Vehicle
{
	/// <summary>
	/// VehicleFactory makes one pool per value and indexes them by (int)Type, so the order stays.
	/// </summary>
	public enum Type
	{
		Land,
		Fly,
		Water,
		Amphibious,
		Rail,
		RailTrailer,
		Snow,
		LandTrailer,
		RailTrailerEnd
	}

	/// <summary>
	/// The member whose name is the vehicle data's type text.
	/// </summary>
	public static Type GetTypeFromName(string type)
	{
		return (Type)Enum.Parse(typeof(Type), type);
	}
}
