/*
 * Blur settings for a tilt-shift effect, edited in the inspector.
 */
using UnityEngine;

[System.Serializable]
public struct TiltShiftSettings
{
	/// <summary>
	/// The slider limits this to between 0 and 15.
	/// </summary>
	[UnityEngine.Range(0, 15)]
	public float blurArea;

	/// <summary>
	/// The slider limits this to between 0 and 25.
	/// </summary>
	[UnityEngine.Range(0, 25)]
	public float maxBlurSize;
}
