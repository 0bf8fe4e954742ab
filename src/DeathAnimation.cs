/*
 * Two death animation kinds; Normal is 0 and so the default.
 */
using UnityEngine;

public enum DeathAnimation {
  Normal,
  Explode
}
