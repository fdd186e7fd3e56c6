/*
 * Shows the result of a plus-up. Refresh takes the character before and after; it fills the
 * avatar, name, plus labels, stars and ability change from the after state, and shows either a
 * newly unlocked passive skill or a no-skill marker. Start swaps the title image for languages
 * other than Chinese and turns off the left and right buttons of a sibling UICharacterEDU object.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Libra.Unity.UI;

public class UICharacterPlusUpFinish : BaseUGUI
{
    [SerializeField]
    private Button m_BtnEsc;
    [SerializeField]
    private ComIcon m_IconAvatar;
    [SerializeField]
    private ComName m_LabelName;
    [SerializeField]
    private ComLabel m_LabelPlus;
    [SerializeField]
    private ComLabel m_LabelPrevPlus;
    [SerializeField]
    private ComStar m_ComStar;
    [SerializeField]
    private ComCharacterAbilityChange m_ComCharacterAbilityChange;
    [SerializeField]
    private ComLabel m_ComNewSkill;
    [SerializeField]
    private Text m_TxtSkillDesc;
    [SerializeField]
    private GameObject m_GoNoSkill;
    [SerializeField]
    private GameObject m_GoNextAbility;
    [SerializeField]
    private UnityEngine.UI.Image titleImg;
    public UnityAction onTapEsc { set { m_BtnEsc.onClick.AddListener(value); } }

    void Start()
    {
		// For Chinese the title image stays as set in the scene; any other language loads
		// tnt_awakenup_jp and resizes the image to its native size.
		if(titleImg != null)
        {
            switch (LocalizationManager.GetInstance().currentLanguage)
            {
            case "Chinese":
                break;
            default:
                PNGs.SetImage(titleImg, "tnt_awakenup_jp", true);
                titleImg.SetNativeSize();
                break;
            }
		}
		
		// Searches only the direct children of this object's parent, so the sibling must sit at
		// that level and be named exactly UICharacterEDU.
		var UiEdu =this.gameObject.transform.parent.Find("UICharacterEDU");
		if(UiEdu != null)
		{
			UiEdu.GetComponent<UICharacterEDUBase>().SetLeftBtn(false);
			UiEdu.GetComponent<UICharacterEDUBase>().SetRightBtn(false);
		}
    }

    public void Refresh(CharacterData prev, CharacterData next)
    {
        m_IconAvatar.SetupIcon(LegendCharIcon.Create(next,false));
        m_LabelName.Set(next);
        // m_LabelPrevPlus and m_GoNextAbility are optional and are skipped when unassigned.
        if (m_LabelPrevPlus != null)
        {
            m_LabelPrevPlus.SetLabel("(+" + prev.plus + ")");
        }

        m_LabelPlus.SetLabel("(+" + next.plus + ")");
        m_ComStar.Set(next.rare);
        m_ComCharacterAbilityChange.Set(prev, next);
        PassiveSkillData skillData = null;
		if(m_GoNextAbility != null)
		{
			// Shown only when the plus value rises: prev 2 with next 3 shows it, while prev 3 with
			// next 3 hides it.
			m_GoNextAbility.SetActive(next.plus > prev.plus);
		}
        
        // A skill counts as new when it was locked before and unlocked after. Slots are checked 1,
        // 2, 3 and each match overwrites the previous one, so if slots 1 and 3 both unlock, slot 3
        // is shown.
        if (prev.passiveSkill1 != null && next.passiveSkill1 != null)
        {
            if (!prev.passiveSkill1.isUnlock() && next.passiveSkill1.isUnlock())
            {
                skillData = next.passiveSkill1;
            }
        }
        if (prev.passiveSkill2 != null && next.passiveSkill2 != null)
        {
            if (!prev.passiveSkill2.isUnlock() && next.passiveSkill2.isUnlock())
            {
                skillData = next.passiveSkill2;
            }
        }
        if (prev.passiveSkill3 != null && next.passiveSkill3 != null)
        {
            if (!prev.passiveSkill3.isUnlock() && next.passiveSkill3.isUnlock())
            {
                skillData = next.passiveSkill3;
            }
        }

        // With no new skill the description text is left as it was, and only the no-skill object
        // is shown.
        if (skillData == null)
        {
            m_ComNewSkill.gameObject.SetActive(false);
            m_GoNoSkill.SetActive(true);
        }
        else
        {
            m_GoNoSkill.SetActive(false);
            m_ComNewSkill.gameObject.SetActive(true);
            m_ComNewSkill.SetLabel(skillData.GetSkillName());
            m_TxtSkillDesc.text = skillData.GetSkillDesc();
        }
    }
}
