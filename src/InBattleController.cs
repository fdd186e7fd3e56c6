/*
 * Runs one battle scene from loading to settlement and back out. OnCreate snapshots the player and
 * the current energy, registers network receivers, and loads a level scene chosen by battle type.
 * OnPreloadResource builds the normal settlement UI for non-dungeon battles and launches
 * SceneManager3D. OnUpdate polls SceneManager3D flags each frame: when the battle is over it
 * builds settlement data once, by battle type; otherwise it reacts to the network and isRigged
 * flags. Server responses fill in settlement data or queue player updates. Leaving applies any
 * queued update, unloads the battle bundles and calls LegendRoot.BattleOver.
 */
using System.Collections.Generic;
using System;
using g.utils;
using g.txt;
using com.tellaren.legend;
using System.Text;
using UnityEngine;
using com.tellaren.legend.net.protocol;

using Libra;
using Libra.Unity;
using legend.battle.logic;
using UnityEngine.Assertions;
using UnityEngine.Events;




/// <summary>
/// Passes itself to UISixManListController in OnCreate, so that list can call back into this
/// controller.
/// </summary>
public class InBattleController : ComLevelObj, UISixManListController.ISixManListHandler
{
    /// <summary>
    /// Activated by GoSixmanHandle and cancelled by OnCloseSixManList.
    /// </summary>
    UISixManListController mSixManListController;
    public InBattleController():base()
	{
	}


    List<PCharacter> oldCharList;
    List<PItem> oldItemList;
    /// <summary>
    /// Snapshot of the player taken in OnCreate. It serves as the "before" state for settlement
    /// screens and dungeon reward differences, and the tutorial cases overwrite its fields.
    /// </summary>
    PPlayer oldPlayer=new PPlayer();
    /// <summary>
    /// Created in OnPreloadResource only for non-dungeon battle types and used by the non-dungeon
    /// settlement paths.
    /// </summary>
    UISettlementController uiSettlementController;

    /// <summary>
    /// Built for each result in BattleResultListener or CreateUISettleMent, then shown by
    /// ShowSettlement.
    /// </summary>
    UISettlementDungeonController uiSettlementDungeonController;

    /// <summary>
    /// Player data from the update response. It is applied to GameData only when leaving through
    /// GotoCity or TransportToGotoGemDrawCard.
    /// </summary>
    PPlayer needUpdatePlayer;
    /// <summary>
    /// Lets the end-of-battle branch in OnUpdate act once instead of on every frame while isOver is
    /// true.
    /// </summary>
    bool isCheckedOver;
    protected override void OnCreate()
    {
        base.OnCreate();
        // Energy before the battle, kept for the level-up popup armed in BattleResultListener.
        oldEnergy = EnergyManager.GetEnergy();
        GameData.GetInstance().ignoreLevelUpUI = true;

        m_SixManFriend = null;
        isCheckedOver = false;
        GameApp.GetInstance().battleManager = null;
        mSixManListController = new UISixManListController(this);
        oldPlayer=new PPlayer();
        // The snapshot is made by writing GameData.Player to a buffer and reading it into a new
        // PPlayer, instead of keeping a reference to GameData.Player.
        GByteBuf buf = new GByteBuf();
        GameData.GetInstance().Player.write(buf);
        oldPlayer.read(buf);
        
        // Each receiver registered here is cancelled in OnDestroy. The two lists must stay in
        // step, or a handler would outlive this controller.
        NetworkManager.GetHandler().RegisterResponseReceiver(SocketRequest.REQUEST_BATTLE_RESULT, BattleResultListener);        
        NetworkManager.GetHandler().RegisterResponseReceiver(SocketRequest.REQUEST_TO_UPDATE_PLAYER_DATA, OnUpdatePlayerData);
        NetworkManager.GetHandler().RegisterResponseReceiver(SocketRequest.REQUEST_TO_RECOMMEND_FRIEND, OnRecommendFirendResponse);

        NetworkManager.GetHandler().RegisterResponseReceiver(SocketRequest.REQUEST_TO_GET_TOURNAMENT_DATA, GetTournamentDataListner);
        GotoBattle();
    }

