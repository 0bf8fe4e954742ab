/*
 * Six appearance values, with None first at value 0.
 */
using UnityEngine;

public enum HumanAppearance {
	None,
	BoyScout,
	HikerMale,
	HikerFemale,
	LumberJack,
	ScoutMaster
}
