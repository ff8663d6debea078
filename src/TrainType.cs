using System;
using System.Collections.Generic;

[Flags]
public enum TrainType
{
	Passenger = 1 << 0,
	Freight = 1 << 1
}

public static class TrainTypeExtensions
{
	/// <summary>
	/// The bit's position, used to index the factory's buckets. Unknown values map to -1.
	/// </summary>
	public static int ToIndex(this TrainType type)
	{
		switch(type)
		{
		case TrainType.Passenger:
			return 0;
		case TrainType.Freight:
			return 1;
		}
		return -1;
	}

	/// <summary>
	/// The ToIndex of each flag that is set.
	/// </summary>
	public static List<int> GetTemplate(this TrainType type)
	{
		List<int> template = new List<int>();
		foreach(TrainType flag in Enum.GetValues(typeof(TrainType)))
		{
			if(type.IsSet(flag))
			{
				template.Add(flag.ToIndex());
			}
		}
		return template;
	}
}
