/*
 * Adds a passive damage bonus while the holder is attacking. When the target's composite attribute
 * value is strictly lower than the holder's, damage grows by buffRangeValue percent of the base
 * damage. A buff result is sent only once for each action result.
 */
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1077DamageUpWhenTargetIsWeaker : global::legend.battle.logic.Buff
	{
		public P1077DamageUpWhenTargetIsWeaker()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.NoTrigger;
		}
		public override void DoDamageAttributeBuffAsAttacker(global::legend.battle.logic.CharacterAttribute attrWhoHasBuff, global::legend.battle.logic.CharacterAttribute attrTheOther, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.CharacterResult cr)
		{
			global::legend.battle.logic.Character character = this.battleManager.GetCharacter(attrWhoHasBuff.posID);
			global::legend.battle.logic.Character character2 = this.battleManager.GetCharacter(attrTheOther.posID);
			// The comparison is strict, so two characters with equal composite values get no
			// bonus.
			if (character2.GetCompositeAttributeValue()<character.GetCompositeAttributeValue())
			{
				// Example: damageBase 200 and buffRangeValue 15 add 200*15/100 = 30 on top of any
				// damage other buffs already added.
				attrWhoHasBuff.aaData.damage += attrWhoHasBuff.aaData.damageBase*((fix64)(long)this.buffRangeValue/(fix64)100L);
				// doAR holds the last action result that was announced. Later hits within the same
				// action add damage without sending another result.
				if (this.doAR!=ar)
				{
					this.doAR = ar;
					this.CreateAndSendSimpleDoBuffResult(ar, null, cr);
				}
			}
		}
	}
}
