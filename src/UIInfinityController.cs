/*
 * Controls the infinity-tower screen. It derives the current floor from the player's stored
 * infinityLevelId. It lets a battle start only when energy covers the level's cost and infinity
 * tries remain, then hands off to the formation screen, which sends the battle request through
 * OnSendBattleRequest. isSwitchingScene blocks repeated starts between the tap and the formation
 * screen opening. Leaving returns to the city once the screen's closing effect has finished.
 * Receivers for key purchases and friend lists keep the player data and the friend picker current.
 */
using UnityEngine;
using g.txt;
using legend.battle.logic;
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using com.battle.check;
using Libra;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine.Events;

public class UIInfinityController : LIBUnityUIObj<UIInfinity>
{
    public delegate void StartInfinityBattle();

    public StartInfinityBattle OnInfinityBattle;

    public g.txt.TXTFactory.TXTlevelinfinity currentLevelTable = new g.txt.TXTFactory.TXTlevelinfinity();

    private GameObject mPrefab;

    public int currentFloor;

    public bool isOver;

    public bool isSwitchingScene;

    protected override void OnCreate()
    {
        base.OnCreate();
        isOver = false;
        isSwitchingScene = false;
        // BattleType is set here on entry and reset to 0 in Esc.
        BattleOriginalInfo.GetInstance().BattleType = 21;
        // Runs before the prefab is set, so currentFloor and currentLevelTable are ready when
        // SetController hands this object to the UI.
        this.GetData();
        base.SetPrefab("UI/Infinity/UIInfinity", string.Empty);
        UIScript.SetController(this);
        NetworkManager.GetHandler().RegisterResponseReceiver((int)ServerResponseListType.InfinityChallengeBuyPoint, new UnityAction<LResponse>(BuyInfinityKeyListener));
        NetworkManager.GetHandler().RegisterResponseReceiver((int)ServerResponseListType.FriendGet, new UnityAction<LResponse>(GetFreindListener));
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver((int)ServerResponseListType.InfinityChallengeBuyPoint, new UnityAction<LResponse>(BuyInfinityKeyListener));
        NetworkManager.GetHandler().CancelResponseReceiver((int)ServerResponseListType.FriendGet, new UnityAction<LResponse>(GetFreindListener));
    }

    protected override void OnGetFocus()
    {
        base.OnGetFocus();
        UIScript.OpenUIInfinityEffect();
    }

    protected override void OnLoseFocus()
    {
        base.OnLoseFocus();
        // A null callback just closes the effect, without moving on to another screen.
        UIScript.StartCoroutine(UIScript.CloseUIInfinityEffect(null));
    }

    protected override void Finish()
    {
        base.Finish();
        // Runs after the base Finish, so the UI's effect list is emptied last.
        UIScript.effectObjs.Clear();
    }

    public void GetData()
    {
        // A zero id starts at sequence 1 of type 1.
        if (GameData.GetInstance().Player.playerFight.infinityLevelId == 0)
        {
            currentFloor = LevelInfinityReader.GetInstance().GetTableBySeqAndType(1, 1).sequence;
        }
        else
        {
            g.txt.TXTFactory.TXTlevelinfinity lastTable = LevelInfinityReader.GetInstance().GetLastTable();
            g.txt.TXTFactory.TXTlevelinfinity table = LevelInfinityReader.GetInstance().GetTable(GameData.GetInstance().Player.playerFight.infinityLevelId);
            // A stored id of the last table stays on its own floor. Otherwise the floor advances
            // by one: an id whose table has sequence 7 gives floor 8, unless it is the last table,
            // which keeps floor 7.
            if (GameData.GetInstance().Player.playerFight.infinityLevelId == lastTable.id)
            {
                currentFloor = table.sequence;
            }
            else
            {
                currentFloor = LevelInfinityReader.GetInstance().GetTableBySeqAndType(table.sequence + 1, 1).sequence;
            }
        }
        // The table used is always the type-1 table at currentFloor.
        currentLevelTable = LevelInfinityReader.GetInstance().GetTableBySeqAndType(currentFloor, 1);
    }

