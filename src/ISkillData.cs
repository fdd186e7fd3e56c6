/*
 * Skill display data: name, description, level, sprite names, and unlock state with its
 * description.
 */
using UnityEngine;

public interface ISkillData 
{
	string GetSkillName();

	string GetSkillDesc();

	int GetSkillLevel();

	string GetIconSpriteName();

	string GetElementSpriteName();

	string GetTypeSpriteName();

	string GetRangeSpriteName();

	bool isUnlock();

	string GetUnlockDesc();
}
