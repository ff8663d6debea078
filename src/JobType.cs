using System;

/// <summary>
/// One bit per job, in the order of JobTypeExtensions.ToIndex.
/// </summary>
[Flags]
public enum JobType
{
	Police = 1 << 0,
	Fire = 1 << 1,
	CoastGuard = 1 << 2,
	Airport = 1 << 3,
	Racer = 1 << 4,
	Emergency = 1 << 5,
	Raid = 1 << 6,
	Arctic = 1 << 7,
	Train = 1 << 8,
	Swamp = 1 << 9,
	Demolition = 1 << 10,
	DragRace = 1 << 11,
	TreasureHunter = 1 << 12
}
