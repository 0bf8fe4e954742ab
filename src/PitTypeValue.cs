/*
 * Flags enum where oneByOne is the single bit 1 << 0, value 1.
 */
using System;
using UnityEngine;

[Flags]
public enum PitTypeValue {
	None = 0,
	oneByOne = 1 << 0
}
