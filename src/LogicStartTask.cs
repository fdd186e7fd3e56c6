/*
 * Starter-task window. It loads the prefab, wires escape, claim and link callbacks, draws the list
 * once, and then listens for claim replies. A claim sends the task id and its reply triggers an
 * animated redraw, while a link tap finishes the window and then navigates through QuestLink.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity;
using Libra.Unity.UI;
using legend.battle.logic;

public class LogicStartTask : LogicQuestBase<UIStartTask>
{
   protected override void OnCreate()
   {
        base.OnCreate();

        SetPrefab("UI/Quest/UIStartTask");

        UIScript.onTapEsc = Finish;
        UIScript.onGetTask = delegate(StartTaskData startTaskData)
        {
            NetworkManager.GetHandler().SendRequest(new StartTaskGetAwardRequest(startTaskData.GetId()));
        };
        UIScript.onTapStartTaskLink = delegate (StartTaskData startTaskData)
        {
            Finish();
            QuestLink(startTaskData.GetLink());
        };

        UIScript.Refresh();
        // This is registered after the first Refresh because only claim replies need it; OnDestroy
        // cancels the same pair.
        NetworkManager.GetHandler().RegisterResponseReceiver((int)ProtocolOpCode.START_TASK_GET_AWARD_REQUEST, OnUpdateTask);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        NetworkManager.GetHandler().CancelResponseReceiver((int)ProtocolOpCode.START_TASK_GET_AWARD_REQUEST, OnUpdateTask);
    }

    private void OnUpdateTask(LResponse response)
    {
        UIScript.RefreshUIPlayAnim();
    }
}
