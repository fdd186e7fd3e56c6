/*
 * When created, reports itself and marks each living character that is not on the creator's team.
 * A marked character attacking then loses data.data percent of its base damage, but only while the
 * creator is alive.
 */
using System.Collections.Generic;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1031Horrible : Buff
	{
		public P1031Horrible ()
		{
		}

        public override void SetTriggerType()
	    {
            triggerType = BuffTriggerType.NoTrigger;
            presentAddBuffWhenTurnStart = true;
	    }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            base.DoWhenCreated(cr, ar, turn);

            List<Character> charList = battleManager.GetCharacterList();
            CreateAndSendSimpleDoBuffResult(ar, turn, cr);
            foreach (Character c in charList)
            {
                // Characters that are dead or on the creator's team get no mark.
                if (!c.IsDead && !c.IsSameTeam(buffCreator))
                {
                    CreateBuffSignDataOn(c);
                }
            }
        }

        public override void DoBuffSignDataDamageAttributeBuffAsAttacker(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr, ActionResult ar, BuffSignData data, CharacterResult cr)
        {
            // Once the creator dies, the marks stay but no longer reduce damage.
            if (!buffCreator.IsDead)
            {
                // Uses the mark's own data value, not buffRangeValue, and divides by 100f. For
                // example, a damageBase of 400 with data 10 removes 40.
                attackerAttr.aaData.damage -= attackerAttr.aaData.damageBase * data.data / 100f;
            }
        }
	}

}
