/*
 * Dialog that lays out a list of icons and labels each one by what it holds. SetIconList plays a
 * sound, sizes the frame to the icon count, hands the icons to the layout group with this dialog
 * as its update handler, and builds it. The layout group then passes UpdateIconView the map from
 * icon to view, where name and count sub-views are added. PlayEffect plays the same sound and
 * shows the effect object that Awake hides.
 */
using UnityEngine;
using Libra.Unity.UI;
using System.Collections.Generic;
using UnityEngine.UI;

public class UILegendIconDialog : UILegendDialog, ComIconLayoutGroup.IUpdateHandler
{

    [SerializeField]
    Text m_TxtTitle;

    [SerializeField]
    GameObject m_Effect;

    [SerializeField]
    RectTransform m_FrameRect;

    [SerializeField]
    ComIconLayoutGroup m_LayoutGroup;

    /// <summary>
    /// Ids compared against each character's characterId in UpdateIconView. This is never null
    /// after SetIconList.
    /// </summary>
    List<int> m_NewCharacterIdList;
    /// <summary>
    /// Font size given only to character name labels.
    /// </summary>
    public int m_fontsize = 18;
    public void SetTitle(string title)
    {
        m_TxtTitle.text = title;
    }

    public void SetIconList(List<IconView> iconList , List<int> newCharacterIdList)
    {
        AudioManager.GetInstance().PlaySound("Audio/UISFX/ME27");
        // A null list becomes an empty one, so the Contains call in UpdateIconView needs no null
        // check.
        m_NewCharacterIdList = newCharacterIdList != null ? newCharacterIdList : new List<int>();
        Vector2 rectSize = Vector2.one;
        // Frame width grows by 120 per icon from 3 to 5 icons; for example, 4 icons give 680 x
        // 320. One or 2 icons share 440 x 320, and 6 or more icons, as well as 0, fall to the
        // default of 800 x 480.
        switch (iconList.Count)
        {
            case 1:
            case 2:
                rectSize = new Vector2(440,320);
                break;
            case 3:
                rectSize = new Vector2(560, 320);
                break;
            case 4:
                rectSize = new Vector2(680, 320);
                break;
            case 5:
                rectSize = new Vector2(800, 320);
                break;
            case 6:
            default:
                rectSize = new Vector2(800, 480);
                break;
        }
        m_FrameRect.sizeDelta = rectSize;
        m_LayoutGroup.SetIconData(iconList);
        m_LayoutGroup.SetUpdateHandler(this);
        m_LayoutGroup.Build(true);
    }


    public void PlayEffect()
    {
        AudioManager.GetInstance().PlaySound("Audio/UISFX/ME27");
        m_Effect.SetActive(true);
    }

    public void UpdateIconView(Dictionary<IconView, ComIcon> dic)
    {
        List< CharacterData> newGetCharacterList = new List<CharacterData>();

        foreach (var pair in dic)
        {
            object obj = pair.Key.obj;
            ComIcon view = pair.Value;
            // The type tests run in order and the first match wins, so each icon gets one set of
            // labels; objects of any other type get none.
            if (obj is CharacterData)
            {
                CharacterData charData = (CharacterData)obj;
                // Character names are the only labels given an explicit offset of (0, -4) and
                // sized with m_fontsize.
                LegendSubNameIcon nameIcon = new LegendSubNameIcon(charData.name, new Vector2(0, -4));
                nameIcon.m_size = m_fontsize;
                view.AddSubView("Name", nameIcon);
                if (m_NewCharacterIdList.Contains(charData.characterId))
                {
                    newGetCharacterList.Add(charData);
                }
            }
            else if (obj is EquipmentData)
            {
                EquipmentData equipmentData = (EquipmentData)obj;
                view.AddSubView("Name", new LegendSubNameIcon(equipmentData.name));
            }
            else if (obj is BaseTxtItemData)
            {
                BaseTxtItemData itemData = (BaseTxtItemData)obj;
                view.AddSubView("Num", new LegendSubNumIcon(itemData.GetCount(), "FFFFFFFF"));
                view.AddSubView("Name", new LegendSubNameIcon(itemData.name));
            }
            else if (obj is MoneyData)
            {
                MoneyData moneyData = (MoneyData)obj;
                view.AddSubView("Num", new LegendSubNumIcon(moneyData.GetCount(), "FFFFFFFF"));
                // Money, gem and energy labels use fixed localized strings instead of a name from
                // the data, with the count label beside them.
                view.AddSubView("Name", new LegendSubNameIcon(LocalizationManager.GetInstance().GetString("${UI_EQU_37}")));
            }
            else if (obj is GemData)
            {
                GemData gemData = (GemData)obj;
                view.AddSubView("Num", new LegendSubNumIcon(gemData.GetCount(), "FFFFFFFF"));
                view.AddSubView("Name", new LegendSubNameIcon(LocalizationManager.GetInstance().GetString("${UI_SHOP_1}")));
            }
            else if(obj is EnergyData)
            {
                EnergyData energyData = (EnergyData)obj;
                view.AddSubView("Num", new LegendSubNumIcon(energyData.GetCount(), "FFFFFFFF"));
                view.AddSubView("Name", new LegendSubNameIcon(LocalizationManager.GetInstance().GetString("${UI_EQU_38}")));
            }
        }
    }
    public void Init()
    {
    }

    void Awake()
    {
        m_Effect.SetActive(false);
    }
}
