/*
 * When the holder defends against a male attacker, cuts that attacker's damage by buffRangeValue
 * percent of its base damage and reports this once per action.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1010Charm : Buff
	{
		public P1010Charm ()
		{
		}

		public override void SetTriggerType ()
		{
            triggerType = BuffTriggerType.NoTrigger;
		}

        public override void DoDamageAttributeBuffAsDefender(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr, Turn turn)
        {
            if (attrTheOther.Sex == CharacterSex.Male)
            {
                // For example, a damageBase of 200 with a range of 25 removes 50 from the damage.
                attrTheOther.aaData.damage -= attrTheOther.aaData.damageBase * buffRangeValue / 100;

                // doAR remembers the last action that was reported, so a repeated call within one
                // action reports only once.
                if (doAR != ar)
                {
                    doAR = ar;
                    CreateAndSendSimpleDoBuffResult(ar, turn, cr);
                }
            }
        }
	}
}
