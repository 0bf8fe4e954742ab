public enum WorldSegmentCategory
{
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
	MachineGun,
	People
}
