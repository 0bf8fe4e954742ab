/*
 * Four killing states, with sawMode first at value 0.
 */
using UnityEngine;

public enum PlayerKillingState {
  sawMode,
  superSawMode,
  speedBost,
  nuclearDeath
}
