/*
 * Raises the holder's damage by buffRangeValue percent of base damage when the target is not in
 * the first row, and reports this once per action.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
    public class P1040TheSniper : Buff
	{
        public P1040TheSniper()
		{
		}

		public override void SetTriggerType ()
        {
            triggerType = BuffTriggerType.NoTrigger;
		}

        public override void DoDamageAttributeBuffAsAttacker(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr)
        {
            if (!attrTheOther.IsAtFirstRow)
            {
                // For example, a damageBase of 300 with a range of 30 adds 90. Front-row targets
                // get nothing.
                attrWhoHasBuff.aaData.damage += attrWhoHasBuff.aaData.damageBase * buffRangeValue / 100;

                // doAR stops the same action from being reported more than once.
                if (doAR != ar)
                {
                    doAR = ar;
                    CreateAndSendSimpleDoBuffResult(ar, null, cr);
                }
            }
        }
	}
}
