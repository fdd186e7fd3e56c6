/*
 * Holds the data for one fully specified command: the acting character, skill slot and target
 * positions. It also carries links that chain combo and passive-triggered orders to a parent, and
 * it stores the ActionResult once computed.
 */
using System.Collections.Generic;
using System.Security.AccessControl;
using UnityEngine;
namespace legend.battle.logic
{
    /**
     * 这个表示完整的指令。 指令的所有信息必须完全，指令的发动方，指令的目标，指令的施放技能。
     * */
    public class Order
    {
        #region 前端用，不影响战斗逻辑
        /// <summary>
        /// Read only by display code; -1 means unset.
        /// </summary>
        public int athenaAttackGuardPos = -1;

        #endregion

        public int playerID;
        public int characterID;
        public List<int> targets;
        public OrderType orderType;
        public BuffType orderBuffType = BuffType.None;

        public int skillSlotID;
        public List<Order> childOrders=new List<Order>();//自身连击的子指令

        public bool IsFirstOrder = false;//是否为连续攻击的第一个指令
        public bool IsLastOrder = false;//是否为连续攻击的最后一个指令

        public int lastOrderCharID = -1;//父指令的角色ID
        public Buff passiveBuffCreatedFrom = null;//由于被动技能产生的指令，这个被动技能
        public Order originalOrder = null;//父指令。
        public ActionResult ar=null;//这个指令之后产生的结果
        public bool calculated = false;//计算之后，不再重复计算
        public bool didRealDamage = false;

        public Buff attackNowBuff = null;//附加指令的buff
    }
}
