/*
 * Shows one opened mail: its title, sender and body. The gift icons and the claim button appear
 * only for an unread mail that has gifts. The reply button is hidden for system mail. Button
 * handlers attach through setter properties.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

public class UIMailContent:MonoBehaviour
{
    [SerializeField]
    private Button m_BtnReply ;
    [SerializeField]
    private Button m_BtnGetGift ;
    [SerializeField]
    private Button m_BtnEsc ;

    /// <summary>
    /// Each assignment adds another listener. Earlier ones are not removed.
    /// </summary>
    public UnityEngine.Events.UnityAction onTapEsc
    {
        set{ m_BtnEsc.onClick.AddListener(value); }
    }

    public UnityEngine.Events.UnityAction onTapGetGift
    {
        set{ m_BtnGetGift.onClick.AddListener(value); }
    }

    public UnityEngine.Events.UnityAction onTapReplay
    {
        set{ m_BtnReply.onClick.AddListener(value); }
    }

    [SerializeField]
    private Text m_TxtTitle ;
    [SerializeField]
    private Text m_TxtSenderName ;
    [SerializeField]
    private Text m_TxtContent ;
    [SerializeField]
    private ComIconLayoutGroup m_GiftLayout ;

    #region Public Method

    public void Refresh(MailData mailData)
    {
        m_TxtTitle.text = mailData.mailTitle ;
        m_TxtSenderName.text = mailData.mailSender ;
        m_TxtContent.text = mailData.mailContent ;

        // The gift icons are built before the check, because their count decides whether the gift
        // area is shown at all.
        var giftIconList = mailData.CreateGiftIcons();
        if (mailData.isRead || giftIconList.Count == 0)
        {
            m_GiftLayout.gameObject.SetActive(false);
            m_BtnGetGift.gameObject.SetActive(false);
        }
        else
        {
            m_GiftLayout.gameObject.SetActive(true);
            m_BtnGetGift.gameObject.SetActive(true);

            m_GiftLayout.SetIconData(giftIconList);
            m_GiftLayout.SetUpdateHandler(new ItemCountUpdate());
            // The layout gets its icons and ItemCountUpdate handler before Build, so the first
            // build uses both.
            m_GiftLayout.Build(true);
        }

        m_BtnReply.gameObject.SetActive(mailData.mailType != ConstantMailType.System) ;
    }
    #endregion Public Method
}
