/*
 * Keyboard debug shortcuts: Update polls every collected KeyCode each frame and passes each newly
 * pressed key to KeyPressed. KeyPressed maps a few keys to debug actions and ignores the rest.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class DebugControls : Singleton<DebugControls>
	{
		List<KeyCode> keyCodes = EnumHelper.GetEnumValues<KeyCode>();

		void Update()
		{
			foreach (KeyCode key in keyCodes) {
				// GetKeyDown is true only on the frame a key goes down, so holding a key fires its
				// action once.
				if (Input.GetKeyDown(key))
					KeyPressed(key);
			}
		}

		void KeyPressed(KeyCode key)
		{
			switch (key) {
			case KeyCode.UpArrow:
				// Each press adds 0.5 and nothing here caps it, so two presses from the default of
				// 1 give 2.
				Debugging.Instance.gameplayModifiers.timeScale += 0.5f;
				break;
			case KeyCode.DownArrow:
				Debugging.Instance.gameplayModifiers.timeScale -= 0.5f;
				break;
			case KeyCode.Space:
				PauseManager.TogglePause();
				break;
			case KeyCode.A:
				// This only sets a trigger flag; Debugging.CheckTriggers starts super saw mode on
				// its next Update.
				Debugging.Instance.StartSuperSawMode();
				break;
			case KeyCode.B:
				Debugging.Instance.ToggleBreadCrumbs();
				break;
			case KeyCode.C:
				break;
			case KeyCode.D:
				break;
			case KeyCode.E:
				break;
			case KeyCode.F:
				break;
			case KeyCode.G:
				Debugging.Instance.ToggleGodMode();
				break;
			case KeyCode.H:
				break;
			case KeyCode.I:
				break;
			case KeyCode.J:
				break;
			case KeyCode.K:
				break;
			case KeyCode.L:
				break;
			case KeyCode.M:
				Singleton<PowerUpController>.Instance.StartMachineGun();
				break;
			case KeyCode.N:
				PlayerController.Instance().GetAnimationController().GetBlendShapeAnimator().RandomEmotion();
				break;
			case KeyCode.O:
				break;
			case KeyCode.P:
				break;
			case KeyCode.Q:
				break;
			case KeyCode.R:
				Singleton<PowerUpController>.Instance.StartGoldRush();
				break;
			case KeyCode.S:
				PlayerController.Instance().StartSpeedBoost();
				break;
			case KeyCode.T:
				// T passes 0.5 where Y passes 1 as the first argument, and both pass 1 and an
				// in-out cubic ease.
				TimeScaleManager.AnimateGameplayTimeScale(0.5f, 1f, Ease.InOutCubic);	
				break;
			case KeyCode.U:
				break;
			case KeyCode.V:
				break;
			case KeyCode.W:
				break;
			case KeyCode.X:
				break;
			case KeyCode.Y:
				TimeScaleManager.AnimateGameplayTimeScale(1f, 1f, Ease.InOutCubic);	
				break;
			case KeyCode.Z:
				Singleton<PowerUpController>.Instance.StartGoldRush();
				break;
			default:
				break;
			}
		}
}
