/// <summary>
/// Categories of world segments, grouped by difficulty, by power-up such as boost, gold rush or
/// machine gun, by terrain such as rocks, flatlands and forest walls, and by numbered normal and
/// runnable sets.
/// </summary>
public enum WorldSegmentCategory
{
	Rocks,
	EasyNoPowers,
	People,
	Flatlands,
	EasyAll,
	MediumAll,
	HardAll,
	VeryHardAll,
	BoostEasy,
	BoostAll,
	GoldRushAll,
	MachineGunAll,
	FastStart,
	WallsForest1,
	Barriers,
	NoForcedKills,
	Normal1,
	Normal2,
	Normal3,
	Runnables1,
	Runnables2,
	GoldRush,
	MachineGun
}
