/*
 * Holds the name input for the rename dialog and limits its length as the player types.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class UIChangeNameDialog : UILegendDialog
{
    [SerializeField]
    private InputField m_IFName;
    public string nameInputed
    {
        get
        {
            return m_IFName.text;
        }
    }

    void Awake()
    {
        m_IFName.onValidateInput = (string text, int charIndex, char addedChar) =>
        {
            // Characters matching the two listed Unicode ranges count as two units and all others
            // as one; for "ab" plus one matching character the weight is 2 + 3 − 1 = 4.
            int count = Regex.Matches(text, "[\u4E00-\u9FA5]|[\uF900-\uFA2D]").Count;
            // The weight is measured on the text before the new character, and returning '\0'
            // rejects it. A new character is accepted while the weight is below 12, so the final
            // weight can reach 12 or 13.
            return (count * 2 + text.Length - count) < 12 ? addedChar : '\0';
        };
    }
}
