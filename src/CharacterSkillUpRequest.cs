/*
 * Builds a code-1028 request and appends three parameters in order: the character id wrapper, the
 * skill template id wrapper, and an array of per-id item counts.
 */
using com.tellaren.legend.net.protocol;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 贱人技能升级
/// </summary>
public class CharacterSkillUpRequest : GRequest
{
    public CharacterSkillUpRequest(CharacterData charData, ActiveSkillData skillData, List<NormalItemData> list)
    {
        PCharacter _characters = new PCharacter();
        _characters.id = charData.id;

        PUploadParams1 _skills = new PUploadParams1();
        _skills.templateId = skillData.skillId;

        // The tally is keyed by item id, so distinct objects sharing an id merge; ids [7, 7, 9]
        // give PItem 7 with num 2 and PItem 9 with num 1.
        Dictionary<int, int> dic = new Dictionary<int, int>();
        foreach(var vs in list)
        {
            if(!dic.ContainsKey(vs.id))
            {
                dic.Add(vs.id,0);
            }
            dic[vs.id]++;
        }

        PItem[] items = new PItem[dic.Count];
        int i = 0;
        foreach(var kvp in dic)
        {
            items[i] = new PItem();
            items[i].id = kvp.Key;
            // Each count is narrowed to short, so it must stay within that range.
            items[i].num = (short)kvp.Value;
            i++;
        }
        SocketRequest = g.net.GSocketRequest.Build(1028);
        SocketRequest.addPram(_characters);
        SocketRequest.addPram(_skills);
        SocketRequest.addPram(items);
    }
}
