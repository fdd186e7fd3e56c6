/*
 * Chooses skills in a fixed repeating order read from an AI table. Init must run first to fill the
 * sequence. Each CreateOrder call then takes the next entry and wraps back to the start after the
 * last one.
 */
using System;
using UnityEngine;
using static g.txt.TXTFactory;
using System.Collections.Generic;

namespace legend.battle.logic
{
    /**
     * 基于指定顺序，选择AI
     * */
    public class OrderAIBySequence : IOrderAI
    {
        protected int currentSeqIndex = 0;
        protected List<int> orderSequence = new List<int>();
       
        public OrderAIBySequence()
        {
            
        }

        /// <summary>
        /// The table's order field holds comma-separated 1-based slot numbers, for example "1,3,1".
        /// Any entry that is not an integer makes int.Parse throw.
        /// </summary>
        public void Init(int aiID)
        {
            TXTai tai = AIReader.GetInstance().GetTable(aiID);
            string str = tai.order;
            string[] strArr = str.Split(',');

            orderSequence.Clear();
            for (int i = 0; i < strArr.Length; i++)
            {
                orderSequence.Add(int.Parse(strArr[i]));
            }
        }
        
        /**
         * 创建指指令，该方法会创建完整指令，包括指定技能的所有目标。
         * */
        public Order CreateOrder(int charID, BattleManager battleManager)
        {

            Character chara = battleManager.GetCharacter(charID);
            // Example: entries "1,3" give slots 0, 2, 0, 2 on successive calls. If the sequence is
            // empty, this index throws.
            int skillSlot=orderSequence[currentSeqIndex]-1;//转换成skill id

            currentSeqIndex++;
            if (currentSeqIndex >= orderSequence.Count)
            {
                currentSeqIndex = 0;
            }

            
            Skill skill = chara.GetSkillBySlot(skillSlot, chara.isMirroring);
            Order order = new Order();
            order.characterID = charID;
            order.skillSlotID = skillSlot;
            order.targets=skill.GetTargets(order.characterID);
            return order;
        }
    }
}
