/*
 * Four event kinds with explicit values 1 to 4.
 */
using UnityEngine;

public enum LegendEventType
{
	Collect = 1,
	CumulativePurchaseAndCost = 2,
    DungeonEvent = 3,
    DungeonEventShop = 4,
}
