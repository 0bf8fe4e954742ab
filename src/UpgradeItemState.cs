/*
 * States an upgrade item can be in: owned, purchased or locked.
 */
using UnityEngine;

public enum UpgradeItemState
{
	own,
	purchased,
	locked
}
