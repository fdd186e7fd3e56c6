/*
 * Shows how each of a character's seven main stats changes between two CharacterData snapshots,
 * one ComAbilityInc widget per stat. Set gives each widget the previous snapshot's ability field
 * and the next snapshot's stat, while SetInc gives it the previous ability field and the
 * difference between the two snapshots' stats. Widgets left unassigned in the inspector are
 * skipped, so a layout may show only some of the stats.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

public class ComCharacterAbilityChange : MonoBehaviour
{
	[SerializeField]
	private ComAbilityInc m_ComHp;
	[SerializeField]
	private ComAbilityInc m_ComMp;
	[SerializeField]
	private ComAbilityInc m_ComStr;
	[SerializeField]
	private ComAbilityInc m_ComDef;
	[SerializeField]
	private ComAbilityInc m_ComInt;
	[SerializeField]
	private ComAbilityInc m_ComRes;
	[SerializeField]
	private ComAbilityInc m_ComSpd;

	/// <summary>
	/// The second argument is nextData's stat as it stands (for example maxhp), not a difference,
	/// so the widget gets a before value and an after value.
	/// </summary>
	public void Set(CharacterData prevData, CharacterData nextData)
	{
		if (m_ComHp != null)
		{
			m_ComHp.SetTo(prevData.abilityHp, nextData.maxhp);
		}
		if (m_ComMp != null)
		{
			m_ComMp.SetTo(prevData.abilityMp, nextData.maxmp);
		}
		if (m_ComStr != null)
		{
			m_ComStr.SetTo(prevData.abilityStr, nextData.str);
		}
		if (m_ComDef != null)
		{
			m_ComDef.SetTo(prevData.abilityDef, nextData.def);
		}
		if (m_ComInt != null)
		{
			m_ComInt.SetTo(prevData.abilityInt, nextData.inte);
		}
		if (m_ComRes != null)
		{
			m_ComRes.SetTo(prevData.abilityRes, nextData.res);
		}
		if (m_ComSpd != null)
		{
			m_ComSpd.SetTo(prevData.abilitySpd, nextData.spd);
		}
	}

	/// <summary>
	/// Each delta is next minus previous for the same stat, so it goes negative when a stat drops;
	/// for example maxhp 120 → 150 passes 30, and 150 → 120 passes -30.
	/// </summary>
	public void SetInc(CharacterData prevData, CharacterData nextData)
	{
		if (m_ComHp != null)
		{
			m_ComHp.SetInc(prevData.abilityHp, nextData.maxhp - prevData.maxhp);
		}
		if (m_ComMp != null)
		{
			m_ComMp.SetInc(prevData.abilityMp, nextData.maxmp - prevData.maxmp);
		}
		if (m_ComStr != null)
		{
			m_ComStr.SetInc(prevData.abilityStr, nextData.str - prevData.str);
		}
		if (m_ComDef != null)
		{
			m_ComDef.SetInc(prevData.abilityDef, nextData.def - prevData.def);
		}
		if (m_ComInt != null)
		{
			m_ComInt.SetInc(prevData.abilityInt, nextData.inte - prevData.inte);
		}
		if (m_ComRes != null)
		{
			m_ComRes.SetInc(prevData.abilityRes, nextData.res - prevData.res);
		}
		if (m_ComSpd != null)
		{
			m_ComSpd.SetInc(prevData.abilitySpd, nextData.spd - prevData.spd);
		}
	}
}
