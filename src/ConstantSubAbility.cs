/*
 * Secondary character stats, element resistances and element boosts, each with a fixed number
 * starting at 1.
 */
using UnityEngine;

public enum ConstantSubAbility
{
    Hp = 1,
    Str = 2,
    Int = 3,
    Def = 4,
    Res = 5,
    Spd = 6,
    Dex = 7,
    Cri = 8,
    Agi = 9,
    Def_Ignore = 10,
    Res_Ignore = 11,
    Earth_Res = 12,
    Water_Res = 13,
    Fire_Res = 14,
    Air_Res = 15,
    Light_Res = 16,
    Darkness_Res = 17,
    Earth_Buf = 18,
    Water_Buf = 19,
    Fire_Buf = 20,
    Air_Buf = 21,
    Light_Buf =22,
    Darkness_Buf = 23,
    Heal_Buf = 24,
    Rec = 25,
    InitMp = 26,
    MaxMp = 27,
    Debuf_Res = 28,
    Healed_Up = 29,
    Shield = 30,
    Drain_Hp = 31,
    Kill_To_Rec = 32,
    /// <summary>
    /// From here values continue implicitly after Kill_To_Rec (32), so Damage_Returned is 33 and
    /// Single_Reduction is 39.
    /// </summary>
    Damage_Returned,
	Melee_Damage_Reduction,
	Rage_Damage_Reduction,
	Mp_Drain_Reduction,
	Cri_Damage,
	Aoe_Reduction,
	Single_Reduction
}
