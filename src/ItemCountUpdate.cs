/*
 * Update handler that shows an item count badge ("Num") on icons whose data is neither
 * EquipmentData nor CharacterData. All other data must implement IItemData, or the cast throws. An
 * icon that carries an "Include" sub-view gets no count badge and loses any it already has.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 物品显示个数
/// </summary>
public class ItemCountUpdate : Libra.Unity.UI.ComIconLayoutGroup.IUpdateHandler
{
    public ItemCountUpdate()
    {
    }

    public void UpdateIconView(Dictionary<Libra.Unity.UI.IconView, Libra.Unity.UI.ComIcon> dic)
    {
        foreach (var v in dic)
        {
            //装备类型 武器 防具 需要另外处理
            //先执行排除
            bool isEquipType = v.Key.obj as EquipmentData != null;
            if (isEquipType)
            {
                continue;
            }

            //角色类型 需要另外处理
            //先执行排除
            bool isCharaType = (v.Key.obj as CharacterData) != null;
            if (isCharaType)
            {
                continue;
            }

			IItemData itemData = (IItemData)v.Key.obj;

			Libra.Unity.UI.ComIcon comIcon = v.Value;
            // Without "Include", "Num" is added on every update, showing the value of GetCount at
            // that moment.
            if (!comIcon.HasSubView("Include"))
            {
                comIcon.AddSubView("Num", new LegendSubNumIcon(itemData.GetCount(), "FFFFFFFF"));
               
            }
            else if (comIcon.HasSubView("Num"))
            {
                comIcon.RemoveSubView("Num");
            }
        }
    }

    public void Init()
    {
    }
}
