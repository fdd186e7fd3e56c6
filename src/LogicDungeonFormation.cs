/*
 * Lets the player arrange a dungeon team and start the battle. A ten-slot list holds the team:
 * slots 0 to 5 are battle positions loaded from the saved formation of the current formation type,
 * and slots 6 to 9 take the remaining dungeon characters. The view reports swaps and leader picks
 * back through callbacks, which update the list and the leader index. Starting checks the team,
 * writes it into BattleOriginalInfo and sends a save request. Only when the save response arrives
 * is sendBattleRequestHandle called, so the battle starts after the formation is saved.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security;
using System.Security.Cryptography;
using g;
using g.txt;
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity;
using Libra.Unity.UI;
using LitJson;
using Libra;
using com.tellaren.legend.net.protocol;
using UnityEngine.Events;
using legend.battle;

// 阵容Logic
public class LogicDungeonFormation : LIBUnityUIObj<UIDungeonFormation>
{

    //========= 一些托管代码 ★-begin-★ =========

    GameObject UIObj;

    public delegate void OnSendBattleRequest();
    /// <summary>
    /// Called from the save-formation response to send the battle request; if unset, saving does
    /// not start a battle.
    /// </summary>
    public OnSendBattleRequest sendBattleRequestHandle;

    public delegate void NoParamVoider();

    public NoParamVoider onRefreshPlayer;

    public NoParamVoider escEvent;
    /// <summary>
    /// Set once the battle request has gone out, and blocks StartDungeonBattle from sending again;
    /// OnCreate resets it.
    /// </summary>
    public bool isGotoBattleing = false;

    /// <summary>
    /// Ten entries after OnCreate, with null for an empty slot; swaps keep the count at ten.
    /// </summary>
    private List<PDungeonCharacter> dungeonFormation = new List<PDungeonCharacter>();
    /// <summary>
    /// Index into dungeonFormation of the leader; stays 0 unless the saved leader id is found in
    /// slots 0 to 5.
    /// </summary>
    public int leaderIndex = 0;
    private int dungeonType = 0;
    private sbyte currentFormationType = (sbyte)FormationTypeDetail.TYPE_1;

    //========= 一些托管代码 ★-end-★ =========


    public LogicDungeonFormation(int type = 1)
    {
        // Type 1 uses TYPE_1 and type 2 uses TRAIN_1; any other type keeps TYPE_1. Where the code
        // branches on type 1, every other type reads the event dungeon data.
        dungeonType = type;
        if (dungeonType == 1)
        {
            currentFormationType = (sbyte)FormationTypeDetail.TYPE_1;
        }
        else if (dungeonType == 2)
        {
            currentFormationType = (sbyte)FormationTypeDetail.TRAIN_1;
        }
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        BattleOriginalInfo.GetInstance().SixManIndex = -1;
        BattleOriginalInfo.GetInstance().SixManCharacter = null;
        isGotoBattleing = false;
        // Ten empty slots are created first so the loaders below can assign by index.
        for(int i = 0; i < 10; ++i)
        {
            dungeonFormation.Add(null);
        }
        SetPrefab("UI/Dungeon/UIDungeonFormationPrepare", string.Empty);
        NetworkManager.GetHandler().RegisterResponseReceiver((int)opcodekey.BATTLEFORMATION_SAVE, OnMsg_SaveFormation);

        UIScript.onBattleBtn = StartDungeonBattle;
        UIScript.onEscBtn = OnEscBtn;
        UIScript.setLeader = (i) => { 
            leaderIndex = i;
        };
        UIScript.onExchangeChar = OnExchangeChar;
        UIScript.isGridIsNull = IsGridIsNull;
        UIScript.escFunc = Finish;

        GetSelfFormationData();
        UIScript.ShowEnemyFormation();//刷新敌方阵容
        UIScript.showLeaderSelectTips = ShowLeaderSelectTips;
        UIScript.StartOpenAnimation();
    }

    protected override void OnDestroy() 
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver((int)opcodekey.BATTLEFORMATION_SAVE, OnMsg_SaveFormation);
    }

    private void GetSelfFormationData()
    {
        PBattleFormation battleFormation = new PBattleFormation();
        // The first saved formation whose type matches is used; with none, the freshly created
        // formation is kept.
        for (int i = 0; i < GameData.GetInstance().Player.playerFight.battleFormation.Count; i++)
        {
            if (GameData.GetInstance().Player.playerFight.battleFormation[i].ftype == currentFormationType)
            {
                battleFormation = GameData.GetInstance().Player.playerFight.battleFormation[i];
                break;
            }
        }
        
        // A member id of 0 leaves the slot empty, and so does an id that is not found among the
        // dungeon characters.
        if (battleFormation.member0 != 0)
        {
            this.dungeonFormation[0] = SearchDungeonCharById(battleFormation.member0);
        }
        if (battleFormation.member1 != 0)
        {
            this.dungeonFormation[1] = SearchDungeonCharById(battleFormation.member1);
        }
        if (battleFormation.member2 != 0)
        {
            this.dungeonFormation[2] = SearchDungeonCharById(battleFormation.member2);
        }
        if (battleFormation.member3 != 0)
        {
            this.dungeonFormation[3] = SearchDungeonCharById(battleFormation.member3);
        }
        if (battleFormation.member4 != 0)
        {
            this.dungeonFormation[4] = SearchDungeonCharById(battleFormation.member4);
        }
        if (battleFormation.member5 != 0)
        {
            this.dungeonFormation[5] = SearchDungeonCharById(battleFormation.member5);
        }
        // The leader index moves to the battle slot holding the saved leader id; with no match it
        // keeps its value.
        for(int i = 0; i < 6; ++i)
        {
            if (this.dungeonFormation[i] == null) continue;
            if (this.dungeonFormation[i].id == battleFormation.leader)
            {
                leaderIndex = i;
            }
        }
        // Bench slots start at 6. Dungeon characters not already placed fill them in list order
        // until all ten slots are used, e.g. with 3 placed and 8 in the dungeon list, the first
        // four unplaced take slots 6 to 9 and the fifth is left out.
        int index = 6;
        List<PCharacter> inDungeonList = BattleOriginalInfo.GetInstance().DungeonCharacterList;
        for(int i = 0; i < inDungeonList.Count; ++i)
        {
            if (index == this.dungeonFormation.Count)
                break;
            bool isExisit = false;
            for(int j = 0; j < this.dungeonFormation.Count; j++)
            {
                if (this.dungeonFormation[j] == null) continue;
                if (this.dungeonFormation[j].id == inDungeonList[i].id)
                {
                    isExisit = true;
                }
            }
            if(!isExisit)
            {
                this.dungeonFormation[index] = SearchDungeonCharById(inDungeonList[i].id);
                index++;
            }
        }
        for(int i = 0; i < this.dungeonFormation.Count; ++i)
        {
            if (this.dungeonFormation[i] != null)
            {
                Debug.Log(this.dungeonFormation[i].id + " " + this.dungeonFormation[i].hpPct);
            }
            else
            {
                Debug.Log("dungeonFormation " + i + " is null");
            }
        }
        UIScript.RefreshDungeonFormation(this.dungeonFormation,leaderIndex);
    }

    //#### 显示更改队长提示 ####
    private void ShowLeaderSelectTips()
    {
        UIScript.SetLeaderSelectTipsActive(this.dungeonFormation);
    }

    /// <summary>
    /// Runs three checks in order, each stopping with its own feedback, then saves; the battle
    /// itself starts from the save response.
    /// </summary>
    private void StartDungeonBattle()
    {
        if (isGotoBattleing) return;
        //== 第一步：检查队伍人数 ==
        bool isNoCharacter = this.CheckIsNoCharacter() <= 0;
        if (isNoCharacter)
        {
            LegendRoot.GetInstance().PopQueryDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_2}"), (alertDialog, whichBtn, dialogID) =>
            {
                alertDialog.Cancel();
            }, -1, String.Empty, String.Empty);
            return;
        }


        //== 第二步： 检查是否存在全灭队伍 ==
        bool isAllDead = this.IsAllFormationCharacterDead();
        if (isAllDead)
        {
            LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_26}"), null, -1, String.Empty);
            return;
        }

        //== 第三步： 检查格子是否足够 ==
        bool isEnough = GridChecker.CheckGridNum();
        // When the grid check fails, only an error is logged and the player sees nothing.
        if (isEnough == false)
        {
            UnityEngine.Debug.LogError("格子不够！");
            return;
        }
         

        //== 第四步： 一切正常，开始发送战斗请求(后续第5步item由服务器发送time_request) ==
        SaveToBattleOriginalInfo();
    }

    /// <summary>
    /// True when no occupied battle slot holds a character with nonzero hpPct in the dungeon
    /// character set of the current type. A placed character missing from that set counts as dead,
    /// and with no occupied slot the result is true.
    /// </summary>
    bool IsAllFormationCharacterDead()
    {
        bool isAllDead = true;
        for(int i = 0; i < 6; ++i)
        {
            if (this.dungeonFormation[i] == null) continue;

            g.utils.HashSet<PDungeonCharacter> sets = new g.utils.HashSet<PDungeonCharacter>();
            // Type 1 reads the regular dungeon's characters; every other type reads the event
            // dungeon's.
            if (dungeonType == 1)
            {
                sets = GameData.GetInstance().Player.playerFight.dungeon.dungeonCharacterList;
            }
            else
            {
                sets = GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonCharacterList;
            }
            foreach (PDungeonCharacter dun in sets.Values())
            {
                if (this.dungeonFormation[i].id == dun.id)
                {
                    if (dun.hpPct != 0)
                    {
                        isAllDead = false;
                        // The break leaves only the search over the set; later slots are still
                        // scanned, but the result cannot turn back to true.
                        break;
                    }
                    else
                    {
                        UnityEngine.Debug.LogError(dun.id + " " + dun.hpPct);
                    }
                }
            }
        }
        return isAllDead;
    }

    /// <summary>
    /// Builds a fresh attacker formation from slots 0 to 5, writing 0 for empty slots, and sends it
    /// to be saved.
    /// </summary>
    void SaveToBattleOriginalInfo()
    {
        BattleOriginalInfo.GetInstance().AttackerFormationList = new PBattleFormation();
        BattleOriginalInfo.GetInstance().AttackerFormationList.member0 = 0;
        BattleOriginalInfo.GetInstance().AttackerFormationList.member1 = 0;
        BattleOriginalInfo.GetInstance().AttackerFormationList.member2 = 0;
        BattleOriginalInfo.GetInstance().AttackerFormationList.member3 = 0;
        BattleOriginalInfo.GetInstance().AttackerFormationList.member4 = 0;
        BattleOriginalInfo.GetInstance().AttackerFormationList.member5 = 0;

        if(this.dungeonFormation[0] != null)
        {
            BattleOriginalInfo.GetInstance().AttackerFormationList.member0 = this.dungeonFormation[0].id;
        }
        if(this.dungeonFormation[1] != null)
        {
            BattleOriginalInfo.GetInstance().AttackerFormationList.member1 = this.dungeonFormation[1].id;
        }
        if(this.dungeonFormation[2] != null)
        {
            BattleOriginalInfo.GetInstance().AttackerFormationList.member2 = this.dungeonFormation[2].id;
        }
        if(this.dungeonFormation[3] != null)
        {
            BattleOriginalInfo.GetInstance().AttackerFormationList.member3 = this.dungeonFormation[3].id;
        }
        if(this.dungeonFormation[4] != null)
        {
            BattleOriginalInfo.GetInstance().AttackerFormationList.member4 = this.dungeonFormation[4].id;
        }
        if(this.dungeonFormation[5] != null)
        {
            BattleOriginalInfo.GetInstance().AttackerFormationList.member5 = this.dungeonFormation[5].id;
        }

        BattleOriginalInfo.GetInstance().AttackerFormationList.leader=0;
        // If the leader slot is empty, the first occupied battle slot becomes leader and
        // leaderIndex follows it; with every battle slot empty the leader stays 0.
        if (this.dungeonFormation[this.leaderIndex] != null)
        {
            BattleOriginalInfo.GetInstance().AttackerFormationList.leader = this.dungeonFormation[this.leaderIndex].id;
        }
        else
        {
            for(int i = 0; i < 6; ++i)
            {
                if (this.dungeonFormation[i] != null)
                {
                    BattleOriginalInfo.GetInstance().AttackerFormationList.leader = this.dungeonFormation[i].id;
                    this.leaderIndex = i;
                    break;
                }
            }
        }

        // The id is copied from the player's saved formation of this type, so the response's
        // formation can be matched by id in OnMsg_SaveFormation; without one the id keeps its
        // default.
        for(int i = 0; i < GameData.GetInstance().Player.playerFight.battleFormation.Count; ++i)
        {
            if(GameData.GetInstance().Player.playerFight.battleFormation[i].ftype == currentFormationType)
            {
                BattleOriginalInfo.GetInstance().AttackerFormationList.id=GameData.GetInstance().Player.playerFight.battleFormation[i].id;
                break;
            }
        }

        BattleOriginalInfo.GetInstance().AttackerFormationList.ftype= currentFormationType;
        NetworkManager.GetHandler().SendRequest(new SaveFormationRequest(BattleOriginalInfo.GetInstance().AttackerFormationList));
    }

    private void SetLeader(int index)
    {
        leaderIndex = index;
    }

    private void OnEscBtn()
    {
        UIScript.StartCloseAnimation();
    }
    // 查找该id的地下城ＰＣ
    private PDungeonCharacter SearchDungeonCharById(int id)
    {
        PDungeonCharacter dungeonCharacter = null;
        foreach (PDungeonCharacter dun in BattleOriginalInfo.GetInstance().DungeonCharacters.Values())
        {
            if (dun.id == id)
            {
                dungeonCharacter = dun;
                break;
            }
        }
        return dungeonCharacter;
    }

    /// <summary>
    /// Swaps slots i and j and keeps the leader on the moved character. If the leader moves into a
    /// battle slot (index at most 5), the index follows it. If it moves to an empty bench slot,
    /// another battle slot must supply a leader, or the swap is cancelled. If it moves to an
    /// occupied bench slot, the index is left unchanged.
    /// </summary>
    private void OnExchangeChar(int i, int j)
    {
        // newI is the larger index and newJ the smaller.
        int newI = i <= j ? j : i;
        int newJ = i >= j ? j : i;
        if (leaderIndex == i)//移动的是领袖    
        {
            if (j <= 5)
            {
                leaderIndex = j;
            }
            else if (this.dungeonFormation[j] == null)//不在上整阵
            {
                UnityEngine.Debug.Log(j + " is null!");
                bool isTrue = TrySetDefaultLeaderExcept(i);
                if (isTrue == false) return;
            }
        }
        else if (leaderIndex == j)//移动的是领袖
        {
            if (i <= 5)
            {
                leaderIndex = i;
            }
            else if (this.dungeonFormation[i] == null)//不在上整阵
            {
                UnityEngine.Debug.Log(i + " is null!");
                bool isTrue = TrySetDefaultLeaderExcept(j);
                if (isTrue == false) return;
            }
        }

        PDungeonCharacter ci = this.dungeonFormation[newI];
        PDungeonCharacter cj = this.dungeonFormation[newJ];
        // The remove and insert steps swap the two entries without changing the count: with
        // [A,B,C,D], i=1 and j=3 the steps give [A,B,C], [A,D,B,C], [A,D,C] and [A,D,C,B].
        if (newI != newJ)
        {
            this.dungeonFormation.RemoveAt(newI);
            this.dungeonFormation.Insert(newJ, ci);
            this.dungeonFormation.RemoveAt(newJ + 1);
            this.dungeonFormation.Insert(newI, cj);
        }

        UIScript.RefreshDungeonFormation(this.dungeonFormation,leaderIndex);
    }


    private int CheckIsNoCharacter()
    {
        int count = 0;
        for (int i = 0; i < 6; i++)
        {
            if (this.dungeonFormation[i] != null)
                count++;
        }
        return count;
    }

    private bool IsGridIsNull(int i)
    {
        if(this.dungeonFormation[i] == null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Player data is replaced and the temp formation characters are set before the matching stored
    /// formation is overwritten with the response's, and only then is the battle requested.
    /// </summary>
    private void OnMsg_SaveFormation(LResponse response)
    {
        SaveFormationResponse res = response as SaveFormationResponse;
        GameData.GetInstance().PlayerReplace2(res.player);
        GameData.GetInstance().SetDataToTempInFormationChars();

        // Matched by formation id; with no match the stored list stays as PlayerReplace2 left it.
        for (int i = 0; i < GameData.GetInstance().Player.playerFight.battleFormation.Count; i++)
        {
            if (GameData.GetInstance().Player.playerFight.battleFormation[i].id==res.BattleFormation.id)
            {
                GameData.GetInstance().Player.playerFight.battleFormation[i] = res.BattleFormation;
                break;
            }
        }
        if (sendBattleRequestHandle != null)
        {
            isGotoBattleing = true;
            sendBattleRequestHandle();
        }
        UnityEngine.Debug.Log("battle!");
    }
    //当前的领袖不能上阵
    bool TrySetDefaultLeaderExcept(int exceptIndex)
    {
        bool isAllNull = true;
        for (int i = 0; i < 6; ++i)
        {
            if (exceptIndex == i) continue;
            if (this.dungeonFormation[i] != null)
            {
                isAllNull = false;
                BattleOriginalInfo.GetInstance().AttackerFormationList.leader = this.dungeonFormation[i].id;
                leaderIndex = i;
                break;
            }
            else
            {
                UnityEngine.Debug.Log(i + " is null");
            }
        }
        if (isAllNull)
        {
            LegendRoot.GetInstance().PopQueryDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_2}"), (alertDialog, whichBtn, dialogID) =>
            {
                alertDialog.Cancel();
            }, -1, String.Empty, String.Empty);
            return false;
        }
        return true;
    }
}
