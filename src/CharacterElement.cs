/*
 * Six character elements valued 0 to 5, with NONE after them as 6.
 */
using UnityEngine;

public enum CharacterElement
{
	WATER = 0,
	FIRE,
	AIR,
	EARTH,
	LIGHT,
	DARKNESS,
	NONE
}
