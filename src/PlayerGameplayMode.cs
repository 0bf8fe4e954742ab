/*
 * Five player modes; Unset is last with value 4, so the default 0 is Normal.
 */
using UnityEngine;

public enum PlayerGameplayMode {
	Normal,
	SawMode,
	SupersawMode,
	SpeedBoost,
	Unset
}
