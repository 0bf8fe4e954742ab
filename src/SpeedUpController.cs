/*
 * Ramps a run speed multiplier from 1 up to a configured maximum with a DOTween tween. Other code
 * reads the multiplier through GetSpeedModifier. TimeScaleManager multiplies it into
 * Time.timeScale.
 */
using DG.Tweening;
using UnityEngine;

public class SpeedUpController : MonoBehaviour
{    
    private float speedModifier = 1.0f;
    private Tween speedUpTween;
    
    public float GetSpeedModifier()
    {
        return speedModifier;
    }

    public void Reset()
    {
        if(speedUpTween != null)
        {
            speedUpTween.Kill();
            speedUpTween = null;
        }
        
        speedModifier = 1.0f;
    }

    public void StartSpeedUp()
    {
        // Kills any running ramp first, so that two tweens never write speedModifier at once.
        Reset();
        
        float startValue = 1.0f;
       
        float endValue = GameVariables.Instance.runSpeedVariables.maxSpeed;
        float startTime = GameVariables.Instance.runSpeedVariables.startTime;
        float duration = GameVariables.Instance.runSpeedVariables.duration;
        Ease ease = GameVariables.Instance.runSpeedVariables.ease;
        
        // After startTime seconds, the modifier eases from 1 to maxSpeed over duration. For
        // example, with maxSpeed 1.5 and duration 10 it reaches 1.5 ten seconds after the delay
        // ends.
        speedUpTween = DOTween.To( (x) => { speedModifier = x;}, startValue, endValue, duration).SetEase(ease).SetDelay(startTime).OnComplete(() =>
        {
            
        });
    }
}
