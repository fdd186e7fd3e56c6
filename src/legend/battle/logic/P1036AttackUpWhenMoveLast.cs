/*
 * Raises the holder's damage by buffRangeValue percent of base damage when its attack data marks
 * it as last in order, and reports this once per action.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1036AttackUpWhenMoveLast : Buff
	{
		public P1036AttackUpWhenMoveLast ()
		{
		}

		public override void SetTriggerType ()
		{
            triggerType = BuffTriggerType.NoTrigger;      
		}

        public override void DoDamageAttributeBuffAsAttacker(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr)
        {
            if (attrWhoHasBuff.aaData.IsLastOrder)
            {
                // For example, a damageBase of 200 with a range of 25 adds 50. When the holder is
                // not last in order, nothing is added.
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
