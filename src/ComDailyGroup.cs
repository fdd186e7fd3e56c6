using System;
using g.txt;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// One group of daily levels in UIDailyLevel: name, tries left, and the lock drawn when the
/// player's level is too low or the group is not open today. A group unlocked for a day outside
/// its weekday counts down to its unlock end and then calls NoticeUnlockTimeOver once.
/// </summary>
public class ComDailyGroup : MonoBehaviour
{
    [SerializeField]
    private Text m_TxtName;
    [SerializeField]
    private Text m_TxtSurplusNum;
    [SerializeField]
    private GameObject m_LockObj;
    [SerializeField]
    private Text m_TxtLock;
    [SerializeField]
    private Text m_TxtUnlockTime;

    private bool m_IsUnlockCounting;
    private DateTime m_UnlockEndTime;

    public UnityAction NoticeUnlockTimeOver;

    public void SetData(TXTFactory.TXTleveldaily table)
    {
        m_TxtName.text = LocalizationManager.GetInstance().GetString(table.name);
        m_LockObj.SetActive(false);
        m_TxtUnlockTime.gameObject.SetActive(false);
    }

    public void SetSurplusNum(int num)
    {
        m_TxtSurplusNum.text = num.ToString();
    }

    public void LockGroup(int levelLimit)
    {
        m_LockObj.SetActive(true);
        m_TxtLock.text = LocalizationManager.GetInstance().GetString("${UI_CHA_26}") + levelLimit;
    }

    public void LockGroupNotToday()
    {
        m_LockObj.SetActive(true);
        m_TxtLock.text = string.Empty;
    }

    public void UnlockGroupNotToday(DateTime unlockEndTime)
    {
        m_LockObj.SetActive(false);
        m_UnlockEndTime = unlockEndTime;
        m_IsUnlockCounting = true;
        m_TxtUnlockTime.gameObject.SetActive(true);
    }

    void Update()
    {
        if (!m_IsUnlockCounting)
        {
            return;
        }
        TimeSpan remaining = m_UnlockEndTime - TimeUtil.GetNetworkTime();
        if (remaining.TotalMilliseconds > 0)
        {
            m_TxtUnlockTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)remaining.TotalHours, remaining.Minutes, remaining.Seconds);
            return;
        }
        // The countdown has ended: the group is drawn locked again and the owner is told once.
        m_IsUnlockCounting = false;
        m_TxtUnlockTime.gameObject.SetActive(false);
        LockGroupNotToday();
        if (NoticeUnlockTimeOver != null)
        {
            NoticeUnlockTimeOver();
        }
    }
}
