/*
 * Five swipe directions; none comes first, so a default-initialized value is none.
 */
using UnityEngine;


public enum ControlsSwipeDirection
{
    none,
    left, 
    right,
    up,
    down
}
