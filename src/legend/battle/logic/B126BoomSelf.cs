/*
 * Self-destruct: on creation it gives the receiver skill 1000 in slot 3, queues a Boom child order
 * against every living character on the opposite side, and then damages the creator by its own
 * current HP.
 */
using System;
using System.Collections.Generic;

namespace legend.battle.logic
{
    //自爆
    //Buff数值
    //Range + value	无
    //Percent + percent	无
    public class B126BoomSelf : Buff
    {
        public B126BoomSelf()
            : base()
        {
        }

        public override void SetTriggerType()
        {
            this.triggerType = BuffTriggerType.Instant;
            this.buffTip = "自爆";
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            base.DoWhenCreated(cr, ar, turn);

            List<Character> list = this.battleManager.GetCharacterList();

            // Slot 3 here matches the order.skillSlotID set below.
            this.buffReceiver.AddSkill((SkillID)1000, 3);
            Order order =  new Order();
            order.characterID = this.buffReceiver.PosID;
            // With a negative position no Boom order is built, but the self-damage below still
            // happens.
            if (order.characterID >= 0)
            {
                order.skillSlotID = 3;

                Skill skill = this.buffReceiver.GetSkillBySlot(order.skillSlotID, this.buffReceiver.isMirroring);
                List<int> targetList = new List<int>();
                foreach (Character ch in list)
                {
                    // Only positions in the other side's 6-slot block
                    // from the receiver's own side are targeted.
                    if (ch.IsDead || (ch.PosID <= 5) == (order.characterID <= 5))
                    {
                        continue;
                    }

                    targetList.Add(ch.PosID);
                }

                order.orderType = OrderType.Boom;
                order.attackNowBuff = this;
                order.targets = targetList;
                // The child order is attached only when at least one target exists, and it links
                // back to the current order through originalOrder.
                if (targetList != null && targetList.Count > 0)
                {
                    order.originalOrder = ar.order;
                    ar.order.childOrders.Add(order);
                }
            }

            //Hp自身HP加伤害
            int value = this.buffCreator.cAttribute.HP;
            // The damage equals the creator's HP at this point; for example, 250 HP deals 250 to
            // itself.
            this.buffCreator.BuffAttack(this.buffCreator, value, ar, turn, this.buffAttackAttributeType);
            DoBuffResult tmpDoBuffResult = CreateDoBuffResult(this.buffCreator, this.buffReceiver, value, cr, true);
            // The death flag is read from the receiver, not from the creator.
            tmpDoBuffResult.isDead = this.buffReceiver.IsDead;
            ar.buffResultAfterHitList.Add(tmpDoBuffResult);
        }
    }
}
