/*
 * Builds one row per sub-ability whose value differs between, or appears in only one of, two
 * CharacterData snapshots of a character's equipment. BuildSubAbilityData gathers the unlocked sub
 * and special abilities of the four equipment slots, skips the seven main-stat types and merges
 * entries that share an id by summing their values. SetInc then matches previous entries to next
 * entries by id and computes each change, and adds abilities found only in the next snapshot as
 * "+value" rows. It sorts the rows by id, creates one ComAbilityInc item per row in m_SubLayout
 * after clearing it, and reports the row count to m_ComEquipmentAbilityEDU when that is assigned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

public class ComCharacterSubAbilityChange : MonoBehaviour
{
	[SerializeField]
	private LayoutGroupUGUI m_SubLayout;
	[SerializeField]
	private ComEquipmentAbilityEDU m_ComEquipmentAbilityEDU;

	/// <summary>
	/// Equality compares only data.id, so List.Contains and IndexOf find the entry for the same
	/// ability id whatever its value; this is what lets values be merged and prev/next entries be
	/// matched.
	/// </summary>
	private class AbilityLastValue
	{
		public EquipmentData.SubAbilityData data
		{
			get;
			set;
		}

		public int lastValue
		{
			get;
			set;
		}

		public override bool Equals(System.Object obj)
		{
			if (obj is AbilityLastValue)
			{
				AbilityLastValue comp = (AbilityLastValue)obj;
				return (comp.data.id == data.id);
			}
			return false;
		}
	}

	/// <summary>
	/// One display row: the ability plus its already formatted previous value and change text.
	/// </summary>
	private class AbilityInc
	{
		public EquipmentData.SubAbilityData data
		{
			get;
			set;
		}	
  
		public string prevValueStr
		{
			get;
			set;
		}

		public string incValueStr
		{
			get;
			set;
		}
	}

	public void SetInc(CharacterData prevData, CharacterData nextData)
	{
		// Clears rows from any earlier call so that repeated calls don't stack items.
		m_SubLayout.ClearAllItems(new GameObject[0]);

		List<AbilityInc> subList = new List<AbilityInc>();

		List<AbilityLastValue> prevSubAbilityLastValueList = BuildSubAbilityData(prevData);
		List<AbilityLastValue> nextSubAbilityLastValueList = BuildSubAbilityData(nextData);
		
		// Linear search of the next list by id; a matched entry is removed, so after this loop the
		// next list holds only abilities that are new in nextData.
		foreach (AbilityLastValue prevSubAbilityLastValue in prevSubAbilityLastValueList)
		{
			int nextIndex = -1;

			for (int i = 0; i < nextSubAbilityLastValueList.Count; i++)
			{
				AbilityLastValue nextSubAbilityLastValue = nextSubAbilityLastValueList[i];
				if (prevSubAbilityLastValue.Equals(nextSubAbilityLastValue))
				{
					nextIndex = i;
					break;
				}
			}

			// Default when the ability is gone from nextData: the whole previous value is lost,
			// e.g. lastValue 12 gives -12.
			int incValue = -prevSubAbilityLastValue.lastValue;
			if (nextIndex > -1)
			{
				incValue = nextSubAbilityLastValueList[nextIndex].lastValue - prevSubAbilityLastValue.lastValue;
				nextSubAbilityLastValueList.RemoveAt(nextIndex);
			}

			string prevValueStr = prevSubAbilityLastValue.data.GetDisplayValue(prevSubAbilityLastValue.lastValue);
			// Zero change shows nothing; a gain shows the formatted value with no sign; a loss
			// formats the magnitude and prefixes "-". For example prev 10 and next 7 give incValue
			// -3, which shows as "-" + GetDisplayValue(3).
			string incValueStr = incValue == 0 ? string.Empty : incValue > 0 ? (string.Empty + prevSubAbilityLastValue.data.GetDisplayValue( incValue)) : ("-" + prevSubAbilityLastValue.data.GetDisplayValue(-incValue));
			
			AbilityInc ai = new AbilityInc();
			ai.data = prevSubAbilityLastValue.data;
			ai.prevValueStr = prevValueStr;
			ai.incValueStr = incValueStr;

			subList.Add(ai);
		}

		// These abilities have no previous value, so their row shows an empty previous value and
		// the full value with a "+" prefix.
		foreach (AbilityLastValue nextSubAbilityLastValue in nextSubAbilityLastValueList)
		{
			AbilityInc ai = new AbilityInc();
			ai.data = nextSubAbilityLastValue.data;
			ai.prevValueStr = string.Empty;
			ai.incValueStr = "+" + nextSubAbilityLastValue.data.GetDisplayValue(nextSubAbilityLastValue.lastValue);
			subList.Add(ai);
		}

		// Rows are ordered by ability id ascending; List.Sort is unstable, so rows with equal ids
		// keep no guaranteed order.
		subList.Sort(new AbilityIncSort());

		foreach (AbilityInc ai in subList)
		{
			// The prefab that CreateItem instantiates must carry a ComAbilityInc component.
			ComAbilityInc comAbilityInc = m_SubLayout.CreateItem().GetComponent<ComAbilityInc>();
			comAbilityInc.SetInc(ai.data.GetName(), ai.prevValueStr, ai.incValueStr);
		}

		if (m_ComEquipmentAbilityEDU != null)
		{
			m_ComEquipmentAbilityEDU.SetSubAbilityCount(subList.Count);
		}
	}

	/// <summary>
	/// Slots are read in the order head, weapon, armor, accessory; an empty slot is skipped, and
	/// each item's special ability is added after its sub-abilities.
	/// </summary>
	private List<AbilityLastValue> BuildSubAbilityData(CharacterData charData)
	{
		List<EquipmentData> equipList = new List<EquipmentData>();
		equipList.Add(charData.headItemData);
		equipList.Add(charData.weaponItemData);
		equipList.Add(charData.armorItemData);
		equipList.Add(charData.accessoryItemData);

		List<AbilityLastValue> lastValueList = new List<AbilityLastValue>();

		foreach (EquipmentData equip in equipList)
		{
			if (equip == null)
			{
				continue;
			}
			foreach (EquipmentData.SubAbilityData subAbility in equip.subAbility)
			{
				AddAbilityLastValue(subAbility, lastValueList);
			}
			if (equip.specialAbility != null)
			{
				AddAbilityLastValue(equip.specialAbility, lastValueList);
			}
		}

		return lastValueList;
	}

	private void AddAbilityLastValue(
		EquipmentData.SubAbilityData abilityData,
		List<AbilityLastValue> lastValueList)
	{
		// Locked abilities are left out, so they neither show as rows nor count toward the sum.
		if (abilityData.isLock)
		{
			return;
		}

		// Abilities of these seven stat types never enter the list, so they produce no rows here.
		if ((abilityData.abilityType == ConstantSubAbility.Hp)
		  || (abilityData.abilityType == ConstantSubAbility.MaxMp)
		  || (abilityData.abilityType == ConstantSubAbility.Str)
		  || (abilityData.abilityType == ConstantSubAbility.Def)
		  || (abilityData.abilityType == ConstantSubAbility.Int)
		  || (abilityData.abilityType == ConstantSubAbility.Res)
		  || (abilityData.abilityType == ConstantSubAbility.Spd))
		{
			return;
		}

		AbilityLastValue lastValue = new AbilityLastValue();
		lastValue.data = abilityData;
		// If GetValue returns a fractional value, the cast truncates it toward zero before any
		// summing.
		lastValue.lastValue =  (int)(abilityData.GetValue());

		// The same id on several items is merged: weapon 5 plus accessory 3 give one entry of 8,
		// and the first entry's data is the one kept for display.
		if (lastValueList.Contains(lastValue))
		{
			lastValueList[lastValueList.IndexOf(lastValue)].lastValue += lastValue.lastValue;
			return;
		}

		lastValueList.Add(lastValue);
	}

	/// <summary>
	/// Orders rows by ascending ability id and returns 0 when the ids are equal.
	/// </summary>
	private class AbilityIncSort : IComparer<AbilityInc>
	{
		public virtual int Compare(AbilityInc a, AbilityInc b)
		{
			int aId = a.data.id;
			int bId = b.data.id;
			if (aId < bId)
			{
				return -1;
			}
			else if (aId > bId)
			{
				return 1;
			}
			return 0;
		}
	}
}
