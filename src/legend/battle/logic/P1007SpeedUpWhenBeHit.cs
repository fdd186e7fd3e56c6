/*
 * Builds up a speed bonus on the attacked character each time DoWhenBeHit runs, storing it in a
 * BuffSignData record capped at SpeedUpLimit. DoBuffSignDataAttributeForAlly then adds the stored
 * amount to that character's Speed value.
 */
using UnityEngine;
using fogs.proto.msg;
using legend.battle.logic;

namespace legend.battle.logic
{
	public class P1007SpeedUpWhenBeHit : Buff
	{
		public P1007SpeedUpWhenBeHit ()
		{
		}

		public override void SetTriggerType ()
		{
            triggerType = BuffTriggerType.WhenBeHit;      
		}

        public override void DoBuffSignDataAttributeForAlly(Character ally, BuffSignData buffSignData)
        {
            // Adds the stored amount to the current Speed value, so the bonus stacks on whatever
            // that value already holds.
            ally.cAttribute.value[CharAttrType.Speed] += buffSignData.data;
        }

        public override void DoWhenBeHit(CharacterResult cr, ActionResult ar, Turn turn)
        {
            BuffSignData buffSignData = GetBuffSignDataOn(whoIsAttacked);

            if (buffSignData == null)
            {
                buffSignData = CreateBuffSignDataOn(whoIsAttacked);
            }   
            else
            {
                // When the stored bonus has already reached the cap, the hit changes nothing and
                // reports no result.
                if (buffSignData.data >= SpeedUpLimit)
                {
                    return;
                }

                buffSignData.data += buffRangeValue;
            }

            // Clamps both a new record and an increased one. For example, with a limit of 30, a
            // stored 25 and a range of 10, the value becomes 35 and is cut to 30.
            if (buffSignData.data > SpeedUpLimit)
            {
                buffSignData.data = SpeedUpLimit;
            }

            // This call comes after the clamp, so any attribute change sees the final stored
            // amount.
            whoIsAttacked.DoAttributeChangeByBuff();

            CreateAndSendSimpleDoBuffResult(ar, null, cr);
        }
	}
}