    public void Esc()
    {
        BattleOriginalInfo.GetInstance().BattleType = 0;
        // BattleType is reset before the closing effect, and GotoCity runs only when the effect's
        // coroutine calls back.
        UIScript.StartCoroutine(UIScript.CloseUIInfinityEffect(GotoCity));
    }

    private void GotoCity()
    {
        LegendRoot.GetInstance().GotoCity();
    }

    public void Battle(int battleLevelId)
    {
        // Taps are ignored between a battle start and the formation screen opening.
        if (isSwitchingScene)
        {
            return;
        }
        // Energy is checked before tries, so a player short of both sees the energy warning.
        if (!IsEnoughEnergy(battleLevelId))
        {
            LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_7}"), null, -1, string.Empty);
        }
        else if (CheckBattle())
        {
            // Set before the closing effect starts, and cleared in GoToBattleScene once the
            // formation screen is activated.
            isSwitchingScene = true;
            BattleOriginalInfo.GetInstance().LevelID = battleLevelId;
            UIScript.StartCoroutine(UIScript.CloseUIInfinityEffect(GoToBattleScene));
        }
        else
        {
            LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_47}"), null, -1, string.Empty);
        }
    }

    private void GoToBattleScene()
    {
        LogicFormationCompiled logicFormationCompiled = new LogicFormationCompiled(false);
        logicFormationCompiled.sendBattleRequestHandle = OnSendBattleRequest;
        // Backing out of the formation screen reopens the infinity effect.
        logicFormationCompiled.escEvent = UIScript.OpenUIInfinityEffect;
        isSwitchingScene = false;
        LegendRoot.GetInstance().ActiveObj(logicFormationCompiled);
    }

    public void TestBattle()
    {
        // Builds a fixed battle in code, not from player data: four level-70 attackers, one
        // defender, and a scripted list of orders. It passes them to SetBattleInitInfo and then
        // raises OnInfinityBattle.
        int id = 51;
        List<PCharacter> list = new List<PCharacter>();
        PCharacter pCharacter = new PCharacter();
        pCharacter.id = 1;
        pCharacter.characterId = 142;
        pCharacter.lv = 70;
        pCharacter.plus = 4;
        pCharacter.skill1Lv = 1;
        pCharacter.skill2Lv = 1;
        pCharacter.skill3Lv = 1;
        pCharacter.skill4Lv = 1;
        list.Add(pCharacter);
        PCharacter pCharacter2 = new PCharacter();
        pCharacter2.id = 2;
        pCharacter2.characterId = 138;
        pCharacter2.lv = 70;
        pCharacter2.plus = 4;
        pCharacter2.skill1Lv = 1;
        pCharacter2.skill2Lv = 1;
        pCharacter2.skill3Lv = 1;
        pCharacter2.skill4Lv = 1;
        list.Add(pCharacter2);
        PCharacter pCharacter3 = new PCharacter();
        pCharacter3.id = 3;
        pCharacter3.characterId = 146;
        pCharacter3.lv = 70;
        pCharacter3.plus = 4;
        pCharacter3.skill1Lv = 1;
        pCharacter3.skill2Lv = 1;
        pCharacter3.skill3Lv = 1;
        pCharacter3.skill4Lv = 1;
        list.Add(pCharacter3);
        PCharacter pCharacter4 = new PCharacter();
        pCharacter4.id = 4;
        pCharacter4.characterId = 144;
        pCharacter4.lv = 70;
        pCharacter4.plus = 4;
        pCharacter4.skill1Lv = 1;
        pCharacter4.skill2Lv = 1;
        pCharacter4.skill3Lv = 1;
        pCharacter4.skill4Lv = 1;
        list.Add(pCharacter4);
        // Attacker slots member1 and member4 are left at 0.
        PBattleFormation attacker = new PBattleFormation
        {
            member0 = pCharacter3.id,
            member1 = 0,
            member2 = pCharacter.id,
            member3 = pCharacter4.id,
            member4 = 0,
            member5 = pCharacter2.id,
            leader = pCharacter.id
        };
        List<PCharacter> list2 = new List<PCharacter>();
        PCharacter pCharacter5 = new PCharacter();
        pCharacter5.id = 5;
        pCharacter5.characterId = 5006;
        pCharacter5.lv = 70;
        pCharacter5.plus = 4;
        pCharacter5.skill1Lv = 1;
        pCharacter5.skill2Lv = 1;
        pCharacter5.skill3Lv = 1;
        pCharacter5.skill4Lv = 1;
        list2.Add(pCharacter5);
        PBattleFormation pBattleFormation = new PBattleFormation();
        pBattleFormation.member0 = 0;
        pBattleFormation.member1 = 0;
        pBattleFormation.member2 = 0;
        pBattleFormation.member3 = 0;
        pBattleFormation.member4 = pCharacter5.id;
        pBattleFormation.member5 = 0;
        pBattleFormation.leader = pCharacter5.id;
        BattleOriginalInfo.GetInstance().OrderPackerTeachDemoInit();
        // Skips i = 1 and i = 4, the same indices the attacker formation leaves empty, so four
        // orders are added here before the one for charID 10.
        for (int i = 0; i < 6; i++)
        {
            if (i != 1 && i != 4)
            {
                POrderNum pOrderNum = new POrderNum();
                pOrderNum.charID = i;
                pOrderNum.skillID = 3;
                pOrderNum.ClickedCharID = 10;
                BattleOriginalInfo.GetInstance().AddOneOrder(pOrderNum);
            }
        }
        POrderNum pOrderNum2 = new POrderNum();
        pOrderNum2.charID = 10;
        pOrderNum2.skillID = 3;
        pOrderNum2.ClickedCharID = 0;
        BattleOriginalInfo.GetInstance().AddOneOrder(pOrderNum2);
        // Reads the first wave of the first pack to log the orders just added.
        POrdersList pOrdersList = BattleOriginalInfo.GetInstance().orderPacker.ordersPack[0].perWaveOrdersGather[0];
        for (int j = 0; j < pOrdersList.orders.Count; j++)
        {
            Debug.LogError("xxxP:" + pOrdersList.orders[j].charID + " " + pOrdersList.orders[j].skillID + " " + pOrdersList.orders[j].ClickedCharID);
        }
        int friendSupportPosition = 12;
        BattleOriginalInfo.GetInstance().SetBattleInitInfo(id, attacker, pBattleFormation, list, list2, friendSupportPosition);
        // Raised only when someone has subscribed.
        if (OnInfinityBattle != null)
        {
            OnInfinityBattle();
        }
    }

    public bool IsEnoughEnergy(int _levelId)
    {
        // Equal counts as enough: energy 10 against cost 10 passes, 9 fails.
        if (EnergyManager.GetEnergy() >= LevelInfinityReader.GetInstance().GetTable(_levelId).cost)
        {
            return true;
        }
        return false;
    }

    public void GetFriendsData()
    {
        NetworkManager.GetHandler().SendRequest(new FriendsGetRequest());
    }

    private bool CheckBattle()
    {
        // True only with at least one try left.
        return TicketsRecover.GetInfinityTimes() > 0;
    }

    public void OnSendBattleRequest(int levelID, sbyte[] friendID, int friendPostion)
    {
        // The formation id is set to 0 before the formation is sent.
        BattleOriginalInfo.GetInstance().AttackerFormationList.id = 0;
        NetworkManager.GetHandler().SendRequest(new StartInfinityBattleRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
    }

    public void BuyInfinityKeyListener(LResponse lResponse)
    {
        BuyInfinityKeyResponse buyInfinityKeyResponse = lResponse as BuyInfinityKeyResponse;
        // The player data is replaced first, so the refresh shows the new player.
        GameData.GetInstance().PlayerReplace2(buyInfinityKeyResponse.Player);
        UIScript.RefreshUI(GameData.GetInstance().Player);
    }

    public void GetFreindListener(LResponse lResponse)
    {
        // Builds the list from GameData.FriendList, not from the response. It keeps friends whose
        // friendRelation is set and whose portrait is nonzero.
        List<PFriend> list = new List<PFriend>();
        using (List<PFriend>.Enumerator enumerator = GameData.GetInstance().FriendList.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                PFriend current = enumerator.Current;
                if (current.friendRelation && current.friendPortrait != 0L)
                {
                    list.Add(current);
                }
            }
        }
        UIScript.SetFriendData(list);
    }
}
