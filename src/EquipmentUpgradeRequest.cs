/*
 * Counts the material items per id into short tallies and wraps the equipment id in a PItem. It
 * then builds a code-1075 request with that PItem, followed by the array of material PItems.
 */
using com.tellaren.legend.net.protocol;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 装备强化
/// </summary>
public class EquipmentUpgradeRequest : GRequest
{
    public EquipmentUpgradeRequest(EquipmentData equipmentData, List<BaseTxtItemData> itemDataList)
    {
        Dictionary<int, short> dic = new Dictionary<int, short>();
        foreach (BaseTxtItemData items in itemDataList)
        {
            if (!dic.ContainsKey(items.id))
            {
                dic.Add(items.id, 0);
            }
            // The short increment adds one per occurrence, so ids [3, 3, 5] give 3→2 and 5→1.
            dic[items.id]++;
        }

        // The equipment itself travels as a PItem with only its id set.
        PItem _item = new PItem();
        _item.id = equipmentData.id;

        Debug.Log("_equipment.id " + _item.id);
        int count = dic.Count;
        PItem[] _items = new PItem[count];
        int index = 0;
        foreach (var kvp in dic)
        {
            _items[index] = new PItem();
            _items[index].id = kvp.Key;
            _items[index].num = kvp.Value;
            Debug.Log(index + " _items.id " + _items[index].id + " _items.id " + _items[index].num);
            index++;
        }
        
        SocketRequest = g.net.GSocketRequest.Build(1075, _item);
        SocketRequest.addPram(_items);
    }
}
