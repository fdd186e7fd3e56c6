/*
 * Maps each ability type to its localized display name by looking up a fixed UI string key in
 * LocalizationManager.
 */
using UnityEngine;

public class Localization
{
	public static string GetAbilityName( ConstantAbility abilityType )
	{
		// Keys run from UI_CHA_8 for Hp to UI_CHA_14 for Spd, one per listed ability.
		switch(abilityType )
		{
			case ConstantAbility.Hp:
				return LocalizationManager.GetInstance ().GetString ("${UI_CHA_8}");
			case ConstantAbility.Mp:
				return LocalizationManager.GetInstance ().GetString ("${UI_CHA_9}");
			case ConstantAbility.Str:
				return LocalizationManager.GetInstance ().GetString ("${UI_CHA_10}");
			case ConstantAbility.Def:
				return LocalizationManager.GetInstance ().GetString ("${UI_CHA_11}");
			case ConstantAbility.Int:
				return LocalizationManager.GetInstance ().GetString ("${UI_CHA_12}");
			case ConstantAbility.Res:
				return LocalizationManager.GetInstance ().GetString ("${UI_CHA_13}");
			case ConstantAbility.Spd:
				return LocalizationManager.GetInstance ().GetString ("${UI_CHA_14}");
			// Any other ability value passes literal text, not a ${...} key, to GetString.
			default:
				return LocalizationManager.GetInstance ().GetString ("未知");
		}
	}
}