    /// <summary>
    /// Undoes OnCreate's suppression of level-up UI and stops the battle music.
    /// </summary>
    protected override void OnDestroy()
    {       
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(SocketRequest.REQUEST_BATTLE_RESULT, BattleResultListener);
        NetworkManager.GetHandler().CancelResponseReceiver(SocketRequest.REQUEST_TO_UPDATE_PLAYER_DATA, OnUpdatePlayerData);
        NetworkManager.GetHandler().CancelResponseReceiver(SocketRequest.REQUEST_TO_RECOMMEND_FRIEND, OnRecommendFirendResponse);
        NetworkManager.GetHandler().CancelResponseReceiver(SocketRequest.REQUEST_TO_GET_TOURNAMENT_DATA, GetTournamentDataListner);
        GameData.GetInstance().ignoreLevelUpUI = false;
        AudioManager.GetInstance().StopMusic();
    }

    /// <summary>
    /// Does nothing until SceneManager3D exists.
    /// </summary>
    protected override void OnUpdate()
    {
        if (SceneManager3D.GetInstance() == null)
            return;
        // Checked before isOver, so the city transition starts whenever this flag is set, even
        // mid-battle.
        if (SceneManager3D.GetInstance().TeachDemoBacker == true)
        {
            OnTransPortToCity();
        }

        if (SceneManager3D.GetInstance().isOver == true)
        {
            if (isCheckedOver == true)
                return;
            // Types 11 and 12 settle immediately from data already in GameData. Types 71 and 72
            // request tournament data and finish in GetTournamentDataListner. The three tutorial
            // types build fixed before/after players locally. Any other type just returns here
            // each frame and leaves settlement to the response handlers.
            int type = BattleOriginalInfo.GetInstance().BattleType;
            switch (type)
            {
                case 11:
                case 12:
                    {
                        isCheckedOver = true;
                        POrderListManager.getInstance().orderPacker.ordersPack.Clear();
                        UnityEngine.Debug.LogError("old " + BattleOriginalInfo.GetInstance().OldPlayer.arenaScore + " new " + GameData.GetInstance().Player.arenaScore);
                        uiSettlementController.SetData(BattleOriginalInfo.GetInstance().OldPlayer, GameData.GetInstance().Player, null, null);
                        UnityEngine.Debug.LogError("old " + BattleOriginalInfo.GetInstance().HistoryBest + " new " + GameData.GetInstance().Player.playerFight.bestRanking);
                        // With HistoryBest 120 and bestRanking 85 the flag is set. A HistoryBest
                        // of 0 or less never sets it.
                        if (BattleOriginalInfo.GetInstance().HistoryBest > GameData.GetInstance().Player.playerFight.bestRanking && BattleOriginalInfo.GetInstance().HistoryBest > 0)
                        {
                            uiSettlementController.needShowArenaHighestUI = true;
                        }
                        ShowSettlement();
                    }
                    
                break;
                case 71:
                case 72:
                {
                    isCheckedOver = true;
                    NetworkManager.GetHandler().SendRequest(new GetTournamentDataRequest());
                }
                break;

                case BattleType.BT_PLOTLINETEACH1:
                    UnityEngine.Debug.LogError("BT_PlotlineTeachOne over");
                    isCheckedOver = true;
                    // The snapshot is forced to player level 1 with no exp, and its first three
                    // characters to level 1. oldPlayer.character must hold at least three entries.
                    oldPlayer.exp = 0;
                    oldPlayer.lv = 1;

                    oldPlayer.character[0].exp = 0;
                    oldPlayer.character[0].lv = 1;
                    oldPlayer.character[1].exp = 0;
                    oldPlayer.character[1].lv = 1;
                    oldPlayer.character[2].exp = 0;
                    oldPlayer.character[2].lv = 1;
                    PPlayer newPlayer = new PPlayer();
                    // newPlayer is a copy of the reset snapshot, made with the same write/read
                    // round trip. It then gets the level-1 table's money, player level 2 and 10
                    // exp on each of the three characters.
                    GByteBuf buf = new GByteBuf();
                    oldPlayer.write(buf);
                    newPlayer.read(buf);
                    newPlayer.goldCoin += LevelReader.GetInstance().GetTable(1).money;
                    newPlayer.exp = 0;
                    newPlayer.lv = 2;
                    PCharacter c = new PCharacter();

                    newPlayer.character[0].exp = 10;
                    newPlayer.character[1].exp = 10;
                    newPlayer.character[2].exp = 10;
                    List<PCharacter> list1 = new List<PCharacter>();
		
                    Dictionary<int, int> dic = new Dictionary<int, int>();
                    // Items are cleared on the "before" side only, after the copy, so newPlayer
                    // keeps them.
                    oldPlayer.items.Clear();
                    uiSettlementController.SetData(oldPlayer, newPlayer, list1, dic);
                    ShowSettlement();
                        break;
                case BattleType.BT_PLOTLINETEACH2:
                    UnityEngine.Debug.LogError("BT_PlotlineTeachTwo over");
                    isCheckedOver = true;
                    // Sets the before state to player level 2 with the first two characters at
                    // level 1. The after state has exp 20, those two characters at level 2 with 7
                    // exp, and no items. At least two characters are required.
                    oldPlayer.exp = 0;
                    oldPlayer.lv = 2;

                    oldPlayer.character[0].exp = 10;
                    oldPlayer.character[0].lv = 1;
                    oldPlayer.character[1].exp = 0;
                    oldPlayer.character[1].lv = 1;
                    PPlayer newPlayer2 = new PPlayer();
                    // newPlayer2 is filled from the adjusted snapshot through Replace1 before its
                    // own fields are overwritten.
                    newPlayer2.Replace1(oldPlayer);
                    newPlayer2.exp = 20;
                    newPlayer2.lv = 2;
                    newPlayer2.character[0].exp= 7;
                    newPlayer2.character[0].lv = 2;
                    newPlayer2.character[1].exp = 7;
                    newPlayer2.character[1].lv = 2;
                    newPlayer2.items = new List<PItem>();
                    List<PCharacter> list2 = new List<PCharacter>();
                    // Builds one level-1 character, with all four skills at 1, for each id in
                    // BattleTeachTwoCharacter. Each one's id is the snapshot's last character id
                    // plus 1, so a last id of 3 gives 4.
                    foreach (int i in TutorialManagerHelper.BattleTeachTwoCharacter)
                    {
                        PCharacter c1 = new PCharacter();
                        c1.characterId = i;
                        c1.id = oldPlayer.character[oldPlayer.character.Count - 1].id + 1;
                        c1.lv = 1;
                        c1.skill1Lv = 1;
                        c1.skill2Lv = 1;
                        c1.skill3Lv = 1;
                        c1.skill4Lv = 1;
                        list2.Add(c1);
                    }
                            
                            Dictionary<int, int> dic2 = new Dictionary<int, int>();  
                            uiSettlementController.SetData( oldPlayer,  newPlayer2, list2, dic2);
                
                    ShowSettlement();
                    break;

                case BattleType.BT_PLOTLINETEACH3:
                    UnityEngine.Debug.LogError("BT_PlotlineTeachThree over");
                    isCheckedOver = true;
                    // Same before/after values as the second tutorial, but no new characters are
                    // listed.
                    oldPlayer.exp = 0;
                    oldPlayer.lv = 2;

                    oldPlayer.character[0].exp= 10;
                oldPlayer.character[0].lv = 1;

                oldPlayer.character[1].exp = 0;
                oldPlayer.character[1].lv = 1;
                    PPlayer newPlayer3 = new PPlayer();
                newPlayer3.Replace1(oldPlayer) ;
                	    newPlayer3.exp = 20;
                	    newPlayer3.lv = 2;
                   newPlayer3.character[0].exp = 7;
                   newPlayer3.character[0].lv = 2;
                    newPlayer3.character[1].exp = 7;
                    newPlayer3.character[1].lv = 2;
                    newPlayer3.items =new List<PItem>();

                    List<PCharacter> list3 = new List<PCharacter>();
                    Dictionary<int, int> dic3 = new Dictionary<int, int>();
                    uiSettlementController.SetData(oldPlayer, newPlayer3, list3, dic3);
                    
                    ShowSettlement();
                	break;
             }
            // Once the battle is over, the network and isRigged checks below are skipped.
            return;
        }

        // The flag is cleared after raising the dialog, so each report shows one dialog.
        if (SceneManager3D.GetInstance().isShitNet == true)
        {
            UnityEngine.Debug.Log("网络不行");
            PromptNetBroken();
            SceneManager3D.GetInstance().isShitNet = false;
        }
        // The flag is cleared before building settlement, so each report is handled once.
        if (SceneManager3D.GetInstance().isRigged == true)
        {
            SceneManager3D.GetInstance().isRigged = false;
            CreateUISettleMent();
        }
    }


