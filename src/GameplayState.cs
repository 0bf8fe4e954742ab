/*
 * Five gameplay state values; started is 0 and so the default.
 */
using UnityEngine;

public enum GameplayState {
	started,
	quit,
	died,
	revived,
	endGameUI
}
