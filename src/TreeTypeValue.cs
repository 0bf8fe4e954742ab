/*
 * Names the six variants of woods trees.
 */
using UnityEngine;
using System;

[Flags]
public enum TreeTypeValue
{
	/// <summary>
	/// The variants are numbered from 0 to 5 in order.
	/// </summary>
	WoodsTreeVariantA = 0,
	WoodsTreeVariantB = 1,
	WoodsTreeVariantC = 2,
	WoodsTreeVariantD = 3,
	WoodsTreeVariantE = 4,
	WoodsTreeVariantF = 5,
}
