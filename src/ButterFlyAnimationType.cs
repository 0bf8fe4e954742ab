/*
 * Two serializable animation choices, explicitly numbered 0 and 1.
 */
using System;
using UnityEngine;

[Serializable]
public enum ButterFlyAnimationType {
	flapInPlace = 0,
	flyInCircle = 1
}
