/*
 * Seven base ability stats, numbered implicitly from Str (0) to Spd (6).
 */
using UnityEngine;

public enum ConstantAbility
{
	Str = 0,
	Def,
	Hp,
	Mp,
	Int,
	Res,
	Spd
}
