/*
 * Character tip view. Refresh copies one CharacterData into the panel: the avatar with a star
 * sub-view, the text fields, the ability widgets, the active and passive skill layouts, and four
 * equipment slots filled through SetEquipment. onTapEsc attaches close handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Libra.Unity.UI;
using Libra.Unity;
using legend;
using legend.battle.logic;

public class UITipsCharacter : MonoBehaviour
{
    [SerializeField] private Button m_BtnEsc;

    [SerializeField] private ComIcon m_IconCharAvatar;
    [SerializeField] private Text m_TxtCharName;
    [SerializeField] private Text m_TxtCharPlus;
    [SerializeField] private Text m_TxtCharLv;
    [SerializeField] private Text m_TxtCharMaxLv;
    [SerializeField] private Text m_TxtCharBattlePoint;
    [SerializeField] private Text m_TxtCharType;
    [SerializeField] private Text m_TxtCharElement;

    [SerializeField] private ComAbility m_AbilityHp;
    [SerializeField] private ComAbility m_AbilityMp;
    [SerializeField] private ComAbility m_AbilityStr;
    [SerializeField] private ComAbility m_AbilityDef;
    [SerializeField] private ComAbility m_AbilityInt;
    [SerializeField] private ComAbility m_AbilityRes;
    [SerializeField] private ComAbility m_AbilitySpd;

    [SerializeField] private ComSkillLayout m_ActiveSkillLayout;
    [SerializeField] private ComSkillLayout m_PassiveSkillLayout;

    [SerializeField] private ComIcon m_IconWeapon;
    [SerializeField] private ComIcon m_IconHelment;
    [SerializeField] private ComIcon m_IconArmor;
    [SerializeField] private ComIcon m_IconAccessory;

    /// <summary>
    /// Each assignment adds another listener to the Esc button; earlier ones stay attached.
    /// </summary>
    public UnityAction onTapEsc{
        set{
            m_BtnEsc.onClick.AddListener(value);
        }
    }

    public void Refresh(CharacterData charData) {
        // The icon is created with long touch for detail turned off before it goes into the avatar
        // slot.
        LegendCharIcon icon = (LegendCharIcon)LegendCharIcon.Create(charData, false);
        icon.enableLongTouchForDetail = false;
        
        m_IconCharAvatar.SetupIcon(icon);
        // The star sub-view is registered under the key "star" and is built from the same
        // character data.
        m_IconCharAvatar.AddSubView("star", new LegendSubStarIcon(charData));

        m_TxtCharName.text = charData.name;
        // Plus is shown in brackets; for example, plus 3 gives "(+3)".
        m_TxtCharPlus.text = "(+" +charData.plus + ")";
        m_TxtCharLv.text = string.Empty + charData.lv;
        m_TxtCharMaxLv.text = string.Empty + charData.maxlv;
        m_TxtCharBattlePoint.text = string.Empty + charData.battlePoint;
        m_TxtCharType.text = charData.abilityTypeName;
        m_TxtCharElement.text = charData.elementName;

        m_AbilityHp.Set(charData.abilityHp);
        m_AbilityMp.Set(charData.abilityMp);
        m_AbilityStr.Set(charData.abilityStr);
        m_AbilityDef.Set(charData.abilityDef);
        m_AbilityInt.Set(charData.abilityInt);
        m_AbilityRes.Set(charData.abilityRes);
        m_AbilitySpd.Set(charData.abilitySpd);

        m_ActiveSkillLayout.SetActiveSkill(charData);
        m_PassiveSkillLayout.SetPassiveSkill(charData);

        // Each slot passes its own item type, so an empty slot can still show which kind of
        // equipment belongs there.
        SetEquipment(m_IconWeapon, charData.weaponItemData, ConstantItemType.Weapon);
        SetEquipment(m_IconHelment, charData.headItemData, ConstantItemType.Helmet);
        SetEquipment(m_IconArmor, charData.armorItemData, ConstantItemType.Armor);
        SetEquipment(m_IconAccessory, charData.accessoryItemData, ConstantItemType.Accessory);
    }
    
    /// <summary>
    /// Null equipment gives a grid icon built from the item type alone. Otherwise the slot gets an
    /// item icon for that equipment.
    /// </summary>
    private void SetEquipment(ComIcon comIcon, EquipmentData equipmentData, ConstantItemType itemType) {
        if (equipmentData == null) {
            comIcon.SetupIcon(new LegendItemGridIcon(itemType));
        }
        else {
            comIcon.SetupIcon(LegendItemIcon.Create(equipmentData, false));
        }
    }
}
