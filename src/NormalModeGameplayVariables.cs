/*
 * Serializable floats for jump height and hang time, jump and fall gravity, jump-cancel fall
 * speed, run and lateral speeds, and jump buffer.
 */
using UnityEngine;

[System.Serializable]
public struct NormalModeGameplayVariables
{
  public float   jumpHeight;
  public float   jumpGravity;
  public float   fallGravity;
  public float   jumpHangTime;
  public float   cancelJumpFallSpeed;
  public float   runSpeed;
  public float   jumpBuffer;
  public float   lateralMoveSpeed;
}
