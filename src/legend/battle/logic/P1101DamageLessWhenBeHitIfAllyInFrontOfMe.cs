/*
 * When the holder is the defender and a living character stands in front of it, the attacker's
 * damage drops by buffRangeValue percent of base damage. A result is sent once per action result.
 */
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1101DamageLessWhenBeHitIfAllyInFrontOfMe : global::legend.battle.logic.Buff
	{
		public P1101DamageLessWhenBeHitIfAllyInFrontOfMe()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.NoTrigger;
		}
		public override void DoDamageAttributeBuffAsDefender(global::legend.battle.logic.CharacterAttribute attrWhoHasBuff, global::legend.battle.logic.CharacterAttribute attrTheOther, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.CharacterResult cr, global::legend.battle.logic.Turn turn)
		{
			global::legend.battle.logic.Character character = this.battleManager.GetCharacter(attrWhoHasBuff.posID);
			// The holder is found by posID. A null from GetCharacterInFrontOf means no one is in
			// front.
			global::legend.battle.logic.Character characterInFrontOf = character.GetCharacterInFrontOf();
			// A dead character in front gives no reduction.
			if (characterInFrontOf!=null && !characterInFrontOf.IsDead)
			{
				// Example: damageBase 500 and buffRangeValue 20 subtract 100.
				attrTheOther.aaData.damage -= attrTheOther.aaData.damageBase*(fix64)(long)this.buffRangeValue/(fix64)100L;
				if (this.doAR!=ar)
				{
					this.doAR = ar;
					// doAR stops repeated calls in the same action from resending the result.
					this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
				}
			}
		}
	}
}
