/*
 * Spins the shield object endlessly about its local Y axis with a DOTween tween. StartRotating
 * resets Y to 0 and tweens to 360 over bubbleShieldRotationDuration. Incremental infinite loops
 * make each turn continue from the last. StopRotating kills the spin.
 */
using DG.Tweening;
using UnityEngine;

public class HealthBubbleController : MonoBehaviour
{
    public GameObject shieldObject;

    Tweener rotateTween;
	// Use this for initialization
	void Start ()
    {
		
	}

    public void StartRotating()
    {
        if (rotateTween != null && rotateTween.IsPlaying())
        {
            rotateTween.Kill();
            rotateTween = null;
        }

        var newRot = shieldObject.transform.localEulerAngles;
        newRot.y = 0;
        shieldObject.transform.localRotation = Quaternion.Euler(newRot);
        newRot.y = 360;
        rotateTween = shieldObject.transform.DOLocalRotate(newRot, Singleton<GameVariables>.Instance.bubbleShieldRotationDuration, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
    }

    public void StopRotating()
    {
        if (rotateTween != null)
        {
            rotateTween.Kill();
            rotateTween = null;
        }
    }
}
