/*
 * Instant summon: on creation it fills the first empty or dead slot on the creator's six-slot side
 * with a new character whose core stats are a percentage of the creator's base stats, then queues
 * a Summon result for that slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace legend.battle.logic
{
    //召唤随从
    //Buff数值
    //Range + servantRoleID	随从ID
    //Percent + percent	随从属性为自身的x%
    public class B125SummonServant : Buff
    {
        public B125SummonServant()
            : base()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.Instant;
            buffTip = "召唤随从";
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            List<Character> cList = this.battleManager.GetCharacterList();

            // Rounds the creator's position down to the start of its side's block: PosID 8 gives
            // offset 6, so slots 6 to 11 are scanned.
            int offset = (this.buffCreator.PosID / 6) * 6;
            for (int i = offset; i < offset + 6; ++i)
            {
                // Slots holding a living character are skipped; if all six are occupied, no summon
                // happens.
                if (cList[i] != null && !cList[i].IsDead)
                {
                    continue;
                }

                //创建随从对象
                Character summon = this.battleManager.RaiseNewCharacter(this.buffRangeValue, i);
                summon.cAttribute.baseValue[CharAttrType.MaxHP] = MathHelper.Percentage(this.buffCreator.cAttribute.baseValue[CharAttrType.MaxHP], this.buffPercentValue);
                summon.cAttribute.baseValue[CharAttrType.Strength] = MathHelper.Percentage(this.buffCreator.cAttribute.baseValue[CharAttrType.Strength], this.buffPercentValue);
                summon.cAttribute.baseValue[CharAttrType.Defence] = MathHelper.Percentage(this.buffCreator.cAttribute.baseValue[CharAttrType.Defence], this.buffPercentValue);
                summon.cAttribute.baseValue[CharAttrType.Intelligent] = MathHelper.Percentage(this.buffCreator.cAttribute.baseValue[CharAttrType.Intelligent], this.buffPercentValue);
                summon.cAttribute.baseValue[CharAttrType.Resistence] = MathHelper.Percentage(this.buffCreator.cAttribute.baseValue[CharAttrType.Resistence], this.buffPercentValue);
                // Critical, accuracy and dodge levels are copied unchanged rather than scaled.
                summon.cAttribute.baseValue[CharAttrType.CriticalRateLevel] = this.buffCreator.cAttribute.baseValue[CharAttrType.CriticalRateLevel];
                summon.cAttribute.baseValue[CharAttrType.AccuracyLevel] = this.buffCreator.cAttribute.baseValue[CharAttrType.AccuracyLevel];
                summon.cAttribute.baseValue[CharAttrType.DodgeLevel] = this.buffCreator.cAttribute.baseValue[CharAttrType.DodgeLevel];
                // Current HP starts full at the scaled MaxHP.
                summon.cAttribute.HP = summon.cAttribute.baseValue[CharAttrType.MaxHP];

                // The slot index is passed as the result value, and the result's buff receiver is
                // swapped to the summon with its PosID set to that slot.
                DoBuffResult tmpDoBuffResult = CreateDoBuffResult(this.buffCreator, this.buffReceiver, i, null, false);
                tmpDoBuffResult.buff.buffReceiver = summon;
                tmpDoBuffResult.buff.buffReceiver.PosID = i;
                tmpDoBuffResult.buffResultType = BuffResultType.Summon;
                ar.buffResultAfterHitList.Add(tmpDoBuffResult);
                // Stops after the first summon, so at most one servant is raised per creation.
                break;
            }
        }
    }
}
