/*
 * Runs the compose screen for a fixed receiver name. It only forwards a title and content to
 * onReadyToSendMail when both are non-empty. It sends nothing itself, so whoever creates it
 * supplies the callback.
 */
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;

public class LogicWriteMail : LIBUnityUIObj<UIWriteMail>
{
    private string m_ReciverName;

    /// <summary>
    /// Empty by default, so tapping send without a subscriber does nothing.
    /// </summary>
    public UnityAction<string, string> onReadyToSendMail = delegate(string a, string b)
    {
    };

    public LogicWriteMail(string reciverName)
    {
        this.m_ReciverName = reciverName;
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        base.SetPrefab("UI/MailBox/UIWriteMail", string.Empty);
        UIScript.SetReciver(this.m_ReciverName);
        UIScript.onTapEsc = base.Finish;
        UIScript.onTapSend = delegate
        {
            string titleText = UIScript.GetTitleText();
            string contentText = UIScript.GetContentText();
            // Null or empty in either field blocks the send, with no message shown.
            if (!string.IsNullOrEmpty(titleText) && !string.IsNullOrEmpty(contentText))
            {
                // The texts are read from the UI again here, not taken from the locals checked
                // above.
                this.onReadyToSendMail(UIScript.GetTitleText(), UIScript.GetContentText());
            }
        };
    }
}