    /// <summary>
    /// Dungeon event battles get no UISettlementController here. isPreloadResource becomes true
    /// only when Launch invokes its callback.
    /// </summary>
    protected override void OnPreloadResource()
    {
        if (BattleOriginalInfo.GetInstance().BattleType != BattleType.BT_DUNGEON_EVENT&&BattleOriginalInfo.GetInstance().BattleType!= BattleType.BT_DUNGEON_EVENT_BOSS) { 
        uiSettlementController = new UISettlementController();
        uiSettlementController.transportToGotoGemDrawCard = TransportToGotoGemDrawCard;
        uiSettlementController.transPortHandle = OnTransPortToCity;
        uiSettlementController.goSixmanHandle = GoSixmanHandle;
                }
        
        SceneManager3D.GetInstance().Launch(delegate ()
        {
            isPreloadResource = true;
        });
						
    }
    /// <summary>
    /// The dungeon controller must already be assigned, as BattleResultListener and
    /// CreateUISettleMent do, before this runs for dungeon types.
    /// </summary>
    public void ShowSettlement()
    {
        if (BattleOriginalInfo.GetInstance().BattleType != BattleType.BT_DUNGEON_EVENT && BattleOriginalInfo.GetInstance().BattleType != BattleType.BT_DUNGEON_EVENT_BOSS) { 
        LegendRoot.GetInstance().ActiveObj(uiSettlementController);
        }
        else
        {
            LegendRoot.GetInstance().ActiveObj(uiSettlementDungeonController);
        }
    }


