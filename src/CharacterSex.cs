/*
 * Three character sex values: Female 0, Male 1, NoSex 2.
 */
using UnityEngine;

public enum CharacterSex
{
	Female = 0,
	Male = 1,
	NoSex = 2
}
