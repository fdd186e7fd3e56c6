/*
 * Shows the result of an evolve. Refresh fills in avatars with star sub-views, max levels and the
 * ability change for the character before and after, and Start swaps the title image for every
 * language except Chinese.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

public class UICharacterEvolveFinish:BaseUGUI
{
    [SerializeField]
    UnityEngine.UI.Button m_BtnEsc;
    [SerializeField]
    ComIcon m_IconAvatar;
    [SerializeField]
    ComIcon m_IconNextAvatar;
    [SerializeField]
    UnityEngine.UI.Text m_TxtPrevMaxLv;
    [SerializeField]
    UnityEngine.UI.Text m_TxtNextMaxLv;
    [SerializeField]
    ComCharacterAbilityChange m_ComCharacterAbilityChange;
    [SerializeField]
    Image titleImg;
    
    
    public UnityEngine.Events.UnityAction onTapEsc { set { m_BtnEsc.onClick.AddListener (value); } }

    void Start ()
    {
        // When titleImg is not assigned, the title stays as it is.
        if (titleImg != null)
        {
            string currentLanguage = LocalizationManager.GetInstance().currentLanguage;
            switch (currentLanguage)
            {
                case "Chinese":
                    break;
                default:
                    PNGs.SetImage(titleImg, "tnt_shengjie_jp");
                    // Native size is set after the swap, so the title takes the new image's size.
                    titleImg.SetNativeSize();
                    break;
            }
        }
    }

    public void Refresh(CharacterData prev,CharacterData next)
    {
        m_IconAvatar.SetupIcon(LegendCharIcon.Create(prev));
        m_IconAvatar.AddSubView("lv", new LegendSubStarIcon(prev));
        m_IconNextAvatar.SetupIcon(LegendCharIcon.Create(next));
        m_IconNextAvatar.AddSubView("lv", new LegendSubStarIcon(next));

        m_TxtPrevMaxLv.text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}") + prev.maxlv;
        m_TxtNextMaxLv.text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}") + next.maxlv;

        m_ComCharacterAbilityChange.Set(prev,next);
    }

}