    /// <summary>
    /// Asks the player whether to retry after a network failure; the answer goes to
    /// OnPromptNetBrokenDialogClick.
    /// </summary>
    void PromptNetBroken()
    {
        LegendRoot.GetInstance().PopQueryDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_43}"), OnPromptNetBrokenDialogClick, -1,
                                                                             LocalizationManager.GetInstance().GetString("${UI_MSG_3}"),LocalizationManager.GetInstance().GetString("${UI_MSG_4}"));
    }
    void OnPromptNetBrokenDialogClick(Libra.AlertDialog alertDialog, byte whichButton, int dialogId)
    {
        alertDialog.Cancel();
        // Button 1 retries through SendOrderGather. Any other button records the result as false
        // and goes straight to settlement.
        if (whichButton == 1)
        {
            SceneManager3D.GetInstance().SendOrderGather();
        }
        else
        {
	        BattleOriginalInfo.GetInstance().Result = false;
	        CreateUISettleMent();
        }
    }


    /// <summary>
    /// Fills battle manager data and starts recording when IsRep is false. It then picks an index
    /// into ConstantData.levelName and loads that level from an asset bundle.
    /// </summary>
    private void GotoBattle()
    {
        GetBattleManagerData();
        

        if (!BattleOriginalInfo.GetInstance().IsRep)
        {
            BattleReconnecter.BattleStartRecord();
            BattleOriginalInfo.GetInstance().repIndex = BattleReconnecter.GetRepIndex();
        }
		int levelNameIndex=0;
        UnityEngine.Debug.Log("inBAttleController bType:" + BattleOriginalInfo.GetInstance().BattleType);
        // BT_BATTLE, type 41 and the tutorial types map by chapter; 51 uses 14; 60, 71, 72, 11 and
        // 12 share 15; friendly arena uses 16. Dungeon events pick 21 or 22 from
        // dungeonBattleSceneType, and unknown types fall back to 17.
        switch (BattleOriginalInfo.GetInstance().BattleType)
        {
            case BattleType.BT_PLOTLINETEACH1:
            case BattleType.BT_PLOTLINETEACH2:
            case BattleType.BT_PLOTLINETEACH3:
            case 41:
            case BattleType.BT_BATTLE:
                levelNameIndex = GetMainLevelNameID(BattleOriginalInfo.GetInstance().LevelID);
                break;
            case 51:
                levelNameIndex = 14;
                break;
            case 60:
            case 71:
            case 72:
            case 11:
            case 12:
                levelNameIndex = 15;
                break;
		    case BattleType.BT_FRIENGLYARENA:
		    	levelNameIndex = 16;
		    	break;
            case BattleType.BT_DAILYLEVELTODAILYLEVEL:
                levelNameIndex=GetDailyLevelNameID(BattleOriginalInfo.GetInstance().LevelID);		    
                break;
            case BattleType.BT_DUNGEON_EVENT:
            case BattleType.BT_DUNGEON_EVENT_BOSS:
                if (BattleOriginalInfo.GetInstance().dungeonBattleSceneType == 0)
                {
                    levelNameIndex = 21;
                }
                else
                {
                    levelNameIndex = 22;
                }
                break;
            case BattleType.BT_PARTYTEST:
                levelNameIndex = GetMainCharacterLevelNameID(BattleOriginalInfo.GetInstance().LevelID);
                break;
            case BattleType.BT_FRIENGLYARENA_WATCH:
                levelNameIndex = GetFiendLevelNameID(BattleOriginalInfo.GetInstance().LevelID);
                break;
            default:
                levelNameIndex = 17;
                break;
        }
        LoadLevelByAssetbundle(ConstantData.levelName[levelNameIndex]);
    }

	private int GetFiendLevelNameID(int levelId)
	{

        // Takes the thousands digit of the last four digits: 23045 gives (23045 % 10000) / 1000 =
        // 3, which maps to 25. Digits 1 to 4 map to 23 to 26; any other digit falls back to 23.
        int keyNumber = (levelId % 10000)/1000;
		switch (keyNumber) {
    		case 1:return 23;
			case 2:return 24;
			case 3:return 25;
			case 4:return 26;
		}
		return 23;
	}
	private int GetMainCharacterLevelNameID(int levelId)
	{
		// Maps the last digit to a fixed index, so 24 gives 4, which maps to 2. A last digit of 0,
		// or a negative remainder, falls back to 17.
		int keyNumber = levelId % 10;
		switch (keyNumber) {
		case 1:return 1;
		case 2:return 0;
		case 3:return 22;
		case 4:return 2;
		case 5:return 16;
		case 6:return 21;
        case 7: return 15;
        case 8: return 18;
        case 9: return 20;
		}
		return 17;
	}
    private int GetDailyLevelNameID(int levelId)
    {
      int result=0;
      
      // The level's row type in the daily-level table decides the index. Both guild welfare types
      // give 18, guild arena gives 19, type 13 gives 17 and any other type gives 20.
      int typeInDailyTable = LevelDailyReader.GetInstance().GetTable(levelId).type;
      
      switch (typeInDailyTable) {
      case TXTType.DAILYLEVEL_TYPE_GUILD_WELFARE:
      case TXTType.DAILYLEVEL_TYPE_GUILD_WELFARE_TEAM:
        result=18;
        break;
      case TXTType.DAILYLEVEL_TYPE_GUILD_ARENA:
        result=19;
        break;
      case 13:
        result = 17;
        break;
      default:
        result = 20;
        break;
      }
      UnityEngine.Debug.Log("levelid:" + levelId + "leveltype:" + typeInDailyTable);
      return result;
    }

    /// <summary>
    /// Returns for the first chapter row whose level_1 to level_10 contains levelId. Chapters are
    /// grouped seven at a time: key 9 gives (9 - 1) / 7 = 1. A level found in no chapter gives 0.
    /// </summary>
    private int GetMainLevelNameID(int levelId)
    {
        foreach (int keyNumber in ChapterReader.GetInstance().GetTableDic().Keys)
        {
            TXTFactory.TXTchapter table_Chapter = ChapterReader.GetInstance().GetTableDic()[keyNumber];

            if (levelId == table_Chapter.level_1|| levelId == table_Chapter.level_2|| levelId == table_Chapter.level_3|| levelId == table_Chapter.level_4|| levelId == table_Chapter.level_5|| levelId == table_Chapter.level_6|| levelId == table_Chapter.level_7|| levelId == table_Chapter.level_8|| levelId == table_Chapter.level_9|| levelId == table_Chapter.level_10)
            {
                return (keyNumber - 1) / 7;
            }
        }
        return 0;
    }

    private void GetBattleManagerData()
    {
        BattleOriginalInfo.GetInstance().SetBattleMangerData();
    }



    private void BattleResultListener(LResponse response)
    {
        UnityEngine.Debug.Log("战斗结果");

        GResponse r = response as GResponse;
        // Element 1 of the socket response is read as the player after the battle.
        PPlayer player = r.SocketResponse.Get(1) as PPlayer;

        if (BattleOriginalInfo.GetInstance().BattleType != BattleType.BT_DUNGEON_EVENT && BattleOriginalInfo.GetInstance().BattleType != BattleType.BT_DUNGEON_EVENT_BOSS)
        {
            POrderListManager.getInstance().orderPacker.ordersPack.Clear();
            // The lists are replaced only when both are null; if just one is null, it stays null.
            if (player.items == null&&player.character==null)
            {
                player.items = new List<PItem>();
                player.character = new List<PCharacter>();
            }
            uiSettlementController.SetData(oldPlayer, player, null, null);

            // Runs when the settlement calls it. It re-enables level-up UI and, only if the player
            // level rose, shows a popup with the energy taken in OnCreate and the current energy.
            uiSettlementController.showLevelUpUIHandle = delegate () {
                GameData.GetInstance().ignoreLevelUpUI = false;
                if (oldPlayer.lv < player.lv)
                {
                    LevelUpInfo info = new LevelUpInfo();
                    info.prevLv = oldPlayer.lv;
                    info.prevEnergy = oldEnergy;
                    info.nextLv = player.lv;
                    info.nextEnergy = EnergyManager.GetEnergy();
                    LegendRoot.GetInstance().ActiveObj(new LogicLevelUp(info));
                }
            };
            ShowSettlement();
        }
        else
        {
            POrderListManager.getInstance().orderPacker.ordersPack.Clear();
            if (BattleOriginalInfo.GetInstance().BattleType == BattleType.BT_DUNGEON_EVENT)
            {
                // Rewards are current GameData.Player values minus the snapshot. For example,
                // dungeonScore 340 now and 300 before shows 40. Counts of item 16001 are compared
                // the same way.
                int oldEnergyItemCount = GameData.GetInstance().GetItemNum(16001,oldPlayer.items);
                int nowEnergyItemCount = GameData.GetInstance().GetItemNum(16001, GameData.GetInstance().Player.items);

                uiSettlementDungeonController = new UISettlementDungeonController(GameData.GetInstance().Player.dungeonScore - oldPlayer.dungeonScore,
                                                                                     GameData.GetInstance().Player.playerFight.dungeon.dungeonCoin - oldPlayer.playerFight.dungeon.dungeonCoin,
                                                                                     nowEnergyItemCount - oldEnergyItemCount,
                                                                                     BattleOriginalInfo.GetInstance().Result, 1);
            }
            else
            {
                // The boss event's two base drop ids come from the event table row for this
                // dungeon level and level id. Each count is current minus snapshot, and the third
                // reward passed is 0.
                TXTFactory.TXTdungeonlevel_event TableDungeonLevelEvent = DungeonEventLevelReader.GetInstance().GetTable(BattleOriginalInfo.GetInstance().dungeonLv, BattleOriginalInfo.GetInstance().LevelID);
                int money = GameData.GetInstance().GetItemNum(TableDungeonLevelEvent.base_drop1, GameData.GetInstance().Player.items)-GameData.GetInstance().GetItemNum(TableDungeonLevelEvent.base_drop1, oldPlayer.items);
                int _item = GameData.GetInstance().GetItemNum(TableDungeonLevelEvent.base_drop2, GameData.GetInstance().Player.items)-GameData.GetInstance().GetItemNum(TableDungeonLevelEvent.base_drop2, oldPlayer.items);
                int item = 0;
                uiSettlementDungeonController = new UISettlementDungeonController(money, _item, item, BattleOriginalInfo.GetInstance().Result,2);
            }
            uiSettlementDungeonController.transPortHandle = OnTransPortToCity;
            ShowSettlement();
        }

    }


    private void OnUpdatePlayerData(LResponse response)
    {
        UpdatePlayerDataResponse r = response as UpdatePlayerDataResponse;
        if (r.Player.playerFight != null)
        {
            UnityEngine.Debug.Log(r.Player.playerFight.energy);
        }
        // The update is held back until leaving the battle. isLevelPass must return at least four
        // entries, since index 3 is read.
        needUpdatePlayer=r.Player;
        bool[] levelpasss = GameData.GetInstance().isLevelPass(BattleOriginalInfo.GetInstance().LevelID);

        if (levelpasss[3]) {
            GameData.GetInstance().PartyTrackLevelEvet((int)BattleOriginalInfo.GetInstance().LevelID);
        }
			
    }

    private void OnRecommendFirendResponse(LResponse response)
    {
        RecommendFriendResponse r = response as RecommendFriendResponse;
        // Stores the recommended friend for the add-friend prompt shown when leaving.
        m_SixManFriend = r.Friend;
    }

    /// <summary>
    /// Completes settlement for types 71 and 72 after OnUpdate requested tournament data. It stores
    /// rank and score first, then repeats the arena settlement steps.
    /// </summary>
    private void GetTournamentDataListner(LResponse response)
    {
        GetTournamentDataResponse r = response as GetTournamentDataResponse;
        BattleOriginalInfo.GetInstance().selfTournamentCurrentRank = r.rank;
        BattleOriginalInfo.GetInstance().selfTournamentCurrentScore = r.pTournament.score;

        POrderListManager.getInstance().orderPacker.ordersPack.Clear();
        UnityEngine.Debug.LogError("old " + BattleOriginalInfo.GetInstance().OldPlayer.arenaScore + " new " + GameData.GetInstance().Player.arenaScore);
        uiSettlementController.SetData(BattleOriginalInfo.GetInstance().OldPlayer, GameData.GetInstance().Player, null, null);
        UnityEngine.Debug.LogError("old " + BattleOriginalInfo.GetInstance().HistoryBest + " new " + GameData.GetInstance().Player.playerFight.bestRanking);
        if (BattleOriginalInfo.GetInstance().HistoryBest > GameData.GetInstance().Player.playerFight.bestRanking && BattleOriginalInfo.GetInstance().HistoryBest > 0)
        {
            uiSettlementController.needShowArenaHighestUI = true;
        }
        ShowSettlement();
		
    }

    PFriend m_SixManFriend;
    /// <summary>
    /// Keeps the friend-request prompt to one showing, shared by OnTransPortToCity and
    /// GoSixmanHandle.
    /// </summary>
    bool isPopedAddFriend;


    /// <summary>
    /// Reaches GotoCity either directly or, when a friend is pending, when the friend-request
    /// object is destroyed.
    /// </summary>
    public void OnTransPortToCity()
    {
        if (m_SixManFriend != null && isPopedAddFriend == false)
        {
            isPopedAddFriend = true;
            LogicSendFriendRequestAfterBattle logic = new LogicSendFriendRequestAfterBattle(new FriendData(m_SixManFriend));
            logic.onObjDestroy = GotoCity;
            LegendRoot.GetInstance().ActiveObj(logic);
        }
        else
        {
            GotoCity();
        }
    }

    /// <summary>
    /// Applies any pending player update, unloads each bundle in frNameList, clears the battle
    /// manager and automatic battle, then ends the battle with BattleOver(false).
    /// </summary>
    void GotoCity()
    {

        if (needUpdatePlayer != null)
        {
            GameData.GetInstance().PlayerReplace2(needUpdatePlayer);
        }
        foreach(String fr in SceneManager3D.GetInstance().frNameList)
        {
            AssetBundleUtil.UnloadBundle(fr);
        }
        
        GameApp.GetInstance().battleManager = null;
        BattleOriginalInfo.GetInstance().isBattleAuto = false;
        LegendRoot.GetInstance().BattleOver(false);
    }



    static UISixManListController.EscHandle blt;

    /// <summary>
    /// Same teardown as GotoCity, except isBattleAuto is left as it is and BattleOver receives
    /// true.
    /// </summary>
    public void TransportToGotoGemDrawCard()
    {
        if (needUpdatePlayer != null)
        {
            GameData.GetInstance().PlayerReplace2(needUpdatePlayer);
        }
        foreach (String fr in SceneManager3D.GetInstance().frNameList)
        {
            AssetBundleUtil.UnloadBundle(fr);
        }
        GameApp.GetInstance().battleManager = null;
        LegendRoot.GetInstance().BattleOver(true);
    }


    private void ClearBattleManagerData()
    {
    }


    int oldEnergy;


    /// <summary>
    /// Settlement without a server result. Normal battles call the parameterless SetData; dungeon
    /// events get a controller with zero rewards, a false result and mode 1.
    /// </summary>
    public void CreateUISettleMent()
    {
        if (BattleOriginalInfo.GetInstance().BattleType != BattleType.BT_DUNGEON_EVENT && BattleOriginalInfo.GetInstance().BattleType != BattleType.BT_DUNGEON_EVENT_BOSS)
        {
            uiSettlementController.SetData();
        }
        else
        {
            uiSettlementDungeonController = new UISettlementDungeonController(0,0,0,false,1);
            uiSettlementDungeonController.transPortHandle = OnTransPortToCity;
        }
        ShowSettlement();

    }


    void GoSixmanHandle(int levelID)
    {
        // Stops with a warning when energy is short, before LevelID or the list are touched.
        if (!IsEnoughEnergy(levelID))
        {
            LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_7}"), null, -1);
            return;
        }
        // Moving to a higher level id makes escape from the list decrement LevelID by 1. Going
        // from 1004 to 1005 and escaping gives 1004.
        if (levelID>BattleOriginalInfo.GetInstance().LevelID)
        {
            mSixManListController.escHandle = () => { BattleOriginalInfo.GetInstance().LevelID -= 1; };
        }

        BattleOriginalInfo.GetInstance().LevelID = levelID;

        if (m_SixManFriend != null && isPopedAddFriend == false)
        {
            isPopedAddFriend = true;
            LogicSendFriendRequestAfterBattle logic = new LogicSendFriendRequestAfterBattle(new FriendData(m_SixManFriend));
            logic.onObjDestroy = () => {
                LegendRoot.GetInstance().ActiveObj(mSixManListController);
            };
            LegendRoot.GetInstance().ActiveObj(logic);
        }
        else
        {
            LegendRoot.GetInstance().ActiveObj(mSixManListController);
        }
        
    }

    public void GotoSixMan(int levelID)
	{
		BattleOriginalInfo.GetInstance().LevelID=levelID;
		
	}


    /// <summary>
    /// Equal counts as enough, so energy 6 against cost 6 returns true.
    /// </summary>
    public bool IsEnoughEnergy(int LevelId)
    {
        int cost = LevelReader.GetInstance().GetTable(LevelId).cost;
        if (EnergyManager.GetEnergy() >= cost)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Opens the formation screen for the given list slot and routes its battle request to
    /// OnSendBattleRequest.
    /// </summary>
    public void ShowChooseArmyUI(int listIndex)
    {
        LogicFormationCompiled logic = new LogicFormationCompiled(false);
        logic.sixManListIndex = listIndex;
        logic.sendBattleRequestHandle = OnSendBattleRequest;
        LegendRoot.GetInstance().ActiveObj(logic);
    }

    public void OnGotoChooseArmy(int listIndex)
    {
        ShowChooseArmyUI(listIndex);
    }


    public void OnCloseSixManList()
    {
           LegendRoot.GetInstance().CancelObj(mSixManListController);
    }


    /// <summary>
    /// Sends the start request that matches the battle type, each with the attacker formation from
    /// BattleOriginalInfo. Other types send nothing.
    /// </summary>
    public void OnSendBattleRequest(int levelID,sbyte[] friendID,int friendPostion)
    {
        UnityEngine.Debug.LogError(BattleOriginalInfo.GetInstance().AttackerFormationList.id);
        switch (BattleOriginalInfo.GetInstance().BattleType)
        {

            case BattleType.BT_BATTLE:
                NetworkManager.GetHandler().SendRequest(new StartBattleRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
                break;
            case BattleType.BT_DAILYLEVELTODAILYLEVEL:
                NetworkManager.GetHandler().SendRequest(new StartDailyLevelRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
                break;
            case BattleType.BT_PROPLEVELTOPROPLEVEL:
                NetworkManager.GetHandler().SendRequest(new StartPropLevelRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
                break;
            case BattleType.BT_ACTIVITYLEVELTO:
                NetworkManager.GetHandler().SendRequest(new StartActivityLevelRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
                break;
        }
    }





}
