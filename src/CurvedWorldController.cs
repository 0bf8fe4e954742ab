/*
 * Drives the curved-world shader controller from the preset chosen in CurvedWorldSettings. Start
 * creates a pivot child and the CurvedWorld_Controller component. Every frame, Update decides
 * whether to reapply parameters: while a tween runs it takes the blend from paramsAnimation,
 * otherwise it reloads the preset when its name changed or auto update is on. SetCurvedWorldParams
 * pushes bend and bias only when they differ and realigns the pivot with the main camera. A
 * coroutine can also animate to random presets when the debug cycling flag is set.
 */
using UnityEngine;
using System.Collections;
using VacuumShaders.CurvedWorld;
using DG.Tweening;

/// <summary>
/// Curved world controller.
/// Applies the current curved world parameters to the scene.
/// </summary>
public class CurvedWorldController : Singleton<CurvedWorldController> {

	public CurvedWorldParams curvedWorldParams;

	/// <summary>
	/// Null until Start adds it, and both TransformPoint and Update call through it.
	/// </summary>
	private VacuumShaders.CurvedWorld.CurvedWorld_Controller cw_controller;


	GameObject pivotObject;
	public Transform pivotPoint;
	/// <summary>
	/// Last bend and bias sent; both start at zero, so a preset with zero bend or bias is not sent
	/// on its first apply.
	/// </summary>
	Vector3 bend;
	Vector3 bias;

	Tweener animationTween;
	CurvedWorldAnimation paramsAnimation;

	public Vector3 TransformPoint(Vector3 point) {
		return cw_controller.TransformPoint (point);
	}

	// Use this for initialization
	void Start ()
	{
		pivotObject = new GameObject ();
		pivotObject.name = "Vacuum Pivot";
		pivotObject.transform.SetParent (transform);
		pivotPoint = pivotObject.transform;

		cw_controller = gameObject.AddComponent<VacuumShaders.CurvedWorld.CurvedWorld_Controller> ();

		curvedWorldParams = Singleton<CurvedWorldSettings>.Instance.LoadedParams ();

		UpdatePivot ();

		StartCoroutine (SwitchCurved ());
	}

	IEnumerator SwitchCurved () {
		while (true) {
			// Waits at least one second even if the interval is set lower; for example, 0.2
			// becomes 1.
			float pause = Mathf.Max (Debugging.Instance.curvedWorld.cycleInterval,1f);
			yield return new WaitForSeconds (pause);
			if (Debugging.Instance.curvedWorld.cycleBetweenPresets) {
				// The preset array is copied into a list for PickRandom, and the blend starts from
				// the parameters applied now.
				var presets = new System.Collections.Generic.List<CurvedWorldParams> (Singleton<CurvedWorldSettings>.Instance.presets);
				CurvedWorldParams next = presets.PickRandom ();
				AnimateBetweenCurveParams (curvedWorldParams, next, Debugging.Instance.curvedWorld.animationDuration);
			}
		}
	}

	bool shouldUpdate;
	string lastSetCurvedWorldSettings;

	/// <summary>
	/// Starts from whatever parameters are applied now. Killing an active tween first leaves only
	/// one tween writing progress, and Update reads the blend while it is active.
	/// </summary>
	public void AnimateBetweenCurveParams(CurvedWorldParams end, float duration = 5, Ease ease = Ease.Linear) {
		CurvedWorldParams start = curvedWorldParams;
		if (animationTween != null && animationTween.IsActive ()) {
			animationTween.Kill ();
		}
		paramsAnimation = new CurvedWorldAnimation ();
		paramsAnimation.start = start;
		paramsAnimation.end = end;
		animationTween = DOTween.To (delegate(float x) {
			paramsAnimation.progress = x;
		},0,1,duration).SetEase (ease);
	}

	private void AnimateBetweenCurveParams(CurvedWorldParams start, CurvedWorldParams end, float duration = 5) {
		if (animationTween != null && animationTween.IsActive ()) {
			animationTween.Kill ();
		}
		paramsAnimation = new CurvedWorldAnimation ();
		paramsAnimation.start = start;
		paramsAnimation.end = end;
		animationTween = DOTween.To (delegate(float x) {
			paramsAnimation.progress = x;
		},0,1,duration);
	}

	void Update() {


		// Nothing is reapplied while the curved world is disabled, but the enabled flag is still
		// synced below on every frame.
		shouldUpdate = Singleton<CurvedWorldSettings>.Instance.curvedWorldEnabled &&
			( Singleton<CurvedWorldSettings>.Instance.autoUpdate ||
			( lastSetCurvedWorldSettings != Singleton<CurvedWorldSettings>.Instance.LoadedParams().name) ||
				(animationTween != null && animationTween.IsActive ())			
		);

		if (shouldUpdate) {
			if (animationTween != null && animationTween.IsActive ()) {
				curvedWorldParams = paramsAnimation.CurrentParams ();
			} else if (lastSetCurvedWorldSettings != Singleton<CurvedWorldSettings>.Instance.LoadedParams().name || Singleton<CurvedWorldSettings>.Instance.autoUpdate) {
				curvedWorldParams = Singleton<CurvedWorldSettings>.Instance.LoadedParams ();
			}
			SetCurvedWorldParams (curvedWorldParams);
		}
		SetCurveEnabled (Singleton<CurvedWorldSettings>.Instance.curvedWorldEnabled);
	}

	void SetCurvedWorldParams(CurvedWorldParams curvedWorldParams) {
		this.curvedWorldParams = curvedWorldParams;
		Vector3 bend = new Vector3 (curvedWorldParams.xAxisBendSize,
			curvedWorldParams.yAxisBendSize,
			curvedWorldParams.zAxisBendSize);

		Vector3 bias = new Vector3 (curvedWorldParams.xBias,
			curvedWorldParams.yBias,
			curvedWorldParams.zBias);

		if (bend != this.bend) {
			SetBend (bend);
		}
		if (bias != this.bias) {
			SetBias (bias);
		}

		UpdatePivot ();

		// Recording the name lets Update skip reloading the same preset next frame when auto
		// update is off.
		lastSetCurvedWorldSettings = curvedWorldParams.name;
	}

	void SetCurveEnabled(bool curveEnabled) {
		bool actualEnabledState = cw_controller.enabled;
		if (curveEnabled != actualEnabledState) {
			cw_controller.enabled = curveEnabled;
		}
	}

	void UpdatePivot() {
		
		if (cw_controller.pivotPoint != pivotPoint) {
			cw_controller.pivotPoint = pivotPoint;
		}
		//update the pivot point to line up with the center of the screen.
		Vector3 pivotPosition = pivotPoint.position;
		// The pivot x is fixed at 1.5 while y and z follow Camera.main, so a main camera must
		// exist.
		pivotPosition.x = 1.5f;
		pivotPosition.y = Camera.main.transform.position.y;
		pivotPosition.z = Camera.main.transform.position.z;
		pivotPoint.position = pivotPosition;
	}

	void SetBend(Vector3 bend) {
		this.bend = bend;
		cw_controller.SetBend (bend);
	}

	void SetBias(Vector3 bias) {
		this.bias = bias;
		cw_controller.SetBias (bias);
	}
}
