/*
 * Pushes a GameObject along a fading velocity. Each extension method adds a new ImpulseAnimation
 * component, so impulses on one object stack. The component scales its velocity by a magnitude
 * that DOTween eases from 1 to 0 and moves the object by it every frame. It destroys itself when
 * the tween completes.
 */
using DG.Tweening;
using UnityEngine;

public static class ImpulseAnimationExtension
{
    public static void AddSawModeImpulse(this GameObject gameObject)
    {
        AddKillImpulse(gameObject, PlayerKillingState.sawMode);
    }

    public static void AddKillImpulse(this GameObject gameObject, PlayerKillingState killingState)
    {

        var impulse = gameObject.AddComponent<ImpulseAnimation>();
        
        // Saw and super saw kills use the configured kill impulse; every other state gets the
        // random speed-boost push.
        if(killingState == PlayerKillingState.sawMode ||  killingState == PlayerKillingState.superSawMode)
            impulse.AddSawModeImpulse();
        else
            impulse.AddSpeedBoostImpulse();
    }

    public static void AddImpulse(this GameObject gameObject, Vector3 velocity, float duration)
    {
        var impulse = gameObject.AddComponent<ImpulseAnimation>();
        impulse.AddImpulse(velocity, duration);
    }
}

public class ImpulseAnimation : MonoBehaviour
{
    Vector3 velocity;
    float magnitude;

    public void AddSawModeImpulse()
    {
        EnemyKillImpulse killImpulse = Singleton<GameVariables>.Instance.sawModeVisuals.killImpulse;
        AddImpulse(killImpulse.velocity, killImpulse.duration);
    }

    public void AddSpeedBoostImpulse()
    {
        // Integer Range excludes its maximum, so x is -2, -1, 0 or 1 and y is 0 or 1; z matches
        // the player's running speed.
        float x = UnityEngine.Random.Range(-2, 2);
        float y = UnityEngine.Random.Range(0, 2);
        var vector = new Vector3(x, y, PlayerController.Instance().RunningSpeed());
        AddImpulse(vector, 0.5f);
    }

    public void AddImpulse(Vector3 velocity, float duration)
    {
        this.velocity = velocity;

        magnitude = 1;
        DOTween.To(x => magnitude = x, magnitude, 0, duration).SetEase(Ease.OutCubic).OnComplete(delegate
        {
            // Removes only this component and leaves the object; skipped if the component or its
            // object has already been destroyed.
            if (this != null && gameObject != null)
                Destroy(this);
        });
    }

    void Update()
    {
        var vec = magnitude*velocity;
        var pos = transform.position;
        pos += vec * Time.deltaTime;
        transform.position = pos;
    }
}
