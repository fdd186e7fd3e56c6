/*
 * While attacking, adds critical chance equal to the percentage of HP the holder is missing,
 * capped at buffRangeValue. It reports once per action, and only when the bonus is positive.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1023Fury : Buff
	{
        public P1023Fury()
		{
		}

		public override void SetTriggerType ()
		{
		}

        public override void DoAttackAttributeBuffAsAttacker(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr)
        {
            // The percentage of HP left, truncated. For example, 300 HP out of a MaxHP of 1000
            // gives 30, so 70 is missing.
            int percentageBuff = (int)((fix64)attrWhoHasBuff.HP / attrWhoHasBuff.value[CharAttrType.MaxHP] * 100);
            percentageBuff = 100 - percentageBuff;

            // With a range of 50, the 70 missing becomes a bonus of 50.
            if (percentageBuff > buffRangeValue)
            {
                percentageBuff = buffRangeValue;
            }

            attrWhoHasBuff.aaData.critical += percentageBuff;

            // At full HP the bonus is zero, so nothing is reported.
            if (percentageBuff > 0 && doAR != ar)
            {
                doAR = ar;
                CreateAndSendSimpleDoBuffResult(ar, null, cr);
            }
        }
	}
}
