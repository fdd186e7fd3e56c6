/*
 * Extends the ability row with a locked state. Lock shows the name, a localized message formatted
 * with the unlock level, and a lock icon, while Set restores the normal look. When
 * enableColorChange is on, both paths recolor the name and value texts and swap the optional
 * background sprite between the normal and lock sprite names. SetUnknow and SetValueUnknow only
 * put placeholder text or icon in place and leave colors untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComAbilityWithLock : ComAbility
{
    [SerializeField]
    [Header("Lock Params")]
    private Image m_ImgBG;
    public string normalImgName = "message2_light";
    public string lockImgName = "message2_grey";
    public Color normalColor = new Color(153f / 255f, 86f / 255f, 51f / 255f);
    public Color lockColor = new Color(125f / 255f, 126f / 255f, 118f / 255f);
    public Color unlockLevelColor = new Color(247f / 255f, 58f / 255f, 47f / 255f);
    public bool enableColorChange = true;

    public override void Set(IAbilityData data)
    {
        base.Set(data);

        if (enableColorChange)
        {
            SetNameColor(normalColor);
            SetValueColor(normalColor);
            if (m_ImgBG != null)
            {
                Libra.Unity.UI.PNGs.SetImage(m_ImgBG, normalImgName);
            }
        }
    }

    public void SetUnknow()
    {
        SetName("???");
        SetValue("???");
        SetIcon("secondary_attribute_lock");
    }

    public void SetValueUnknow()
    {
        SetValue("?");
    }

    /// <summary>
    /// Does not call base.Set, so the data's own icon and value are not shown; a later Set call
    /// restores them and the normal colors.
    /// </summary>
    public void Lock(IAbilityData data, int unlockLevel)
    {
        SetName(data.GetName());
        SetValue(LocalizationManager.GetInstance().GetString("${UI_CHA_56}", unlockLevel));
        SetIcon("secondary_attribute_lock");
        
        if (enableColorChange)
        {
            SetNameColor(lockColor);
            SetValueColor(unlockLevelColor);
            if (m_ImgBG != null)
            {
                Libra.Unity.UI.PNGs.SetImage(m_ImgBG, lockImgName);
            }
        }
    }
}
