/*
 * Writes a help entry's title and body text into its two labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComHelpContent : MonoBehaviour
{
    [SerializeField]
    private Text m_TxtTitle;

    [SerializeField]
    private Text m_TxtText;

    public void Refresh(HelpContentData data)
    {
        m_TxtTitle.text = data.title;
        m_TxtText.text = data.text;
    }
}
