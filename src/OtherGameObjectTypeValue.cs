/*
 * Flags enum of ten object kinds with implicit values 0 through 9, Barn being 0.
 */
using System;
using UnityEngine;

[Flags]
public enum OtherGameObjectTypeValue
{
    Barn,
	SpeedBooster,
    ForestRampStart,
    ForestElevatedPlatform,
    ForestRampEnd,
    ForestBridgesMainSegment,
    ForestBridgesOnOffRamp,
    RunnableLogsEndCap,
    RunnableLogA,
    RunnableLogB
}
