/*
 * Fills one mail card from a MailData: the title, body and deadline texts, plus a row of gift
 * icons. It also exposes the card's deadline button, so a selector can bind that button to each
 * mail.
 */
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ComMail : ComIcon
{
    [SerializeField]
    private Text m_TxtTitleName;

    [SerializeField]
    private Text m_TxtInfo;

    [SerializeField]
    private Text m_TxtDeadline;

    [SerializeField]
    private Button m_BtnDeadline;

    [SerializeField]
    private ComIconLayoutGroup m_ItemLayout;

    public UnityAction onTapBtnDeadLine
    {
        set
        {
            // Clearing first makes each assignment replace the earlier callback. ComSelectMail
            // reassigns it on every icon refresh, so only the newest binding fires.
            this.m_BtnDeadline.onClick.RemoveAllListeners();
            this.m_BtnDeadline.onClick.AddListener(value);
        }
    }

    public void Refresh(MailData mailData)
    {
        this.m_TxtTitleName.text = mailData.mailTitle;
        this.m_TxtInfo.text = mailData.mailContent;
        this.m_TxtDeadline.text = mailData.mailDeadLine;
        this.m_ItemLayout.gameObject.SetActive(true);
        this.m_ItemLayout.SetIconData(mailData.CreateGiftIcons());
        // Handlers are cleared before one is added, so refreshing the same card repeatedly does
        // not stack count updaters.
        this.m_ItemLayout.ClearUpdateHandler();
        this.m_ItemLayout.AddUpdateHandler(new ItemCountUpdate());
        this.m_ItemLayout.Build(true, false);
    }
}
