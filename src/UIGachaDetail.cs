/*
 * Fills a character detail view from one CharacterData: name, stars, 3D model, race and
 * attack-type labels with icons, level, seven ability values, and the active and passive skill
 * lists.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGachaDetail : MonoBehaviour
{
    [SerializeField]
    private UnityEngine.UI.Button m_BtnEsc;
    [SerializeField]
    private ComCharacter3D m_ComCharacter3D;
    [SerializeField]
    private UnityEngine.UI.Text m_TxtCharName;
    [SerializeField]
    private ComStar m_ComStar;
    [SerializeField]
    private ComLabel m_ComRace;
    [SerializeField]
    private Image m_ImgRace;
    [SerializeField]
    private ComLabel m_ComAtkType;
    [SerializeField]
    private Image m_ImgAtkType;
    [SerializeField]
    private UnityEngine.UI.Text m_TxtCharLv;
    [SerializeField]
    private ComAbility m_AbilityHp;
    [SerializeField]
    private ComAbility m_AbilityMp;
    [SerializeField]
    private ComAbility m_AbilityStr;
    [SerializeField]
    private ComAbility m_AbilityDef;
    [SerializeField]
    private ComAbility m_AbilityInt;
    [SerializeField]
    private ComAbility m_AbilityRes;
    [SerializeField]
    private ComAbility m_AbilitySpd;
    [SerializeField]
    private ComSkillLayout m_ActiveSkillLayout;
    [SerializeField]
    private ComSkillLayout m_PassiveSkillLayout;

    /// <summary>
    /// Every assignment adds a listener to the escape button instead of replacing the earlier one.
    /// </summary>
    public UnityEngine.Events.UnityAction onTapEsc
    {
        set
        {
            m_BtnEsc.onClick.AddListener(value);
        }
    }

    /// <summary>
    /// Overwrites every widget from charData, so a view can be reused for another character without
    /// clearing it first. charData must not be null, since its fields are read directly. Race and
    /// attack-type icons are loaded by sprite name.
    /// </summary>
    public void Refresh(CharacterData charData)
    {
        m_TxtCharName.text = charData.name;
        m_ComStar.Set(charData.rare);
        m_ComCharacter3D.Set3D(charData,true);
        m_ComRace.SetLabel(charData.raceTxt);
        Libra.Unity.UI.PNGs.SetImage(m_ImgRace,charData.raceSpriteName);
        m_ComAtkType.SetLabel(charData.atkTypeTxt);
        Libra.Unity.UI.PNGs.SetImage(m_ImgAtkType, charData.atkTypeSpriteName);
        // Concatenating with an empty string turns the numeric level into display text.
        m_TxtCharLv.text = string.Empty + charData.lv;
        m_AbilityHp.Set(charData.abilityHp);
        m_AbilityMp.Set(charData.abilityMp);
        m_AbilityStr.Set(charData.abilityStr);
        m_AbilityDef.Set(charData.abilityDef);
        m_AbilityInt.Set(charData.abilityInt);
        m_AbilityRes.Set(charData.abilityRes);
        m_AbilitySpd.Set(charData.abilitySpd);
        m_ActiveSkillLayout.SetActiveSkill(charData);    
        m_PassiveSkillLayout.SetPassiveSkill(charData);
    }
}
