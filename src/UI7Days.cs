/*
 * Shows the seven-day login reward panel. Open installs the claim action and starts a
 * new-character handler, then draws every day slot; if today's reward is unclaimed it sends the
 * claim request at once. The claim response plays the check animation on the current day's slot,
 * which then pops the reward dialog. Close undoes Open only when isOpen is set, so unmatched or
 * repeated Close calls do nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Libra;
using Libra.Unity;

public class UI7Days : MonoBehaviour
{
    public bool isOpen;

    [SerializeField]
    private Button m_BtnEsc;

    [SerializeField]
    private Com7DaysReward[] m_Com7DaysRewardList;

    [SerializeField]
    private GameObject m_ObjAnimBlock;

    private LegendIconDialogView.NewCharacterGetHandler m_GetHandler;

    /// <summary>
    /// Stays a no-op until Open assigns the request sender, so a Refresh before Open claims
    /// nothing.
    /// </summary>
    public UnityAction onGetRewards = () => { };

    public UnityAction onTapEsc
    {
        set
        {
            m_BtnEsc.onClick.AddListener(value);
        }
    }

    public void Open()
    {
        onGetRewards = () =>
        {
            NetworkManager.GetHandler().SendRequest(new SevenDayGetAwardRequest());
        };

        m_GetHandler = new LegendIconDialogView.NewCharacterGetHandler();
        m_GetHandler.Start();

        Refresh();

        NetworkManager.GetHandler().RegisterResponseReceiver(1071, OnGetReward);

        isOpen = true;
    }

    public void Close()
    {
        // Without this guard, Close before Open would call Destroy on a still-null m_GetHandler.
        if (isOpen)
        {
            m_GetHandler.Destroy();

            NetworkManager.GetHandler().CancelResponseReceiver(1071, OnGetReward);

            isOpen = false;
        }
    }

    private void OnGetReward(LResponse response)
    {
        PlayChecking(GameData.GetInstance().Get7Day(), m_GetHandler);
    }

    public void Refresh()
    {
        var signs = GameData.GetInstance().Get7DaysRewards();
        // Slot i shows reward i; the loop bound is the reward count, not the number of slots.
        for (int i = 0, imax = signs.Count; i < imax; i++)
        {
            var signData = signs[i];
            var item = m_Com7DaysRewardList[i];
            item.Set(signData);
        }

        if (!GameData.GetInstance().IsGet7DayRewardToday())
        {
            onGetRewards();
        }
    }    

    /// <summary>
    /// day is 1-based, so day 3 animates slot index 2. m_ObjAnimBlock stays active until the
    /// animation's callback has popped the dialog.
    /// </summary>
    public void PlayChecking(int day, LegendIconDialogView.NewCharacterGetHandler getHandler)
    {
        m_ObjAnimBlock.SetActive(true);

        m_Com7DaysRewardList[day - 1].PlayChecking((signdata) =>
        {
            LegendRoot.GetInstance().PopConfirmIconDialog(LocalizationManager.GetInstance().GetString("${UI_ACH_16}"),
                LocalizationManager.GetInstance().GetString("${UI_EQU_35}"), signdata.giftData.BuildDataIconList(),
                getHandler, onClick: null, positiveBtnName: string.Empty, fontsize: 0x12);
            m_ObjAnimBlock.SetActive(false);
        });
    }
}
