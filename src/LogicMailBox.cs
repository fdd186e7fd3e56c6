/*
 * Drives the mailbox screen. On opening it shows the cached mail list or asks the server for it,
 * and it claims mail either one at a time or all unread at once. Read-all runs as a chain: the
 * unread mails are queued and one MailAgreeRequest is sent, and each MailAgree response sends the
 * next one. Once the queue is empty, the screen refreshes and a dialog lists every mail in the
 * claim. The three response receivers are registered on create and cancelled on destroy.
 */
using com.tellaren.legend.net.protocol;
using Libra;
using Libra.Unity;
using Libra.Unity.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class LogicMailBox : LIBUnityUIObj<UIMailBox>
{
    private int index;

    /// <summary>
    /// Static, so it lasts across openings. The first opening in a run requests the list from the
    /// server even if GameData already marks it received.
    /// </summary>
    private static bool k_FirstOpen = true;

    /// <summary>
    /// Mails not yet sent in the current read-all, taken from the front one per response.
    /// </summary>
    private List<MailData> m_WaitingForAgreeList = new List<MailData>();

    /// <summary>
    /// Every mail in the current claim, kept whole for the summary dialog.
    /// </summary>
    private List<MailData> m_MailAgreeInfoList = new List<MailData>();

    protected override void OnCreate()
    {
        base.OnCreate();
        base.SetPrefab("UI/MailBox/UIMailBox", string.Empty);
        UIScript.onTapEsc = base.Finish;
        UIScript.onTapMailConent = delegate(MailData mailData)
        {
            // A single claim replaces the summary list with just this mail; the waiting queue is
            // left as it is.
            this.m_MailAgreeInfoList.Clear();
            this.m_MailAgreeInfoList.Add(mailData);
            NetworkManager.GetHandler().SendRequest(new MailAgreeRequest(mailData.mailId, false));
        };
        UIScript.onTapReadAllMails = delegate
        {
            this.m_WaitingForAgreeList.Clear();
            this.m_MailAgreeInfoList.Clear();
            this.index = 0;
            List<MailData> mailDataList = GameData.GetInstance().GetMailDataList();
            foreach (MailData current in mailDataList)
            {
                if (!current.isRead)
                {
                    UnityEngine.Debug.Log("一键读取 " + current.mailId);
                    this.m_WaitingForAgreeList.Add(current);
                    this.m_MailAgreeInfoList.Add(current);
                }
            }
            // With no unread mail nothing is sent, so no MailAgree response arrives and no dialog
            // follows.
            if (this.m_WaitingForAgreeList.Count > 0)
            {
                // The head is removed once sent. With three unread mails A, B, C, the click sends
                // A and leaves [B, C]. A's response sends B, B's response sends C, and C's
                // response finds the queue empty and shows the dialog listing A, B and C.
                NetworkManager.GetHandler().SendRequest(new MailAgreeRequest(this.m_WaitingForAgreeList[0].mailId, false));
                this.m_WaitingForAgreeList.RemoveAt(0);
            }
        };
        // The cached list is reused only after a full list has arrived and this is not the first
        // opening.
        if (GameData.GetInstance().isHasRecievedAllMails && !LogicMailBox.k_FirstOpen)
        {
            UIScript.ShowAll();
        }
        else
        {
            NetworkManager.GetHandler().SendRequest(new GetMailsRequest());
        }
        LogicMailBox.k_FirstOpen = false;
        NetworkManager.GetHandler().RegisterResponseReceiver((int)ServerResponseListType.MailGet, new UnityAction<LResponse>(this.OnMsgResponseGetMails));
        NetworkManager.GetHandler().RegisterResponseReceiver((int)ServerResponseListType.MailAgree, new UnityAction<LResponse>(this.OnMsgResponseMailAgree));
        NetworkManager.GetHandler().RegisterResponseReceiver((int)ServerResponseListType.MailDelete, new UnityAction<LResponse>(this.OnMsgResponseMailDelete));
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver((int)ServerResponseListType.MailGet, new UnityAction<LResponse>(this.OnMsgResponseGetMails));
        NetworkManager.GetHandler().CancelResponseReceiver((int)ServerResponseListType.MailAgree, new UnityAction<LResponse>(this.OnMsgResponseMailAgree));
        NetworkManager.GetHandler().CancelResponseReceiver((int)ServerResponseListType.MailDelete, new UnityAction<LResponse>(this.OnMsgResponseMailDelete));
    }

    private void OnMsgResponseMailAgree(LResponse response)
    {
        MailAgreeResponse mailAgreeResponse = response as MailAgreeResponse;
        // The bag-full flags matter only once the queue is empty. Before that, both branches send
        // the next mail the same way, and flags from earlier responses are not kept.
        if (mailAgreeResponse.isItemBagFull || mailAgreeResponse.isCharacterBagFull)
        {
            if (this.m_WaitingForAgreeList.Count > 0)
            {
                NetworkManager.GetHandler().SendRequest(new MailAgreeRequest(this.m_WaitingForAgreeList[0].mailId, false));
                this.m_WaitingForAgreeList.RemoveAt(0);
            }
            else
            {
                this.m_WaitingForAgreeList.Clear();
                UIScript.Refresh();
                // A full bag on the last response picks LegendMailGetAndMissDialog instead of
                // LegendMailGetDialog, both over the same claim list.
                LegendRoot.GetInstance().PopUserDefinedDialog(new LegendMailGetAndMissDialog(this.m_MailAgreeInfoList), new Action<AlertDialog, byte, int>(this.OnBuyArenaTimesDialogClick), -1);
                // Logs each item of every claimed mail.
                for (int i = 0; i < this.m_MailAgreeInfoList.Count; i++)
                {
                    foreach (var item in this.m_MailAgreeInfoList[i].itemList)
                    {
                        UnityEngine.Debug.LogError(string.Concat(new object[]
                        {
                            "www:",
                            this.m_MailAgreeInfoList[i].isRead,
                            " ss:",
                            this.m_MailAgreeInfoList[i].mailTitle,
                            " ee:",
                            item.GetItemSpriteName()
                        }));
                    }
                }
            }
        }
        else if (this.m_WaitingForAgreeList.Count > 0)
        {
            NetworkManager.GetHandler().SendRequest(new MailAgreeRequest(this.m_WaitingForAgreeList[0].mailId, false));
            this.m_WaitingForAgreeList.RemoveAt(0);
        }
        else
        {
            UIScript.Refresh();
            LegendRoot.GetInstance().PopUserDefinedDialog(new LegendMailGetDialog(this.m_MailAgreeInfoList), new Action<AlertDialog, byte, int>(this.OnBuyArenaTimesDialogClick), -1);
        }
    }

    /// <summary>
    /// Closes the summary dialog whichever button was pressed.
    /// </summary>
    private void OnBuyArenaTimesDialogClick(AlertDialog alertDialog, byte whichButton, int dialogId)
    {
        alertDialog.Cancel();
    }

    private void OnMsgResponseMailDelete(LResponse response)
    {
        UIScript.Refresh();
    }

    private void OnMsgResponseGetMails(LResponse response)
    {
        // Setting this lets later openings skip the GetMailsRequest and show the cached list.
        GameData.GetInstance().isHasRecievedAllMails = true;
        UIScript.ShowAll();
    }
}
