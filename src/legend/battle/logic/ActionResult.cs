/*
 * Records the outcome of one character's action in a battle turn: the acting team and character,
 * buff results before, during and after the action, per-hit results in oneTimeResultList, MP
 * figures, and an HP/MP snapshot per position. GetCRListByPos reads the per-hit results for one
 * receiving position. FillStatesResult fills the snapshot from the BattleManager's character list
 * once the action has been resolved.
 */
using System.Collections.Generic;
using UnityEngine;


namespace legend.battle.logic
{
    public class ActionResult
    {
        public int teamID;                                          //发动攻击的阵营
        public int characterID;                                     //发动攻击的角色
        public CharacterType cType;                                 // Add 2016.06.02

        public List<DoBuffResult> buffResultListBeforeAction = new List<DoBuffResult>();
        public List<DoBuffResult> buffResultAfterHitList = new List<DoBuffResult>();
        public List<DoBuffResult> buffResultAfterAction = new List<DoBuffResult>();
        public List<DoBuffResult> passiveBuffShowList = new List<DoBuffResult>();

        public List<OneTimeResult> oneTimeResultList; 

        public int mp;                                              //发动攻击时消耗mp
        public int costMP;                                          //发动攻击时损失mp
        public OrderType orderType;                                 //本次攻击类型
        public Order order;
        public int orderIndexThisTurn;                              //发动攻击时的orderIndex
        public int turnID;

        public DoBuffResult SecondAttack = new DoBuffResult();
        public List<BuffChangeAfterAction> buffChangeList;          //进行攻击结算后，Buff状态的变化，供客户端处理用
        public List<BuffChangeAfterAction> buffChangeListBeforeAction;

        public BuffType noActionBuff = BuffType.None;              //因BUFF不能攻击
        public Skill skill;

        /// <summary>
        /// Indexed by character PosID, so positions run 0 to 11; slots of positions not written by
        /// FillStatesResult stay null.
        /// </summary>
        public StatesAfterActionResult[] statesResults
            = new StatesAfterActionResult[12];     			//增加一回合时的hp，mp状态
        public bool[] recoveredMpThisAction
              = new bool[12];   	//难道要从AtkCharacter里面取？不好管理。

        public List<int> guardOrGuardedThisAction = new List<int>();				// 本次发生的所有代替门神伤害的门神和被门神保护的ID

       public ActionResult()
       {
           for (int i = 0; i < 12; i++)
           {
               recoveredMpThisAction[i] = false;
           }
       }
        /// <summary>
        /// 以10承10，由pos返回本回合内，第几回合到第几回合，每一回合的第一个结算结果列表
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="fromTimes"></param>
        /// <param name="toTimes"></param>
        /// <returns></returns>
        public List<CharacterResult> GetCRListByPos(int pos, int fromTimes, int toTimes)
        {
            List<CharacterResult> rtnList = new List<CharacterResult>();
            // oneTimeResultList is not created by the constructor, so it must be assigned before
            // this call, or the foreach throws a NullReferenceException.
            foreach (OneTimeResult cur in oneTimeResultList)
            {
                foreach (CharacterResult cr in cur.chResultList)
                {
                    // The range is inclusive: with fromTimes 1 and toTimes 3, results with
                    // whichTime 1, 2 or 3 are kept; any guardPos other than -1 marks a guard entry
                    // and is left out.
                    if (cr.receiverID == pos && (cr.guardPos == -1) && cr.whichTime >= fromTimes && cr.whichTime <= toTimes)            // Modify 2016.05.11 添加cr.guardPos == -1判断，不记录门神结果。这样，英雄/召唤兽的显示血量不受门神影响。
                    {
                        rtnList.Add(cr);
                    }
                }
            }
            return rtnList;
        }

        /// <summary>
        /// 在ActionResult结束时，记录所有角色的HP、MP状态，供播放表演时显示用
        /// </summary>
        public void FillStatesResult(BattleManager battleManager)
        {
            List<Character> chList = battleManager.GetCharacterList();
            foreach (Character ch in chList)
            {
                // Characters whose cType is None get no snapshot, so their slot keeps its earlier
                // value.
                if (ch.cType != CharacterType.None)
                {
                    // Each call writes a new object into the slot, replacing any earlier snapshot;
                    // a PosID above 11 throws IndexOutOfRangeException.
                    statesResults[ch.PosID] = new StatesAfterActionResult();
                    statesResults[ch.PosID].hp = ch.cAttribute.HP;
                    statesResults[ch.PosID].mp = ch.cAttribute.MP;
                }
            }
        }

    }
   
}
