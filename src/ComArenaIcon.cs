/*
 * Shows one arena lineup slot. SetData either draws the character's icon with its battle point and
 * hides the plus button, or shows an empty grid icon, hides the battle-point panel and shows the
 * plus button. SetAddbtn only turns the plus button on.
 */
using UnityEngine;
using Libra.Unity.UI;
using UnityEngine.UI;
using legend.battle.logic;
using com.tellaren.legend.net.protocol;
using System.Collections.Generic;

public class ComArenaIcon : MonoBehaviour
{
    [SerializeField]
    ComIcon comIcon;
    [SerializeField]
    Image addBtn;//加号
    [SerializeField]
    Text battlePointTxt;//战力文本
    void Start()
    {
    }
    void Update()
    {
    }
    public void SetData(PCharacter character)
    {
        // A null character or a characterId of 0 counts as an empty slot.
        if (character != null && character.characterId != 0)
        {
            CharacterData charData = new CharacterData(character, CharacterOwnership.Self, null);
            comIcon.SetupIcon(LegendCharIcon.Create(charData,false));
            battlePointTxt.transform.parent.gameObject.SetActive(true);
            // Battle point comes from the character plus its equipment list, converted to PItems
            // by the helper below.
            int bp = BattlePointUtil.GetCharacterBattlePoint(charData.PCharacter,GetPItemListByEquipmentDataList(GameData.GetInstance().GetEquipmentList(charData.PCharacter)));
            battlePointTxt.text = string.Empty + bp;
            addBtn.gameObject.SetActive(false);
        }
        else
        {
            comIcon.SetupIcon(new LegendCharGridIcon("character_empty", true));
            battlePointTxt.transform.parent.gameObject.SetActive(false);
            addBtn.gameObject.SetActive(true);
        }
    }
    private List<PItem> GetPItemListByEquipmentDataList(List<EquipmentData> eList)
    {
        List<PItem> items = new List<PItem>();
        for (int i = 0; i < eList.Count; i++)
        {
            items.Add(eList[i].PItem);
        }
        return items;
    }
    public void SetAddbtn()
    {
        addBtn.gameObject.SetActive(true);
    }
}
