/*
 * Flags enum of rock variants explicitly numbered 0 to 10: width-1 variants A to G take 0 to 6,
 * width-2 variants A to D take 7 to 10.
 */
using System;
using UnityEngine;

[Flags]
public enum RockTypeValue
{
    WoodsRockWidth1VariantA = 0,
    WoodsRockWidth1VariantB = 1,
    WoodsRockWidth1VariantC = 2,
    WoodsRockWidth1VariantD = 3,
    WoodsRockWidth1VariantE = 4,
    WoodsRockWidth1VariantF = 5,
    WoodsRockWidth1VariantG = 6,
    WoodsRockWidth2VariantA = 7,
    WoodsRockWidth2VariantB = 8,
    WoodsRockWidth2VariantC = 9,
    WoodsRockWidth2VariantD = 10
}
