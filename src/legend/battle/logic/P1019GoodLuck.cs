/*
 * Leaves the trigger type unset. While the holder defends, the attacker's critical value is forced
 * to zero, and the buff reports once when created.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1019GoodLuck : Buff
	{
        public P1019GoodLuck()
		{
		}

		public override void SetTriggerType ()
		{
		}
		
        public override void DoAttackAttributeBuffAsDefender(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther)
        {
            // Sets the value to zero rather than reducing it, so no size of critical bonus gets
            // through.
            attrTheOther.aaData.critical = 0; 
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            base.DoWhenCreated(cr, ar, turn);
            CreateAndSendSimpleDoBuffResult(ar, turn, cr);
        }
	}
}
