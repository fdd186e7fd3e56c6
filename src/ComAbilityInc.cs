/*
 * Extends the ability row with an increment shown both as plain text and through a NumberLabel.
 * Plain Set fills the base row, then clears the increment text and hides the label. The SetInc and
 * SetTo variants fill the row from data or strings and then show the label with a prefix and a
 * target number or a raw string. Each increment widget is optional and is skipped when unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComAbilityInc : ComAbility
{
    [SerializeField]
    private Text m_TxtInc;

    [SerializeField]
    private NumberLabel m_LabelInc;

    public override void Set(IAbilityData data)
    {
        base.Set(data);
        if (m_TxtInc != null)
        {
            m_TxtInc.text = string.Empty;
        }
        if (m_LabelInc != null)
        {
            m_LabelInc.gameObject.SetActive(false);
        }
    }

    public void SetInc(IAbilityData data, int inc)
    {
        base.Set(data);
        if (m_TxtInc != null)
        {
            // Only a positive increment gets an explicit plus sign: 5 shows "+5", -3 shows "-3"
            // from the integer's own minus sign, and 0 clears the text.
            if (inc > 0)
            {
                m_TxtInc.text = "+" + inc;
            }
            else if (inc < 0)
            {
                m_TxtInc.text = string.Empty + inc;
            }
            else
            {
                m_TxtInc.text = string.Empty;
            }
        }
        if (m_LabelInc != null)
        {
            m_LabelInc.gameObject.SetActive(true);
            if (inc > 0)
            {
                m_LabelInc.SetPrevStr("+");
                m_LabelInc.SetTargetNum(inc);
            }
            else if (inc < 0)
            {
                m_LabelInc.SetPrevStr(string.Empty);
                m_LabelInc.SetTargetNum(inc);
            }
            else
            {
                // For zero the label is still shown and targeted at 0 with no prefix, while the
                // text field above is cleared.
                m_LabelInc.SetPrevStr(string.Empty);
                m_LabelInc.SetTargetNum(0);
            }
        }
    }

    public void SetInc(IAbilityData data, string incStr)
    {
        base.Set(data);
        if (m_TxtInc != null)
        {
            m_TxtInc.text = incStr;
        }
        if (m_LabelInc != null)
        {
            m_LabelInc.gameObject.SetActive(true);
            // Only the prefix string is set here, and SetTargetNum is not called.
            m_LabelInc.SetPrevStr(incStr);
        }
    }

    /// <summary>
    /// Fills name and value straight from strings without an IAbilityData, so the icon keeps
    /// whatever was set before.
    /// </summary>
    public void SetInc(string name, string preValue, string incValue)
    {
        SetName(name);
        SetValue(preValue);
        if (m_TxtInc != null)
        {
            m_TxtInc.text = incValue;
        }
        if (m_LabelInc != null)
        {
            m_LabelInc.gameObject.SetActive(true);
            m_LabelInc.SetPrevStr(incValue);
        }
    }

    public void SetTo(IAbilityData data, int lastValue)
    {
        base.Set(data);
        if (m_TxtInc != null)
        {
            // The text field shows only the earlier value, while the label below receives both the
            // earlier value and the data's current value, for example 10 and 15.
            m_TxtInc.text = string.Empty + lastValue;
        }
        if (m_LabelInc != null)
        {
            m_LabelInc.gameObject.SetActive(true);
            m_LabelInc.SetPrevStr(string.Empty);
            m_LabelInc.SetTargetNum(lastValue,data.GetValue());
        }

    }
}
