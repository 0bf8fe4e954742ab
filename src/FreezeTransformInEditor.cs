/*
 * Pins this object's local transform in the editor while frozen is set. Each EditorUpdate writes
 * back the position, scale and rotation stored while it was unfrozen.
 */
using UnityEngine;

public class FreezeTransformInEditor : EditorBehavior {
	public bool frozen = false;
	Vector3 lastPosition;
	Vector3 lastScale;
	Quaternion lastRotation;
	bool hasStoredValues = false;
	public override void SetInitialProperties() {

	}
	public override void EditorUpdate() {
		// Values are captured only while unfrozen, or once if freezing starts before any capture.
		if(frozen == false || hasStoredValues == false) {
			lastPosition = transform.localPosition;
			lastScale = transform.localScale;
			lastRotation = transform.localRotation;
			hasStoredValues = true;
		}
		if(frozen == true) {
			transform.localPosition = lastPosition;
			transform.localScale = lastScale;
			transform.localRotation = lastRotation;
		}
	}
}
