/*
 * Compose mail view: it exposes send and escape hooks, a setter for the receiver label, and
 * getters that read the title and content text. Sending itself is left to the attached listener.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

public class UIWriteMail:BaseUGUI
{
    [SerializeField]
    private Button m_BtnEsc ;

    [SerializeField]
    private Button m_BtnSend;

    [SerializeField]
    private Text m_TxtReciver;

    [SerializeField]
    private Text m_TxtTitle;

    [SerializeField]
    private Text m_TxtContent;

    /// <summary>
    /// Each assignment adds a listener to the button rather than replacing earlier ones.
    /// </summary>
    public UnityEngine.Events.UnityAction onTapSend
    {
        set{ m_BtnSend.onClick.AddListener(value); }
    }

    public UnityEngine.Events.UnityAction onTapEsc
    {
        set{ m_BtnEsc.onClick.AddListener(value); }
    }

    #region Public Method
    public void SetReciver( string reciverName)
    {
        m_TxtReciver.text = reciverName;
    }

    public string GetTitleText()
    {
        return m_TxtTitle.text;
    }

    public string GetContentText()
    {
        return m_TxtContent.text;
    }
    #endregion Public Method
}
