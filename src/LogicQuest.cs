/*
 * Drives the quest window: it loads the UIQuest prefab, connects each tab's claim and link
 * callbacks to server requests, and refreshes the matching tab when a response comes back.
 * OnCreate registers six response receivers and then sends a daily-task refresh request. The reply
 * decides the landing tab: the daily tab if the player has already signed in today, or else a
 * sign-in request followed by the sign-in tab. OnDestroy cancels the same six receivers and
 * destroys the gift handler that sign-in gift playback shares. A claim runs from the UI callback
 * to a request, then to the response receiver, then to RefreshAndPlayAnim on that tab.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Libra.Unity;
using Libra.Unity.UI;
using legend.battle.logic;

public class LogicQuest : LogicQuestBase<UIQuest>
{
    private UIQuestDaily m_UIQuestDaily;
    private UIQuestWeekly m_UIQuestWeekly;
    private UIQuestAchievement m_UIQuestAchievement;
    private UIQuestSignReward m_UIQuestSignReward;
    /// <summary>
    /// Started in OnCreate, destroyed in OnDestroy, and passed to PlayGetGift whenever a sign-in
    /// gift arrives, so it lives exactly as long as this window.
    /// </summary>
    private LegendIconDialogView.NewCharacterGetHandler m_GetHandler;
    protected override void OnCreate()
    {
        base.OnCreate();

        // Every UIScript access below comes after this call, so the prefab has to be set before
        // any component lookup or callback wiring.
        SetPrefab("UI/Quest/UIQuest");

        // Escape both finishes this logic object and closes the seven-day panel, which the tab
        // toggles do not hide on their own.
        UIScript.onTapEsc = delegate
        {
            Finish();
            UIScript.Close7Days();
        };

        // All four tab components are fetched from the same GameObject as UIScript, so the prefab
        // root has to carry each of them.
        m_UIQuestDaily = UIScript.gameObject.GetComponent<UIQuestDaily>();
        m_UIQuestDaily.onGetTask = delegate(DailyTaskData dailyTaskData)
        {
            Debug.Log("dailyTaskData "+dailyTaskData.GetQuestName());
            NetworkManager.GetHandler().SendRequest(new DailyTaskGetAwardRequest(dailyTaskData));
        };
        // The window is finished before QuestLink runs, so the destination screen opens without
        // the quest window still active behind it.
        m_UIQuestDaily.onTapDailyLink = delegate(DailyTaskData dailyTaskData)
        {
            Finish();
            QuestLink(dailyTaskData.GetLink());
        };
        m_UIQuestWeekly = UIScript.gameObject.GetComponent<UIQuestWeekly>();
        m_UIQuestWeekly.onGetTask = delegate(WeeklyTaskData weeklyTaskData)
        {
            Debug.Log("weeklyTaskData "+weeklyTaskData.GetQuestName());
            NetworkManager.GetHandler().SendRequest(new WeeklyTaskGetAwardRequest(weeklyTaskData));
        };

        m_UIQuestAchievement = UIScript.gameObject.GetComponent<UIQuestAchievement>();
        m_UIQuestAchievement.onGetTask = delegate (AchievementData achievementData)
        {
            Debug.Log("achievementData "+achievementData.GetQuestName());
            NetworkManager.GetHandler().SendRequest(new AchievementGetAwardRequest(achievementData));
        };

        m_UIQuestSignReward = UIScript.gameObject.GetComponent<UIQuestSignReward>();
        m_GetHandler = new LegendIconDialogView.NewCharacterGetHandler();
        m_GetHandler.Start();
        // Each receiver is keyed by protocol opcode, and OnDestroy has to cancel the same opcode
        // and method pairs.
        NetworkManager.GetHandler().RegisterResponseReceiver((int)ProtocolOpCode.DAILY_SIGN_REQUEST, OnMsg_UpdateSignIn);
        NetworkManager.GetHandler().RegisterResponseReceiver((int)ProtocolOpCode.ACHIEVEMENT_GET_AWARD_REQUEST, OnMsg_UpdateAchievement);
        NetworkManager.GetHandler().RegisterResponseReceiver((int)ProtocolOpCode.DAILY_TASK_GET_AWARD_REQUEST, OnMsg_UpdateDailyTask);
        NetworkManager.GetHandler().RegisterResponseReceiver((int)ProtocolOpCode.WEEKLY_TASK_GET_AWARD_REQUEST, OnMsg_UpdateWeeklyTask);
        // Player-data updates go to OnMsg_AchievementUpdate, which only refreshes the achievement
        // tab under the conditions checked there.
        NetworkManager.GetHandler().RegisterResponseReceiver((int)ProtocolOpCode.UPDATE_PLAYER_DATA, OnMsg_AchievementUpdate);
        NetworkManager.GetHandler().RegisterResponseReceiver((int)ProtocolOpCode.TRY_REFRESH_DAILY_TASKS_REQUEST, OnMsg_RefreshTasks);

        // This is sent last, so the TRY_REFRESH_DAILY_TASKS_REQUEST receiver is already in place
        // when the reply arrives.
        NetworkManager.GetHandler().SendRequest(new TryRefreshDailyTasksRequest());
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();

        // These mirror the six registrations in OnCreate one for one.
        NetworkManager.GetHandler().CancelResponseReceiver((int)ProtocolOpCode.DAILY_SIGN_REQUEST, OnMsg_UpdateSignIn);
        NetworkManager.GetHandler().CancelResponseReceiver((int)ProtocolOpCode.ACHIEVEMENT_GET_AWARD_REQUEST, OnMsg_UpdateAchievement);
        NetworkManager.GetHandler().CancelResponseReceiver((int)ProtocolOpCode.DAILY_TASK_GET_AWARD_REQUEST, OnMsg_UpdateDailyTask);
        NetworkManager.GetHandler().CancelResponseReceiver((int)ProtocolOpCode.WEEKLY_TASK_GET_AWARD_REQUEST, OnMsg_UpdateWeeklyTask);
        NetworkManager.GetHandler().CancelResponseReceiver((int)ProtocolOpCode.UPDATE_PLAYER_DATA, OnMsg_AchievementUpdate);
        NetworkManager.GetHandler().CancelResponseReceiver((int)ProtocolOpCode.TRY_REFRESH_DAILY_TASKS_REQUEST, OnMsg_RefreshTasks);
        m_GetHandler.Destroy();
        // Plays the close animation through the animator's Open flag, which UIQuest sets one frame
        // later.
        UIScript.PlayClose();
    }
    private void OnMsg_UpdateSignIn(LResponse response) 
    {
        // The reply to the DailySignInRequest sent from OnMsg_RefreshTasks carries the gift, which
        // is wrapped in GiftData and played through the shared handler.
        DailySignInResponse supplementResponse = response as DailySignInResponse;
        GiftData giftData = new GiftData(supplementResponse.Gift);
        m_UIQuestSignReward.PlayGetGift(giftData, m_GetHandler);
	}

    /// <summary>
    /// Clears the global achievement-finish flag when no achievement is left in the Finish state,
    /// but never sets it to true. For example, if the last finished achievement was just claimed,
    /// every state is now something other than Finish, so the flag becomes false. If one is still
    /// Finish, the flag keeps its previous value.
    /// </summary>
    private void OnMsg_UpdateAchievement(LResponse response)
    {  
        // 若没有已完成待领取的成就，此标志设为 false
        bool isHasAchievementFinish = false;
        List<AchievementData> list = GameData.GetInstance().GetAchievementList();
        foreach (AchievementData achievementData in list)
        {
            if (achievementData.GetQuestState() == ConstantQuestState.Finish)
            {
                isHasAchievementFinish = true;
            }
        }
        if (!isHasAchievementFinish)
        {
            GameData.GetInstance().isHasAchievementFinish = false;
        }
        m_UIQuestAchievement.RefreshAndPlayAnim();
    }
    private void OnMsg_UpdateDailyTask(LResponse response)
    {
        m_UIQuestDaily.RefreshAndPlayAnim();
    }
    private void OnMsg_UpdateWeeklyTask(LResponse response)
    {
        m_UIQuestWeekly.RefreshAndPlayAnim();
    }
    private void OnMsg_AchievementUpdate(LResponse response) 
    {
        // The achievement tab is refreshed only when the update reports a finished achievement
        // while the daily toggle is on; in any other case the update is ignored here.
        UpdatePlayerDataResponse supplementResponse = response as UpdatePlayerDataResponse;
        if (supplementResponse.isAchievementFinish && UIScript.isDailyOn)
        {
            m_UIQuestAchievement.Refresh();
        }
        
    }
    /// <summary>
    /// Both branches refresh all four tabs. They differ only in the tab they land on and in whether
    /// a sign-in request goes out, and PlayOpen runs after either one.
    /// </summary>
    private void OnMsg_RefreshTasks(LResponse response)
    {
        if(GameData.GetInstance().isSignInToday)
        {
            m_UIQuestDaily.Refresh();
            m_UIQuestWeekly.Refresh();
            m_UIQuestAchievement.Refresh();
            m_UIQuestSignReward.Refresh();

            UIScript.TODaily();
        }
        else
        {
            m_UIQuestDaily.Refresh();
            m_UIQuestWeekly.Refresh();
            m_UIQuestAchievement.Refresh();
            m_UIQuestSignReward.Refresh();

            // The server's answer arrives in OnMsg_UpdateSignIn, which plays the sign-in gift.
            NetworkManager.GetHandler().SendRequest(new DailySignInRequest());

           UIScript.TOSign();
        }
        UIScript.PlayOpen();
    }
}
