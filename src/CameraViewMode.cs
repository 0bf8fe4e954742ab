/*
 * Eight camera view states, numbered implicitly from 0 in declaration order.
 */
using UnityEngine;

public enum CameraViewMode {
  Normal,
  SawMode,
  SupersawMode,
  SpeedBoost,
  DeadNormal,
  DeadNuke,
  PregameAnimation,
  BulletTime
}
