/*
 * Holds two parameter sets and a progress, which CurvedWorldController tweens from 0 to 1, blended
 * by CurvedWorldParams.Lerp.
 */
using UnityEngine;

public class CurvedWorldAnimation {

	public CurvedWorldParams start;
	public CurvedWorldParams end;

	public float progress;

	public CurvedWorldParams CurrentParams() {
		return CurvedWorldParams.Lerp (start, end, progress);
	}
}
