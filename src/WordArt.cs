/// <summary>
/// Names the word-art messages for boost, checkpoint, gold rush, machine gun, super saw and nut.
/// </summary>
public enum WordArt
{
	Boost,
	Checkpoint,
	GoldRush,
	MachineGun,
	SuperSaw,
	Nut
}
