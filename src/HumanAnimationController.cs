/*
 * Animates a human placed in the world, which either idles or plays a trigger animation and then
 * moves at postTriggerVelocity. Start reads the enemy type, starts the idle animation and fixes
 * the facing direction. Play does its work only once: it plays the trigger, optionally hops in
 * place, then sets isRunning. From then on, Update moves and turns the human while it is playing.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class HumanAnimationController : WorldElementAnimation
{
    public string idleAnimation;
    public string triggerAnimation;
    public Vector3 postTriggerVelocity;
    public bool jumpPostTrigger;

    float rotationDuration = .2f;

    float jumpHeight = 1f;
    float jumpDuration = 0.2f;

    Quaternion targetRotation;

    bool isRunning = false;
    bool hasStarted = false;
    private Animator anim;

    EnemyTypeValue enemyType;

    private Quaternion rotationDirection;

    public override bool IsHardcoded()
    {
        return true;
    }

    public override void Play()
    {
        base.Play();
        // base.Play still runs on every call, but the rest of this method runs only the first
        // time.
        if (hasStarted)
            return;

        hasStarted = true;

        // Fetched here as well as in Start, so Play works whichever of the two runs first.
        anim = GetComponentInChildren<Animator>();

        if (gameObject.activeSelf)
        {
            // An unassigned serialized string is empty rather than null; such a human idles.
            if (!string.IsNullOrEmpty(triggerAnimation))
            { 
                // With jumpPostTrigger set, movement waits for the 0.2 s hop so the human lands
                // before running; otherwise the delay is 0.
                var delay = jumpPostTrigger ? jumpDuration : 0;
                StartCoroutine(StartRunningAfterDelay(delay));
            }
            else
            {
                Debug.Log(idleAnimation);
                anim.Play(idleAnimation);
            }
        }
    }

    IEnumerator StartRunningAfterDelay(float delay)
    {
        JumpIntoRun();
        yield return new WaitForSeconds(delay);
        isRunning = true;
    }

    public void JumpIntoRun()
    {
        anim.Play(triggerAnimation);
        if(jumpPostTrigger)
            transform.DOJump(transform.position, jumpHeight, 1, jumpDuration);
    }

    public override bool PausesUpdateWhenDead()
    {
        return true;
    }


	// Use this for initialization
	void Start ()
	{
	    enemyType = GetComponent<TaggedPrefab>().nestedTag.enemyType.value;

        anim = GetComponentInChildren<Animator>();
	    anim.Play(idleAnimation);
       
        rotationDirection = RotationInDirectionOfMovement();
	}


    private Quaternion RotationInDirectionOfMovement()
    {
        // HumanToxicSuit faces along its velocity; every other type faces the opposite way.
        if (enemyType == EnemyTypeValue.HumanToxicSuit)
            return VectorHelper.RotationInDirectionOfMotion(postTriggerVelocity);
        else
            return VectorHelper.RotationInDirectionOfMotion(-postTriggerVelocity);
    }

    private bool ShouldRotateInDirectionOfMovement()
    {
        return postTriggerVelocity != Vector3.zero;
    }

    // Update is called once per frame
    void Update ()
    {
        if (!playing)
            return;

	    if (!isRunning)
            return;

	    var position = transform.position;
        // Velocity is in units per second: (0, 0, 5) at 60 frames per second moves about 0.083
        // units each frame.
        position += postTriggerVelocity*Time.deltaTime;
        transform.position = position;

	    if (ShouldRotateInDirectionOfMovement())
	    {
	        // rotationDirection is fixed in Start, so after the first turn this check keeps a new
	        // rotation tween from starting every frame.
	        if (targetRotation != rotationDirection)
	        {
	            targetRotation = rotationDirection;
	            transform.DORotate(targetRotation.eulerAngles, rotationDuration);
	        }
	    }
    }
}
