/*
 * Quest link targets numbered from None (0) to Equipment (10) in declaration order.
 */
using UnityEngine;

public enum TaskLink
{
	None = 0,
	Map,
	Dungon,
	Arena,
	Daily,
	Smithy,
	Character,
	IAP,
	DrawCard,
	Infinity,
	Equipment
}
