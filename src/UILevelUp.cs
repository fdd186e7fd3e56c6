/*
 * Level-up panel view. Its escape button is wired from outside, it shows previous and next level
 * and energy, and it switches the title image when the language is not Chinese.
 */
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UILevelUp : MonoBehaviour
{
    [SerializeField]
    private Button m_BtnEsc;

    [SerializeField]
    private Text m_TxtPrevLv;

    [SerializeField]
    private Text m_TxtNextLv;

    [SerializeField]
    private Text m_TxtPrevEnergy;

    [SerializeField]
    private Text m_TxtNextEnergy;

    [SerializeField]
    private Image titleImg;

    public UnityAction onTapEsc
    {
        set
        {
            // Listeners are only added, never removed, so each assignment adds another callback to
            // the button.
            this.m_BtnEsc.onClick.AddListener(value);
        }
    }

    private void Start()
    {
        // Without a title image nothing changes. With one, any language other than "Chinese" swaps
        // the sprite and resizes it to the sprite's native size.
        if (this.titleImg != null)
        {
            string text = LocalizationManager.GetInstance().currentLanguage;
            if (text != "Chinese")
            {
                PNGs.SetImage(this.titleImg, "LevelUp02_jp", true);
                this.titleImg.SetNativeSize();
            }
        }
    }

    public void Refresh(LevelUpInfo info)
    {
        // Levels get the localized prefix, for example prefix + 12. Energies are just converted to
        // text.
        this.m_TxtPrevLv.text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}") + info.prevLv;
        this.m_TxtNextLv.text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}") + info.nextLv;
        this.m_TxtPrevEnergy.text = string.Empty + info.prevEnergy;
        this.m_TxtNextEnergy.text = string.Empty + info.nextEnergy;
    }
}
