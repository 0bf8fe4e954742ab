/*
 * Drives a reward button that counts down to the date when the next box becomes available, taken
 * from GameData's skinner box history. It also spins a background and reports each tap along with
 * whether the box is ready. Enabling the button restarts the countdown coroutine, and disabling it
 * stops the coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinnerBoxButton : MonoBehaviour 
{
	public delegate void SkinnerBoxButtonTouched(bool boxAvailable);
	public SkinnerBoxButtonTouched OnButtonTouched;

	public RectTransform radiantBackground;
	public Text upperText;
	public Text countdownText;
	public GameObject toolBoxImage;

	private Button button;
	private bool rotateRadiantBackground;

	private bool boxAvailable;
	private DateTime dateAvailable;
	private Coroutine updateCoroutine;



	void Awake()
	{
		button = GetComponent<Button>();
		button.onClick.AddListener(() => {
			
			if (OnButtonTouched != null)
			{
				// Passes the flag that the countdown last set, so a tap before the box is ready
				// reports false.
				OnButtonTouched(boxAvailable);
			}
		});
		
	}
	// Use this for initialization
	void Start () 
	{
		rotateRadiantBackground = true;
	}

	// Update is called once per frame
	void Update () 
	{
		if (rotateRadiantBackground)
		{
			radiantBackground.Rotate(new Vector3(0, 0, 0.5f));
		}
	}

	void OnEnable()
	{
		ResetCounter();
	}
	void OnDisable()
	{
		if (updateCoroutine != null)
		{
			StopCoroutine(updateCoroutine);
		}
	}

	public void ResetCounter()
	{

		// The target date is read once per reset, so ResetCounter must run again after the history
		// changes.
		dateAvailable = GameData.Instance.skinnerBoxHistory.DateNextBoxAvailable();

		if (updateCoroutine != null)
		{
			StopCoroutine(updateCoroutine);
		}
		updateCoroutine = StartCoroutine(UpdateSkinnerBox());
	}
	IEnumerator UpdateSkinnerBox()
	{
		bool shouldUpdate = true;
		// Cleared on each restart so that a stale ready state is not reported.
		boxAvailable = false;
		while (shouldUpdate)
		{
			//if box available
			if (DateTime.Now >= dateAvailable)
			{
				upperText.text = string.Format("Available!");
				countdownText.text = string.Empty;

				shouldUpdate = false;
				boxAvailable = true;
			}
			else
			{
				
				//hours seconds minutes
				var difference = dateAvailable - DateTime.Now;
				upperText.text = "Prize in...";

				int hours = difference.Hours;
				int minutes = difference.Minutes;
				int seconds = difference.Seconds;

				// Example: with 1h 5m 30s left the label shows "1h 5m"; with 4m 9s left it shows
				// "4m 9s".
				if (hours > 0)
				{
					countdownText.text = string.Format("{0}h {1}m",hours, minutes);
				}
				else
				{
					countdownText.text = string.Format("{0}m {1}s",minutes, seconds);
				}
			}


			// The realtime wait keeps the countdown ticking while the time scale is zero. The loop
			// ends once the box is available.
			yield return new WaitForSecondsRealtime(1f);
		}
	}

}
