/*
 * Dialog that shows a title, a price and a grid of icons. SetIconList stores the new-character
 * ids, hands the icons to the layout group with this dialog as its update handler, and builds it.
 * UpdateIconView then shrinks each built view and adds a count label for counted types. Unlike
 * UILegendIconDialog, the frame keeps its size and no name labels are added.
 */
using UnityEngine;
using Libra.Unity.UI;
using System.Collections.Generic;
using UnityEngine.UI;

public class UILegendSellItemIconDialog : UILegendDialog, ComIconLayoutGroup.IUpdateHandler
{

    [SerializeField]
    Text m_TxtTitle;

    [SerializeField]
    RectTransform m_FrameRect;

    [SerializeField]
    ComIconLayoutGroup m_LayoutGroup;

    /// <summary>
    /// Never null after SetIconList, since a null argument is swapped for an empty list.
    /// </summary>
    List<int> m_NewCharacterIdList;

    [SerializeField]
    Text m_TxtPrice;



    public void SetTitle(string title)
    {
        m_TxtTitle.text = title;
    }

    public void SetPrice(int price)
    {
        m_TxtPrice.text = price.ToString();
    }

    public void SetIconList(List<IconView> iconList, List<int> newCharacterIdList)
    {
        m_NewCharacterIdList = newCharacterIdList != null ? newCharacterIdList : new List<int>();
        m_LayoutGroup.SetIconData(iconList);
        m_LayoutGroup.SetUpdateHandler(this);
        m_LayoutGroup.Build(true);
    }

    public void UpdateIconView(Dictionary<IconView, ComIcon> dic)
    {
        List<CharacterData> newGetCharacterList = new List<CharacterData>();

        foreach (var pair in dic)
        {
            object obj = pair.Key.obj;
            ComIcon view = pair.Value;
            // Every view is scaled to 0.85 before its type is checked, so icons of every type come
            // out smaller.
            view.gameObject.transform.localScale = Vector3.one * 0.85f;
            // Characters and equipment get no sub-view. Only items, money, gems and energy get a
            // count label, and the first matching type test wins.
            if (obj is CharacterData)
            {
                CharacterData charData = (CharacterData)obj;

                if (m_NewCharacterIdList.Contains(charData.characterId))
                {
                    newGetCharacterList.Add(charData);
                }
            }
            else if (obj is EquipmentData)
            {

                EquipmentData equipmentData = (EquipmentData)obj;
            }
            else if (obj is BaseTxtItemData)
            {
                BaseTxtItemData itemData = (BaseTxtItemData)obj;
                view.AddSubView("Num", new LegendSubNumIcon(itemData.GetCount(), "FFFFFFFF"));
            }
            else if (obj is MoneyData)
            {
                MoneyData moneyData = (MoneyData)obj;
                view.AddSubView("Num", new LegendSubNumIcon(moneyData.GetCount(), "FFFFFFFF"));
            }
            else if (obj is GemData)
            {
                GemData gemData = (GemData)obj;
                view.AddSubView("Num", new LegendSubNumIcon(gemData.GetCount(), "FFFFFFFF"));
            }
            else if (obj is EnergyData)
            {
                EnergyData energyData = (EnergyData)obj;
                view.AddSubView("Num", new LegendSubNumIcon(energyData.GetCount(), "FFFFFFFF"));
            }
        }
    }
    public void Init()
    {
    }

    void Awake()
    {
    }
}
