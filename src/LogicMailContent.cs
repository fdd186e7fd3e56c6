/*
 * Shows one mail and handles its actions. The gift button sends a MailAgreeRequest for the mail.
 * The reply button opens a LogicWriteMail addressed to the sender's name and sends the result to
 * the sender's id. A mail without gifts is marked read by a MailAgreeRequest as soon as it opens,
 * while a mail with gifts waits for the gift button. MailAgree responses redraw the mail, and a
 * MailSend response closes the write screen.
 */
using Libra;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;

public class LogicMailContent : LIBUnityUIObj<UIMailContent>
{
    private MailData m_MailData;

    /// <summary>
    /// Set only when reply is tapped; OnMsgSendMailResponse cancels whatever this holds.
    /// </summary>
    private LogicWriteMail m_SendMailLogic;

    public LogicMailContent(MailData mailData)
    {
        this.m_MailData = mailData;
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        base.SetPrefab("UI/MailBox/UIMailContent", string.Empty);
        UIScript.onTapEsc = base.Finish;
        UIScript.onTapGetGift = delegate
        {
            UnityEngine.Debug.Log("领取礼物");
            NetworkManager.GetHandler().SendRequest(new MailAgreeRequest(this.m_MailData.mailId, false));
        };
        UIScript.onTapReplay = delegate
        {
            UnityEngine.Debug.Log("回复邮件");
            string mailSender = this.m_MailData.mailSender;
            this.m_SendMailLogic = new LogicWriteMail(mailSender);
            LegendRoot.GetInstance().ActiveObj(this.m_SendMailLogic);
            // The send callback is attached after activation, which is enough because it runs only
            // when the user taps send.
            this.m_SendMailLogic.onReadyToSendMail = delegate(string title, string content)
            {
                NetworkManager.GetHandler().SendRequest(new SendMailRequest(this.m_MailData.mailSenderId, title, content));
            };
        };
        UIScript.Refresh(this.m_MailData);
        // Example: an unread mail with gifts sends nothing here. An unread mail without gifts
        // sends the request immediately, and an already read mail sends nothing.
        if (!this.m_MailData.isHasGifts && !this.m_MailData.isRead)
        {
            UnityEngine.Debug.Log("读取邮件 " + this.m_MailData.mailId);
            NetworkManager.GetHandler().SendRequest(new MailAgreeRequest(this.m_MailData.mailId, false));
        }
        NetworkManager.GetHandler().RegisterResponseReceiver((int)ServerResponseListType.MailAgree, new UnityAction<LResponse>(this.OnMsgResponse));
        NetworkManager.GetHandler().RegisterResponseReceiver((int)ServerResponseListType.MailSend, new UnityAction<LResponse>(this.OnMsgSendMailResponse));
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver((int)ServerResponseListType.MailAgree, new UnityAction<LResponse>(this.OnMsgResponse));
        NetworkManager.GetHandler().CancelResponseReceiver((int)ServerResponseListType.MailSend, new UnityAction<LResponse>(this.OnMsgSendMailResponse));
    }

    private void OnMsgSendMailResponse(LResponse response)
    {
        LegendRoot.GetInstance().CancelObj(this.m_SendMailLogic);
    }

    private void OnMsgResponse(LResponse response)
    {
        // Redraws from the same MailData object held since construction.
        UIScript.Refresh(this.m_MailData);
    }
}
