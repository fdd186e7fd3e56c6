/*
 * Holds a character id, a protocol character and four item slots, and turns the filled slots into
 * equipment data.
 */
using UnityEngine;
using com.tellaren.legend.net.protocol;
using System.Collections.Generic;

/// <summary>
/// 完完全全预演用的测试数据，整个框架结构可能没用到此数据
/// </summary>
public class TestCharacter
{
	public int charType;
	public PCharacter pChar = new PCharacter();
	/// <summary>
	/// 长度始终为4
	/// </summary>
	public PItem[] items = new PItem[4];

	public void Init()
	{
		for (int i = 0; i < 4; i++)
		{
			items[i] = null;
		}
	}

	/// <summary>
	/// Empty slots are skipped, so the list has zero to four entries in slot order.
	/// </summary>
	public List<EquipmentData> CreateEquipmentList()
	{
		List<EquipmentData> equipedList = new List<EquipmentData>();
		foreach(PItem item in items)
		{
			if (item != null)
			{
				equipedList.Add(new EquipmentData(item));
			}
		}
		return equipedList;
	}
}
