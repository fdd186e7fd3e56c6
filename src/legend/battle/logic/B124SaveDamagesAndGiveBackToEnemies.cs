/*
 * Stores damage and releases it on removal: each hit adds the holder's damage from that action to
 * beatenDamages, and when the buff is removed the total is split evenly among living enemies as
 * buff damage.
 */
using System.Collections.Generic;
using UnityEngine;

namespace legend.battle.logic
{
    public class B124SaveDamagesAndGiveBackToEnemies : Buff
    {
        public B124SaveDamagesAndGiveBackToEnemies()
            : base()
        {
        }

        public override void SetTriggerType()
        {
            this.triggerType = BuffTriggerType.WhenBeHit;
            this.buffTip = "吸能";
        }

        public override void DoWhenBeHit(CharacterResult cr, ActionResult ar, Turn turn)
        {
            // Sums every result in the action that is aimed at the holder, so a multi-hit skill
            // adds all of its hits.
            foreach (OneTimeResult otr in ar.oneTimeResultList)
            {
                foreach (CharacterResult cr2 in otr.chResultList)
                {
                    if (cr2.receiverID == cr.receiverID)
                    {
                        this.beatenDamages += (int)cr2.damage;
                    }
                }
            }
        }

        public override void DoWhenRemoved(CharacterResult cr, ActionResult ar, Turn turn)
        {
            List<Character> list = this.battleManager.GetCharacterList();
            // Living enemies are counted first so the divisor is fixed before any attack; if none
            // are alive, no damage is dealt and no animation is sent.
            int enemyCount = 0;
            foreach (Character ch in list)
            {
                if (ch.IsDead)
                {
                    continue;
                }

                if (!ch.IsSameTeam(this.buffReceiver))
                {
                    ++enemyCount;
                }
            }

            if (enemyCount > 0)
            {
                foreach (Character ch in list)
                {
                    if (ch.IsDead)
                    {
                        continue;
                    }

                    if (!ch.IsSameTeam(this.buffReceiver))
                    {
                        // Integer division drops the remainder: 100 stored damage over 3 enemies
                        // deals 33 to each.
                        int value = this.beatenDamages / enemyCount;
                        this.buffReceiver.BuffAttack(ch, value, ar, turn, AttributeType.Buff);

                        // Each result shows the split value, not BuffAttack's return value.
                        DoBuffResult tmpDoBuffResult = CreateDoBuffResult(this.buffReceiver, ch, value, cr, true);
                        tmpDoBuffResult.buff.buffTipApp = "-" + value;
                        tmpDoBuffResult.isDead = ch.IsDead;
                        ar.buffResultAfterHitList.Add(tmpDoBuffResult);
                    }
                }

                //播放Buff成功动画
                this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
            }
        }
    }
}
