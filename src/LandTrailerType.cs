using System;

[Flags]
public enum LandTrailerType
{
	Flatbed = 1 << 0,
	Tanker = 1 << 1
}

public static class LandTrailerTypeExtensions
{
	/// <summary>
	/// The bit's position, used to index the factory's buckets. Unknown values map to -1.
	/// </summary>
	public static int ToIndex(this LandTrailerType type)
	{
		switch(type)
		{
		case LandTrailerType.Flatbed:
			return 0;
		case LandTrailerType.Tanker:
			return 1;
		}
		return -1;
	}
}
