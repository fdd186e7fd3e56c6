/*
 * Tallies the material items per item and turns each tally into a PItem id and count pair. It then
 * builds a code-1010 request, adding the character wrapper first and the item array second.
 */
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using UnityEngine;

/// <summary>
/// 贱人角色升级
/// </summary>
public class CharacterLvUpRequest : GRequest
{
    public CharacterLvUpRequest(CharacterData main, List<BaseTxtItemData> list)
    {

        PCharacter _characters = new PCharacter();
        _characters.id = main.id;

        Dictionary<NormalItemData, int> dic = new Dictionary<NormalItemData, int>();
        foreach (var vs in list)
        {
            // Every element must be a NormalItemData, because any other type becomes null under
            // 'as' and the dictionary throws on a null key.
            if (!dic.ContainsKey(vs as NormalItemData))
            {
                dic.Add(vs as NormalItemData, 0);
            }
            dic[vs as NormalItemData]++;
        }

        PItem[] items = new PItem[dic.Count];
        int i = 0;
        foreach (var kvp in dic)
        {
            items[i] = new PItem();
            items[i].id = kvp.Key.id;
            items[i].num = (short)kvp.Value;
            Debug.Log("ID " + items[i].id + "items[i].num " + items[i].num);
            i++;
        }

        SocketRequest = g.net.GSocketRequest.Build(1010);
        SocketRequest.addPram(_characters);
        SocketRequest.addPram(items);
    }
}
