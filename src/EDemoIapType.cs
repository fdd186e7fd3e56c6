/*
 * Two purchase kinds: NORMAL is 0 and MONTH is 1.
 */
using UnityEngine;

public enum EDemoIapType
{
	NORMAL = 0,
	MONTH
}
