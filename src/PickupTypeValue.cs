/*
 * Flags enum of pickup kinds: None 0, Coin 1, CoinBox 2, Gem 3.
 */
using System;
using UnityEngine;

[Flags]
public enum PickupTypeValue
{
    None = 0,
    Coin = 1,
    CoinBox = 2,
    Gem = 3
}
