/*
 * Hit effect with two parts. For the holder's first y hits, the creator's Strength fix stat grows
 * by a share of its base Strength. On every critical hit, a share of the dealt damage, set by z,
 * is dealt again to one random living neighbour of the target.
 */
using System;
using legend.battle.logic;
using static g.txt.TXTFactory;
using System.Collections.Generic;

namespace legend.battle.logic {
    public class P1185AttackUpAndCriticalHitMoreEnemy : Buff {

        /// <summary>
        /// Counts hits over the buff's whole life, including hits past y; only the first y add
        /// Strength.
        /// </summary>
        protected int hitTimes = 0;
        public P1185AttackUpAndCriticalHitMoreEnemy() : base() {
            
        }

        public override void SetTriggerType() {
            this.triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoWhenHitSomeone(CharacterResult cr, ActionResult ar, Turn turn) {
            hitTimes++;
            if(hitTimes <= this.y) {
                int strengthAdd = MathHelper.Percentage(this.buffCreator.cAttribute.baseValue[CharAttrType.Strength], this.buffRangeValue);
                // The gain is written to both baseValue and value, so the current value changes
                // now as well as the base. Gains stack: three hits with a 20 share add 60.
                this.buffCreator.cAttribute.baseValue[CharAttrType.StrenghtFix] += strengthAdd;
                this.buffCreator.cAttribute.value[CharAttrType.StrenghtFix] += strengthAdd;
                
                this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
            }

            if(cr.isCriticalHit) {
                // Collects the neighbours behind, in front, left and right of the target; missing
                // or dead ones are dropped below.
                Character[] targets = new Character[4];
                targets[0] = whoIsAttacked.GetCharacterBehind();
                targets[1] = whoIsAttacked.GetCharacterInFrontOf();
                targets[2] = whoIsAttacked.GetCharacterOnTheLeft();
                targets[3] = whoIsAttacked.GetCharacterOnTheRight();

                List<Character> toBeAttacked = new List<Character>();
                for(int i=0;i<4;i++) {
                    if(targets[i] != null && !targets[i].IsDead)
                        toBeAttacked.Add(targets[i]);
                }

                if(toBeAttacked.Count > 0) {
                    // The index is drawn from the battle's random generator over the list of
                    // living neighbours.
                    int rand = battleManager.GetRandomG().nextInt(0, toBeAttacked.Count);
                    Character realTarget = toBeAttacked[rand];

                    // The splash amount is MathHelper.Percentage of the critical hit's damage with
                    // z, and it uses the same damage attribute type as the hit.
                    int realDamage = MathHelper.Percentage(cr.damage, this.z);

                    buffCreator.BuffAttack(realTarget, realDamage, ar, turn, (AttributeType)cr.attribute);

                    DoBuffResult dbr = this.CreateDoBuffResult(buffCreator, realTarget, realDamage, cr, true);
                    dbr.buff.buffTipApp = "-" + realDamage;
                    // isDead is read after BuffAttack, so the result shows whether the splash
                    // killed the neighbour.
                    dbr.isDead = realTarget.IsDead;
                    ar.buffResultAfterHitList.Add(dbr);
                }              
            }
        }
    }
}
