/*
 * Ability entry data for display: icon sprite name, name, and numeric and text values.
 */
using UnityEngine;

public interface IAbilityData
{
	string GetIconSpriteName();

	string GetName();

	int GetValue();

	string GetTxtValue();
}
