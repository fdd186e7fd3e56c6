/*
 * Raises the holder's damage by buffRangeValue percent of base damage whenever it attacks a target
 * of the Dragon race, and reports this once per action.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1016DragonKiller : Buff
	{
        public P1016DragonKiller()
		{
		}

		public override void SetTriggerType ()
		{
            triggerType = BuffTriggerType.NoTrigger;
		}

        public override void DoDamageAttributeBuffAsAttacker(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr)
        {
            if (attrTheOther.Race == CharacterRace.Dragon)
            {
                // For example, a damageBase of 500 with a range of 20 adds 100. Targets of other
                // races get nothing.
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
