/*
 * Flags enum of five randomized kinds, explicitly numbered 0 through 4.
 */
using System;
using UnityEngine;

[Flags]
public enum RandomizedTypeValue
{
    WoodsRockWidth1 = 0,
    WoodsRockWidth1Short = 1,
    WoodsRockWidth2 = 2,
    WoodsRockWidth3 = 3,
    WoodsTree = 4,
}
