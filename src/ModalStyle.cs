/*
 * Three modal styles, with normal as value 0 and so the default.
 */
using UnityEngine;

public enum ModalStyle {
	normal,
	yesNo,
	watchAd
}
