/*
 * Shows a failed skill level-up: Refresh puts the skill into the icon, and Start replaces the
 * title image with tnt_failure_jp unless the language is Chinese.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Libra.Unity.UI;

public class UICharacterSkillLevelUpFailure : BaseUGUI
{
    [SerializeField]
    private Button m_BtnEsc;
    [SerializeField]
    private ComSkill m_SkillIcon;
    [SerializeField]
    private UnityEngine.UI.Image titleImg;
    public UnityAction onTapEsc { set { m_BtnEsc.onClick.AddListener(value); } }
    
    void Start()
    {
        if (titleImg != null)
        {
            switch (LocalizationManager.GetInstance().currentLanguage)
            {
                // Returning here keeps the scene's title image for Chinese; every other language
                // falls through to the replacement.
                case "Chinese":
                    return;
            }
            PNGs.SetImage(titleImg, "tnt_failure_jp", true);
            titleImg.SetNativeSize();
        }
    }
    public void Refresh(ISkillData skillData)
    {
        m_SkillIcon.Set(skillData);
    }
}
