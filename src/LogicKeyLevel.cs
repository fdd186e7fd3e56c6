/*
 * Runs the key level screen. Tapping a level whose remaining time is above zero records battle
 * type 3 and opens the six-man list, while tapping a locked level sends an unlock request. The
 * unlock response replaces the player data and rebuilds the list, and the player then taps again
 * to enter. Later steps match LogicActivityLevel: the formation screen receives
 * OnSendBattleRequest, which picks the request by the stored battle type.
 */
using Libra.Unity;
using UnityEngine;
using legend.battle.logic;
using com.tellaren.legend;
using static g.txt.TXTFactory;

public class LogicKeyLevel : global::Libra.Unity.UI.LIBUnityUIObj<UIKeyLevel>, UISixManListController.ISixManListHandler
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private UISixManListController mSixManListController;

    protected override void OnCreate()
    {
        base.OnCreate();

        SetPrefab("UI/Activity/UIKeyLevel", string.Empty);

        mSixManListController = new UISixManListController(this);

        UIScript.BuildList();

        UIScript.onEscBtn = Finish;
        UIScript.onClickKeyLevel = OnKeyLevelItem;

        // Paired with the cancel in OnDestroy. Both calls must pass the same method so the
        // receiver is removed.
        NetworkManager.GetHandler().RegisterResponseReceiver(1035, OnUnlockPropLevel);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(1035, OnUnlockPropLevel);
    }

    /// <summary>
    /// 点击关卡item
    /// </summary>
    /// <param name="levelId"></param>
    public void OnKeyLevelItem(int levelId)
    {
        // Zero or below sends the unlock request instead, and in that case the level id is not
        // saved to BattleOriginalInfo.
        if (GameData.GetInstance().GetPropLevelSurplusTime(levelId) > 0) //可以打
        {
            BattleOriginalInfo.GetInstance().BattleType = 3;
            BattleOriginalInfo.GetInstance().LevelID = levelId;
            LegendRoot.GetInstance().ActiveObj(mSixManListController);
        }
        else //需要钥匙
        {
            // The level stays locked on screen until the matching response arrives and
            // OnUnlockPropLevel rebuilds the list.
            NetworkManager.GetHandler().SendRequest(new UnlockPropLevelRequest(levelId));
        }
    }

    public void OnUnlockPropLevel(LResponse response)
    {
        UnlockPropLevelResponse resp = response as UnlockPropLevelResponse;
        // Player data is replaced before BuildList so the rebuilt items read the updated player
        // data.
        GameData.GetInstance().PlayerReplace2(resp.Player);
        for (int i = 0; i < GameData.GetInstance().Player.levels.Count; i++)
        {
            Debug.Log(GameData.GetInstance().Player.levels[i].groupId + " " + GameData.GetInstance().Player.levels[i].point
                + " " + GameData.GetInstance().Player.levels[i].endTime);
        }
        UIScript.BuildList();
    }

    public void OnCloseSixManList()
    {
        LegendRoot.GetInstance().CancelObj(mSixManListController);
    }

    public void OnGotoChooseArmy(int listIndex)
    {
        ShowChooseArmyUI(listIndex);
    }

    public void ShowChooseArmyUI(int listIndex)
    {
        LogicFormationCompiled formationCompiled = new LogicFormationCompiled(false);
        formationCompiled.sixManListIndex = listIndex;
        // The battle type set in OnKeyLevelItem is read only when this callback runs.
        formationCompiled.sendBattleRequestHandle = OnSendBattleRequest;
        LegendRoot.GetInstance().ActiveObj(formationCompiled);
    }

    //负责向服务器发送不同种类战斗请求
    public void OnSendBattleRequest(int levelID, sbyte[] friendID, int friendPostion)
    {
        // Same mapping as LogicActivityLevel; types outside 1 to 4 send nothing.
        switch (BattleOriginalInfo.GetInstance().BattleType)
        {
            case 1:
                NetworkManager.GetHandler().SendRequest(new StartBattleRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
                break;
            case 2:
                NetworkManager.GetHandler().SendRequest(new StartDailyLevelRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
                break;
            case 3:
                NetworkManager.GetHandler().SendRequest(new StartPropLevelRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
                break;

            case 4:
                NetworkManager.GetHandler().SendRequest(new StartActivityLevelRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
                break;
        }
    }
}
