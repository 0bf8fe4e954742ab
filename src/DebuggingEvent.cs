/*
 * Debugging event kinds; ShowTextPopup is the only member and has value 0.
 */
using UnityEngine;

public enum DebuggingEvent {
	ShowTextPopup
}
