/*
 * Shows one ability entry as an optional icon, name text and value text filled from an
 * IAbilityData source. Set reads all three values and passes them to the protected setters. Each
 * setter skips its widget when the serialized reference is unassigned, so a prefab may leave any
 * of them out. Subclasses reuse these setters and the color helpers.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComAbility : MonoBehaviour
{
    [SerializeField]
    private Image m_ImgSignIcon;
    [SerializeField]
    private Text m_TxtAbilityName;
    [SerializeField]
    private Text m_TxtAbilityValue;

    public virtual void Set(IAbilityData data)
    {
        SetIcon(data.GetIconSpriteName());
        SetName(data.GetName());
        SetValue(data.GetTxtValue());
    }

    protected void SetValue(string valueStr)
    {
        if (m_TxtAbilityValue != null)
        {
            m_TxtAbilityValue.text = valueStr;
        }
    }

    protected void SetName(string name)
    {
        if (m_TxtAbilityName != null)
        {
            m_TxtAbilityName.text = name;
        }
    }

    protected void SetIcon(string spriteName)
    {
        if (m_ImgSignIcon != null)
        {
            IconHelper.SetImage(m_ImgSignIcon, spriteName);
            // Resizes the image to the pixel size of the sprite just assigned.
            m_ImgSignIcon.SetNativeSize();
        }
    }

    protected void SetNameColor(Color color)
    {
        if (m_TxtAbilityName != null)
        {
            m_TxtAbilityName.color = color;
        }
    }

    protected void SetValueColor(Color color)
    {
        if (m_TxtAbilityValue != null)
        {
            m_TxtAbilityValue.color = color;
        }
    }
}
