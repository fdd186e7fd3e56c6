/*
 * Records the intermediate numbers of one action for debugging. The record covers the hit roll and
 * its factors, the critical roll, attack and defence with the buff effect values behind them, and
 * the steps from base damage to final damage or healing. BuffDebugInfo pairs a Buff with a type
 * string so both sides' buffs can be listed. The plain fields are only data holders with default
 * zero or false, and this file does not compute any of them.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
    /**
     * 行动调试信息
     * 包含所有行动各个阶段的一些临时数据
     */
    public class BuffDebugInfo
    {
        public Buff buff;
        public string bType;

        /// <summary>
        /// Both references are stored as given, and null is not rejected.
        /// </summary>
        public BuffDebugInfo(Buff buff, string bType)
        {
            this.buff = buff;
            this.bType = bType;
        }
    }
    public class ActionDebugInfo
    {
        /// <summary>
        /// 技能命中
        /// </summary>
        public int hitChance;                 //技能命中
        public int hitChanceRnd;              //技能命中随机数
        public bool isHit;                     //是否命中

        //其他命中因素
        public int skillHitchance;        
        public int attackerHitchange;
        public int defenderDodge;
        /// <summary>
        /// The BuffEffectValue lists start as null and must be assigned before use.
        /// </summary>
        public List<BuffEffectValue> hitchanceBEVList;

        /// <summary>
        /// 暴击
        /// </summary>
        public int criticalRate;              //暴击率
        public bool isCritical;                //是否暴击
        public int criticalRnd;               //暴击随机数    
        public int criticalDamage;            //暴击补正
        public int damageType;                  //暴击伤害或防.. 

        /// <summary>
        /// 伤害
        /// </summary>
        public int Attack;
        public int selfAttack;                //攻击方数值
        public List<BuffEffectValue> attackBEVList;
        /// <summary>
        /// The two BuffDebugInfo lists start empty, so callers can Add to them directly without a
        /// null check.
        /// </summary>
        public List<BuffDebugInfo> attackerBuffList = new List<BuffDebugInfo>();        //攻击方的BUFF列表

        public int Defence;
        public int selfDefence;               //防御方数值
        public List<BuffEffectValue> defenceBEVList;
        public List<BuffDebugInfo> defenderBuffList = new List<BuffDebugInfo>();        //防御方的BUFF列表

        public int Penetrate;                 //贯穿值
        public int PeneratedDefence;          //贯穿防御
        public int baseDamage;                //基础伤害
        public int skillDamage;               //技能倍率
        public int elementRestrict;           //属性相克
        public int elementBoost;              //属性强化
        public int smlaReduce;                //最终减伤

        public int damage;                    //伤害
        public int heal;                       //回復量
    }
}
