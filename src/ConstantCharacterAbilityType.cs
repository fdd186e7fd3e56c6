/*
 * Character ability types where the long names alias the short ones, so Defence equals Def (1).
 */
using UnityEngine;

public enum ConstantCharacterAbilityType
{
	Def = 1,
	Atk = 2,
	Avg = 3,
	Sup = 4,
	Defence = Def,
	Attack = Atk,
	Well_Balance = Avg,
	Supporting = Sup,
	Material_Gold = 5,
	Material_Exp = 6
}
