/*
 * Flags enum with a single member, Checkpoint, whose value is 0.
 */
using System;
using UnityEngine;

[Flags]
public enum CheckpointTypeValue {
	Checkpoint = 0
}
