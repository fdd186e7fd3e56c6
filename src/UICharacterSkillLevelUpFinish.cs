/*
 * Shows a successful skill level-up: Refresh sets the skill icon and writes the previous and new
 * levels as text. Start replaces the title image with tnt_chenggong_jp for any language but
 * Chinese.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Libra.Unity.UI;

public class UICharacterSkillLevelUpFinish : BaseUGUI
{
    [SerializeField]
    private Button m_BtnEsc;
    [SerializeField]
    private ComSkill m_SkillIcon;
    [SerializeField]
    private Text m_TxtPrevLv;
    [SerializeField]
    private Text m_TxtNextLv;
    [SerializeField]
    private UnityEngine.UI.Image titleImg;
    public UnityAction onTapEsc { set { m_BtnEsc.onClick.AddListener(value); } }

    void Start()
    {
        if (titleImg != null)
        {
            switch (LocalizationManager.GetInstance().currentLanguage)
            {
                case "Chinese":
                    return;
            }
            PNGs.SetImage(titleImg, "tnt_chenggong_jp", true);
            titleImg.SetNativeSize();
        }
    }

    public void Refresh(ISkillData skillData, int prevLv, int nextLv)
    {
        m_SkillIcon.Set(skillData);
        // Concatenating with an empty string turns the int into text, so 4 becomes "4".
        m_TxtPrevLv.text = string.Empty + prevLv;
        m_TxtNextLv.text = string.Empty + nextLv;
    }
}
