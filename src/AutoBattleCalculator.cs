/*
 * Runs a battle simulation with no player input from start to finish and writes a text log of it.
 * BattleManagerInit builds a fresh BattleManager from the shared BattleOriginalInfo data. AutoRun
 * is then started as a coroutine and, wave by wave, starts CalculateToWaveOver, which calls
 * ExecteOneTurn once per frame until the battle player reports the end. The flags isOneWaveOver
 * and waveResult carry each wave's outcome back to AutoRun, which stops on a loss or a final win
 * and writes the summary. isOver turns true only after that summary is written, and GetIsVictor is
 * meaningful only from then on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using legend.battle.logic;
using UnityEngine.Assertions;
using static g.txt.TXTFactory;
using com.battle.check;

public class AutoBattleCalculator : MonoBehaviour
{
    /// <summary>
    /// Holds the last turn ID seen in each wave, indexed by Section - 1, and is sized in AutoRun
    /// from TotalSection.
    /// </summary>
    private int[] turnNums;
    private bool isVictory;//战斗是否胜利
    public bool isOver;
    public BattleManager battleManager = new BattleManager();
    /// <summary>
    /// Holds the text of the exception that aborted a wave, if any, and is written into the
    /// end-of-battle summary.
    /// </summary>
    private string errorString = string.Empty;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Must run before AutoRun, which reads TotalSection from the manager built here. It resets
    /// isOver, replaces the manager, and sets up the battle and then the allied side; enemies are
    /// spawned later by AutoRun and StartOneWave. The random seed is written to the log at error
    /// level.
    /// </summary>
    public void BattleManagerInit()
    {
        isOver = false;
        battleManager = new BattleManager();
        battleManager.battleManagerData = BattleOriginalInfo.GetInstance().battleManagerData;//从battleOriginalInfo获取battlemanager数据
        battleManager.Init();
        battleManager.InitAlliance();
        Debug.LogError(battleManager.randomSeed);
    }

    public IEnumerator AutoRun()
    {
        // Example: with TotalSection 3 the loop allows up to three waves. A waveResult of 0 (the
        // next wave was started) lets it continue, while -1 or 1 ends it early and writes the
        // summary.
        turnNums = new int[battleManager.TotalSection];
        for (int i = 0; i < battleManager.TotalSection; i++)
        {
            if (i == 0)
            {
                // Only the first wave's enemies are spawned here; later waves are spawned by
                // StartOneWave inside CalculateToWaveOver once NextSection succeeds.
                battleManager.InitEnemy();//生成怪物
            }
            // StartCoroutine runs the coroutine up to its first yield at once, so isOneWaveOver is
            // already reset to false before the wait loop below checks it.
            this.StartCoroutine(CalculateToWaveOver());//一波结束了会返回waveResult
            while (!isOneWaveOver)
            {
                yield return 0;
            }
            if (waveResult == -1)//失败
            {
                SetDefeatFlag();
                break;
            }
            else if (waveResult == 1) //胜利
            {
                SetWinFlag();
                break;
            }
        }
    }

    private void SetDefeatFlag()
    {
        isVictory = false;
        OverInfoPersistent();
    }

    private void SetWinFlag()
    {
        isVictory = true;
        OverInfoPersistent();
    }

    /// <summary>
    /// Builds a summary with the outcome and each character's position, localized name and death
    /// state. It adds remaining HP and MP when attributes exist, plus any caught error text. The
    /// summary is saved to a file named by the current date under the persistent data path. isOver
    /// is set last, so anyone polling it sees the save call already made.
    /// </summary>
    private void OverInfoPersistent()
    {
        List<Character> characterList = battleManager.GetCharacterList();
        string overInfoStr = "是否胜利：" + isVictory + "*******************************\n";
        for (int i = 0; i < characterList.Count;i++ )
        {
            overInfoStr += "位置：" + characterList[i].PosID;
            overInfoStr += " " + LocalizationManager.GetInstance().GetString(characterList[i].Name);
            overInfoStr += " 是否死亡：" + characterList[i].IsDead;
            if(characterList[i].cAttribute!=null)
            {
                overInfoStr += "\n剩余hp:" + characterList[i].cAttribute.HP + " 剩余mp:" + characterList[i].cAttribute.MP + "\n\n";
            }
        }
        overInfoStr += "\n";
        overInfoStr += "error info:" + errorString + "\n";
        BattleAutoTestUI.SaveToLocalTxt(Application.persistentDataPath + "/autoBattle/", "BattleInfo" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt", overInfoStr);
        isOver = true;
    }

    /// <summary>
    /// Set when a turn throws; the wave then ends as a loss with waveResult -1.
    /// </summary>
    public bool isError;
    private bool isOneWaveOver =false;
    /// <summary>
    /// Outcome of the last wave: -1 for a loss or error, 0 when the wave was cleared and the next
    /// one spawned, 1 when the last wave was cleared.
    /// </summary>
    private int waveResult;
    /// <summary>
    /// Runs one ExecteOneTurn per frame with an empty order list, so every action is chosen
    /// automatically. An exception stops the wave at once and records it as a loss. When the battle
    /// player ends, winTeam 0 counts as clearing the wave: NextSection decides whether another wave
    /// is spawned (result 0) or the battle is won (result 1). Any other winTeam is a loss.
    /// isOneWaveOver is raised last in every path so AutoRun can resume.
    /// </summary>
    public IEnumerator CalculateToWaveOver()
    {
        isOneWaveOver = false;
        while (!battleManager.GPlayer.isEnd)
        {
            try
            {
                ExecteOneTurn( new POrdersList());
            }
            catch(Exception ex)
            {
                errorString = ex.ToString();
                isOneWaveOver = true;
                isError = true;
                waveResult = -1;
                yield break;
            }
            yield return 0;
        }
        if (battleManager.GPlayer.winTeam == 0)
        {
            bool canGoNext = battleManager.NextSection();
            if(canGoNext)
            {
                StartOneWave();
                waveResult = 0;
            }
            else
            {
                waveResult = 1;
            }
        }
        else
        {
            waveResult = -1;
        }
        isOneWaveOver = true;
    }

    private void StartOneWave()
    {
        battleManager.InitEnemy();
    }

    /// <summary>
    /// Plays one full turn and records it. Battle end is checked before a new turn is created, so
    /// no empty turn is added once the fight is over. Characters act in the order GetNextMove
    /// yields them. A character with an entry in orderList gets a manual order aimed through
    /// GetTargetsByClickedChar, any other character gets an automatic order, and a null order just
    /// marks it moved. The end check after each character stops the turn early once a side has won.
    /// </summary>
    public void ExecteOneTurn(POrdersList orderList)
    {
        if (!battleManager.GPlayer.isEnd)
        {
            BattleTurnRecord oneTimeResult = new BattleTurnRecord();//实例化结果
            battleManager.GPlayer.CheckBattleEnds();
            if (battleManager.GPlayer.isEnd)
            {
                return;
            }
            battleManager.GPlayer.CreateNewEmptyTurn();//新建空回合

            //计算死亡角色
            int deathExceptPlayer1 = 0;
            int k;
            // Counts dead characters in positions 6 to 11 before the turn, so the number of deaths
            // during the turn can be found afterwards.
            for (k = 6; k < 12; k++)
            {
                if (battleManager.GetCharacter(k).IsDead)
                {
                    deathExceptPlayer1++;
                }
            }

            //turn开始时调用
            battleManager.GPlayer.CalculateBuffWhenTurnStart();
            oneTimeResult.turnNum = battleManager.GPlayer.GetCurrentTurn().turnID;//记录当前回合数，
            // Section - 1 is used as an index, so Section is expected to run from 1 to
            // TotalSection.
            turnNums[battleManager.Section-1] = battleManager.GPlayer.GetCurrentTurn().turnID;//设置当前回合数
            battleManager.turnsNum[battleManager.Section - 1] = battleManager.GPlayer.GetCurrentTurn().turnID;
            int currentTurnTmp = oneTimeResult.turnNum;

            //计算行动角色
            int characterID = 0;
            Character character = battleManager.GetNextMove();
            while (character != null)
            {
                Order order = null;
                characterID = character.PosID;
                ActionResult actionResult = new ActionResult();
                battleManager.GPlayer.CalculateBuffBeforeMakeOrder(character, actionResult);//计算角色做出行为之前增减的buff

                bool isNotControlled = false;
                if (orderList.orders != null)//存不存在手动选择指令
                {
                    foreach (var action in orderList.orders)
                    {
                        if (action.charID == characterID)//根据orderList为不同角色发号施令.
                        {
                            var targets = GetTargetsByClickedChar(characterID,
                                action.skillID, action.ClickedCharID);
                            isNotControlled = true; 
                            order = battleManager.GPlayer.CreateCharacterOrder(characterID, action.skillID, targets);
                            break;
                        }
                    }
                }

                if (!isNotControlled)
                {
                    order = battleManager.GPlayer.CreateAutoCharacterOrder(characterID);
                }

                if (order == null)
                {
                    character.movedThisTurn = true;
                    character = battleManager.GetNextMove();
                    continue;
                }

                //input 和系统自动行动后如何执行
                order = battleManager.GPlayer.GetCurrentTurn().GetNextOrder();//用本回合订单
                while (order != null)//行动呈现
                {
                    ActionResult actionResultCal = battleManager.GPlayer.CalculateOrderLogic(order);
                    if (actionResultCal == null)
                    {
                        order = battleManager.GPlayer.GetCurrentTurn().GetNextOrder();
                        continue;
                    }

                    var animAction = AttackerAniType.None;
                    if(Buff.IsNoActionBuffButIsNotChaosNotTaunt(actionResultCal.noActionBuff))
                    {
                        order = battleManager.GPlayer.GetCurrentTurn().GetNextOrder();
                        continue;
                    }
                    else
                    {
                        animAction = actionResultCal.skill.GetAniType();
                    }
                    order = battleManager.GPlayer.GetCurrentTurn().GetNextOrder();
                }
                

                character = battleManager.GetNextMove();
                battleManager.GPlayer.CheckBattleEnds();
                if (battleManager.GPlayer.isEnd)
                {
                    break;
                }

            }
            //team行动呈现结束

            //turn结束时调用
            battleManager.ResetMove();
            // Turn-end buffs are calculated before the result list is taken, so their effects
            // appear in the logged record.
            battleManager.GPlayer.CalculateBuffWhenTurnEnds();
            List<ActionResult> alarList = battleManager.GPlayer.GetCurrentTurn().resultList;
            oneTimeResult.resultList = alarList;
            oneTimeResult.turnNum = currentTurnTmp;
            oneTimeResult.waveNum = battleManager.Section;
            OneTurnBattleInfoPersistent(oneTimeResult);
            //计算combo击杀
            for (int j = 6; j < 12; j++)
            {
                if (battleManager.GetCharacter(j).IsDead)
                {
                    deathExceptPlayer1--;
                }
            }
            // Before minus after gives the negated count of deaths in positions 6 to 11 during
            // this turn. Example: 1 dead before and 4 after gives 1 - 4 = -3, so 3 kills.
            deathExceptPlayer1 = Mathf.Abs(deathExceptPlayer1);
            // Entry j counts turns with at least j + 2 kills. For example, 3 kills increments
            // entries 0 and 1, and a single kill increments none.
            for (int j = 0; j < 5; j++)
            {
                if (deathExceptPlayer1 >= j + 2)
                {
                    battleManager.comboKillNums[j]++;
                }
            }
            return;
        }
    }

    /// <summary>
    /// Looks up the skill in the given slot, honouring the character's mirroring state, and lets
    /// the skill expand the clicked character into its target positions.
    /// </summary>
    private List<int> GetTargetsByClickedChar(int charID, int skillID, int clickedChar)
    {
        var target = new List<int>();
        var character = battleManager.GetCharacter(charID);
        Skill skill = character.GetSkillBySlot(skillID, character.isMirroring);
        target = skill.GetTargetsManually(clickedChar, charID);
        return target;
    }

    /// <summary>
    /// Writes one block per action result. Each block gives the actor's position and name, the buff
    /// changes and triggers before the action, and the passive buffs. It then gives either the
    /// skill cast, with each hit's receiver, damage, death, miss, critical flag and remaining
    /// HP/MP, or the no-action buff that prevented it. It ends with the buff triggers and changes
    /// after the hit. Empty lists are written as "无". The file name is the same dated name used by
    /// the final summary.
    /// </summary>
    private void OneTurnBattleInfoPersistent(BattleTurnRecord btr)
    {
        string btrStr = string.Empty;
        //每回合战斗
        btrStr += "Wave=" + btr.waveNum + ",Turn=" + btr.turnNum + "\n";
        for (int 角色位置 = 0; 角色位置 < btr.resultList.Count; 角色位置++)
        {
            // The loop variable indexes action results in order; each result's cType selects the
            // character table row that supplies the name.
            TXTcharacter tc = CharacterReader.GetInstance().GetTable((int)btr.resultList[角色位置].cType);

            //每次行动
            btrStr += "行动角色位置:" + btr.resultList[角色位置].characterID + ",角色名字:" + LocalizationManager.GetInstance().GetString(tc.name)+ "\n";
            btrStr += "行动前buff变动:";
            if (btr.resultList[角色位置].buffChangeListBeforeAction.Count == 0)
            {
                btrStr += "无";
            }
            btrStr += "\n";
            foreach (var buffChange in btr.resultList[角色位置].buffChangeListBeforeAction)
            {
                btrStr += "\tbuffid:" +
                    buffChange.buff.buffID + " " + LocalizationManager.GetInstance().GetString(buffChange.buff.buffTip) + " " + buffChange.changeType + ", buffReceiver:" + buffChange.buff.buffReceiver.PosID + "\n";
            }
            btrStr += "行动前buff触发:";
            if (btr.resultList[角色位置].buffResultListBeforeAction.Count == 0)
            {
                btrStr += "无";
            }
            btrStr += "\n";
            foreach (var buffRes in btr.resultList[角色位置].buffResultListBeforeAction)
            {
                btrStr += "\tbuffid:" +
                    buffRes.buff.buffID + " " + LocalizationManager.GetInstance().GetString(buffRes.buff.buffTip) + ", buffReceiver:" + buffRes.buff.buffReceiver.PosID + "\n";
            }
            btrStr += "被动buff:";
            if (btr.resultList[角色位置].passiveBuffShowList.Count == 0)
            {
                btrStr += "无";
            }
            btrStr += "\n";
            foreach (var buffRes in btr.resultList[角色位置].passiveBuffShowList)
            {
                btrStr += "\tbuffid:" +
                    buffRes.buff.buffID + " " + LocalizationManager.GetInstance().GetString(buffRes.buff.buffTip) + ", buffReceiver:" + buffRes.buff.buffReceiver.PosID + "\n";
            }
            if (btr.resultList[角色位置].noActionBuff == BuffType.None)
            {

                TXTskill ts = SkillReader.GetInstance().GetTable((int)btr.resultList[角色位置].skill.sID, 1);
                btrStr += "没有限制行动buff，正常施放技能:" + btr.resultList[角色位置].skill.sID+ " " + LocalizationManager.GetInstance().GetString(ts.name) + "\n";
                foreach (var otr in btr.resultList[角色位置].oneTimeResultList)
                {
                    // The count of chResultList, one entry per hit in this attack pass, is logged
                    // as the combo count.
                    btrStr += "连击次数：" + otr.chResultList.Count + "\n";
                    //以下每次造成伤害
                    foreach (var roundRes in otr.chResultList)
                    {
                        btrStr += "被攻击者位置：" + roundRes.receiverID + ",造成伤害：" + roundRes.damage + "，是否死亡：" + roundRes.isDead +"，是否miss:"+ roundRes.miss + ",是否暴击：" + roundRes.isCriticalHit + "，\n被攻击者剩余hp：" + roundRes.hp + "，mp：" +roundRes.mp +"\n";
                    }
                }
            }
            else
            {
                btrStr += "存在限制行动buff:" + btr.resultList[角色位置].noActionBuff + "\n";
            }
            btrStr += "行动后buff触发:";
            if (btr.resultList[角色位置].buffResultAfterHitList.Count == 0)
            {
                btrStr += "无";
            }
            btrStr += "\n";
            foreach (var buffRes in btr.resultList[角色位置].buffResultAfterHitList)
            {
                btrStr += "\tbuffid:" +
                    buffRes.buff.buffID + " " + LocalizationManager.GetInstance().GetString(buffRes.buff.buffTip) + ", buffReceiver:" + buffRes.buff.buffReceiver.PosID + "\n";
            }
            btrStr += "行动后buff变动:";
            if (btr.resultList[角色位置].buffChangeList.Count == 0)
            {
                btrStr += "无";
            }
            btrStr += "\n";
            foreach (var buffRes in btr.resultList[角色位置].buffChangeList)
            {
                btrStr += "\tbuffid:" +
                    buffRes.buff.buffID + " " + LocalizationManager.GetInstance().GetString(buffRes.buff.buffTip) + " " + buffRes.changeType + ", buffReceiver:" + buffRes.buff.buffReceiver.PosID + "\n";
            }

            btrStr += "\n\n";
        }

        BattleAutoTestUI.SaveToLocalTxt(Application.persistentDataPath + "/autoBattle/", "BattleInfo" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt", btrStr);
    }

    /// <summary>
    /// Meaningful only once isOver is true; before the first battle ends it returns false.
    /// </summary>
    public bool GetIsVictor()
    {
        return isVictory;
    }
}
