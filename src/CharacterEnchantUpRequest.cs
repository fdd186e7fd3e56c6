/*
 * Builds a code-1027 request from a character and a list of material items. The list is first
 * tallied per item into PItem id and count pairs. The PCharacter carrying only the character id is
 * then appended, followed by the item array, so two parameters follow the code in that order.
 */
using com.tellaren.legend.net.protocol;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 附魔 
/// </summary>
public class CharacterEnchantUpRequest : GRequest
{
    public CharacterEnchantUpRequest(CharacterData main, List<NormalItemData> expList)
    {
        PCharacter _characters = new PCharacter();
        _characters.id = main.id;

        // Items that compare equal as keys are merged, so a list [A, A, B] gives A→2 and B→1 and
        // produces two PItem entries.
        Dictionary<NormalItemData, int> dic = new Dictionary<NormalItemData, int>();
        foreach(var vs in expList)
        {
            if(!dic.ContainsKey(vs))
            {
                dic.Add(vs,0);
            }
            dic[vs]++;
        }

        PItem[] items = new PItem[dic.Count];
        int i = 0;
        foreach(var kvp in dic)
        {
            items[i] = new PItem();
            items[i].id = kvp.Key.id;
            // Each tally is narrowed to short, so a count must stay within that range.
            items[i].num = (short)kvp.Value;
            Debug.Log("ID " + items[i].id + "items[i].num " + items[i].num);
            i++;
        }


        SocketRequest = g.net.GSocketRequest.Build(1027);
        SocketRequest.addPram(_characters);
        SocketRequest.addPram(items);
    }
}
