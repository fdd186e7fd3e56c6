/*
 * While the holder defends, sets the holder's own attack-data element to NONE. It reports once
 * when created.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1039NoElementalRestriction : Buff
	{
		public P1039NoElementalRestriction ()
		{
		}

		public override void SetTriggerType ()
        {
            triggerType = BuffTriggerType.WhenBeHit;
		}

        public override void DoAttackAttributeBuffAsDefender(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther)
        {
            // This changes the holder's attribute, not the attacker's.
            attrWhoHasBuff.aaData.element = CharacterElement.NONE;
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            base.DoWhenCreated(cr, ar, turn);
            CreateAndSendSimpleDoBuffResult(ar, turn, cr);
        }
	}

}
