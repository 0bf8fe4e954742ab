/*
 * Five movement results; none is 0 and so the default.
 */
using UnityEngine;

public enum PlayerMovement
{
    none,
    movedLeft, 
    movedRight,
    jumped,
    enteredSawMode
}
