/*
 * Holds one action round. GetNextOrder hands out orders in list order through the currentAction
 * cursor, and AddOrderAtFront inserts at that cursor, so the inserted order is the next one
 * returned. Results and buff changes are kept in separate lists, with resultList gaining one entry
 * per AddActionResult call. Adding action results, or start and end buff results, also appends
 * readable text to the battle manager's battleLog, so SetBattleManager must be called before those
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Security.AccessControl;
using UnityEngine;
namespace legend.battle.logic
{
    /**
     * 一个行动回合。
     * */
    public class Turn
    {
        public int turnID;

        public List<Order> orderList = new List<Order>();
        public List<ActionResult> resultList =new List<ActionResult>();//与order list 相对应
        public List<BuffChangeAfterAction> buffChangeList = new List<BuffChangeAfterAction>();//回合数变更
        public List< DoBuffResult> buffResultListAtStart = new List<DoBuffResult>();//回合开始的时候，buff改变情况
        public List<DoBuffResult> buffResultListAtEnd =new List<DoBuffResult>();//回合结束的时候，buff改变情况
        public List<DoBuffResult> passiveBuffShowList = new List<DoBuffResult>();//被动技能触发，因为被动技能，所以被动技能点不计算在回合行动里面
         
        public List<BuffChangeAfterAction> buffRemoveListWhenBattleEnds = new List<BuffChangeAfterAction>();

        /// <summary>
        /// Index of the next order GetNextOrder will return. It only moves forward, so every order
        /// before it has already been handed out.
        /// </summary>
        protected int currentAction;

        protected BattleManager battleManager;

        /// <summary>
        /// The order most recently returned by GetNextOrder, or null until the first call.
        /// </summary>
        protected Order currentOrder;

        public Order GetCurrentOrder()
        {
            return currentOrder;
        }

        public void SetBattleManager(BattleManager bm)
        {
            battleManager = bm;
        }

        public BattleManager GetBattleManager()
        {
            return battleManager;
        }


        public void AddOrder(Order order)
        {
            orderList.Add(order);
        }


        /// <summary>
        /// Inserting at the cursor puts the order ahead of every order not yet taken. Example: with
        /// A, B, C and A already taken, inserting X gives A, X, B, C, and X comes next.
        /// </summary>
        public void AddOrderAtFront(Order order)
        {
            orderList.Insert(currentAction, order);
        }

        /// <summary>
        /// Scans the whole list, including orders already taken. It therefore reports characters
        /// that have already acted this round as well as those still waiting.
        /// </summary>
        public bool ContainsCharacterOrder(int charID)
        {
            for (int i = 0; i < orderList.Count; i++)
            {
                if (orderList[i].characterID == charID)
                {
                    return true;
                }
            }

            return false;
        }

       
        /// <summary>
        /// Logs the receiver's position, its localized name and the buff's two localized tip
        /// strings, so the buff and its receiver must both be set.
        /// </summary>
        public void AddBuffResultAtStart(DoBuffResult buffResult)
        {
            buffResultListAtStart.Add(buffResult);
            battleManager.battleLog += "回合开始,位于" + buffResult.buff.buffReceiver.PosID + "的" +
                                       LocalizationManager.GetInstance().GetString(buffResult.buff.buffReceiver.Name) +
                                       "触发" + LocalizationManager.GetInstance().GetString(buffResult.buff.buffTip) +
                                       " " + LocalizationManager.GetInstance().GetString(buffResult.buff.buffTipApp) +
                                       Environment.NewLine;
        }

        /// <summary>
        /// Uses the same log format as AddBuffResultAtStart, under the end-of-round heading.
        /// </summary>
        public void AddBuffResultAtEnd(DoBuffResult buffResult)
        {
            buffResultListAtEnd.Add(buffResult);
            battleManager.battleLog += "回合结束,位于" + buffResult.buff.buffReceiver.PosID + "的" +
                                       LocalizationManager.GetInstance().GetString(buffResult.buff.buffReceiver.Name) +
                                       "触发" + LocalizationManager.GetInstance().GetString(buffResult.buff.buffTip) +
                                       " " + LocalizationManager.GetInstance().GetString(buffResult.buff.buffTipApp) +
                                       Environment.NewLine;
        }

        /// <summary>
        /// Results are stored in the order they are reported, and the log entry is written right
        /// after.
        /// </summary>
        public void AddActionResult(ActionResult ar)
        {
            resultList.Add(ar);
            ActionLog(ar);
        }

        /// <summary>
        /// Writes one block per action: an actor header, buff changes and triggers before the
        /// action, passive buffs, then the skill's hits or the blocking buff, and finally buffs
        /// triggered and changed after the action. Sections with empty lists are left out.
        /// </summary>
        void ActionLog(ActionResult ar)
        {
            battleManager.battleLog += Environment.NewLine+ "位于"+ar.characterID+"的"+LocalizationManager.GetInstance().GetString(CharacterReader.GetInstance().GetTable((int)ar.cType).name) + Environment.NewLine;
            
            if (ar.buffChangeListBeforeAction.Count != 0)
            {
                battleManager.battleLog += "行动前buff变动:";
                battleManager.battleLog += Environment.NewLine;
                foreach (var c in ar.buffChangeListBeforeAction)
                {
                    battleManager.battleLog += "\tbuffid:" + c.buff.buffID + " " + LocalizationManager.GetInstance().GetString(c.buff.buffTip) + " " +
                                               c.changeType + ", buffReceiver:" + c.buff.buffReceiver.PosID+" "+LocalizationManager.GetInstance().GetString(c.buff.buffReceiver.Name)+
                                               Environment.NewLine; 
                }
            }

            if (ar.buffResultListBeforeAction.Count != 0)
            {
                battleManager.battleLog += "行动前buff触发:";
                battleManager.battleLog += Environment.NewLine;
                foreach (var c in ar.buffResultListBeforeAction)
                {
                    battleManager.battleLog += "\tbuffid:" + c.buff.buffID + " " + LocalizationManager.GetInstance().GetString(c.buff.buffTip) + " " + LocalizationManager.GetInstance().GetString(c.buff.buffTipApp)+
                                               ", buffReceiver:" + c.buff.buffReceiver.PosID + " " + LocalizationManager.GetInstance().GetString(c.buff.buffReceiver.Name)+
                                               Environment.NewLine; 
                }
            }
            
            if (ar.passiveBuffShowList.Count != 0)
            {
                battleManager.battleLog += "被动buff:";
                battleManager.battleLog += Environment.NewLine;
                foreach (var c in ar.passiveBuffShowList)
                {
                    battleManager.battleLog += "\tbuffid:" + c.buff.buffID + " " + LocalizationManager.GetInstance().GetString(c.buff.buffTip) + " " + LocalizationManager.GetInstance().GetString(c.buff.buffTipApp) +
                                               ", buffReceiver:" + c.buff.buffReceiver.PosID + " " + LocalizationManager.GetInstance().GetString(c.buff.buffReceiver.Name) +
                                               Environment.NewLine;
                }
            }

            if (ar.noActionBuff == BuffType.None)
            {

                // The skill's display name is read from the skill table using the skill's sID.
                g.txt.TXTFactory.TXTskill skill = SkillReader.GetInstance().GetTable((int)ar.skill.sID, 1);
                battleManager.battleLog += "没有限制行动buff，正常施放技能:" + ar.skill.slotID + " " +
                                           LocalizationManager.GetInstance().GetString(skill.name) + "(" + ar.skill.sID+ ")" +  Environment.NewLine;
                foreach (var otrs in ar.oneTimeResultList)
                {
                    // Each OneTimeResult gets a line with its receiver count. This is followed by
                    // each receiver's damage, death, miss and critical flags, and remaining HP and
                    // MP.
                    battleManager.battleLog += "连击次数：" + otrs.chResultList.Count  + Environment.NewLine;
                    foreach (var cr in otrs.chResultList)
                    {
                        battleManager.battleLog += "\t被攻击者位置：" + cr.receiverID + ",造成伤害：" +
                                                   cr.damage + "，是否死亡：" + cr.isDead+"，是否miss:"+cr.miss+",是否暴击："+cr.isCriticalHit+
                                                   Environment.NewLine+"被攻击者剩余hp：" + cr.hp+"，mp："+cr.mp+Environment.NewLine;
                    }
                }
            }
            else
            {
                // When an action-blocking buff is present, only its type is logged and no hits are
                // listed.
                battleManager.battleLog += "存在限制行动buff:"+ar.noActionBuff+"\n";
            }

            if (ar.buffResultAfterHitList.Count != 0)
            {
                battleManager.battleLog += "行动后buff触发:";
                battleManager.battleLog += Environment.NewLine;
                foreach (var c in ar.buffResultAfterHitList)
                {
                    battleManager.battleLog += "\tbuffid:" + c.buff.buffID + " " + LocalizationManager.GetInstance().GetString(c.buff.buffTip) + " " + LocalizationManager.GetInstance().GetString(c.buff.buffTipApp) +
                                               ", buffReceiver:" + c.buff.buffReceiver.PosID + " " + LocalizationManager.GetInstance().GetString(c.buff.buffReceiver.Name) +
                                               Environment.NewLine;
                }
            }

            if (ar.buffChangeList.Count != 0)
            {
                battleManager.battleLog += "行动后buff变动:";
                battleManager.battleLog += Environment.NewLine;
                foreach (var c in ar.buffChangeList)
                {
                    battleManager.battleLog += "\tbuffid:" + c.buff.buffID + " " + LocalizationManager.GetInstance().GetString(c.buff.buffTip) + " " +
                                               c.changeType + ", buffReceiver:" + c.buff.buffReceiver.PosID + " "+ LocalizationManager.GetInstance().GetString(c.buff.buffReceiver.Name) +
                                               Environment.NewLine;
                }
            }
            battleManager.battleLog += Environment.NewLine;
        }

        /// <summary>
        /// Returns null once the cursor is past the end. Otherwise it returns the order at the
        /// cursor, advances the cursor and records that order as the current one.
        /// </summary>
        public Order GetNextOrder()
        {
            if (currentAction >= orderList.Count)
            {

                return null;
            }

            Order currOrder = orderList[currentAction];
            currentAction++;

            currentOrder = currOrder;
            return currOrder;
        }
    }
}
