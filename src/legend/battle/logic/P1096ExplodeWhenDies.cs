/*
 * When the holder is killed, every living enemy of the receiver takes damage equal to
 * buffRangeValue percent of the creator's current MaxHP. The damage goes through BuffAttack with
 * the killing skill's attribute type. Each hit queues a '-' result with its death state.
 */
using System.Collections.Generic;
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1096ExplodeWhenDies : global::legend.battle.logic.Buff
	{
		public P1096ExplodeWhenDies()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.NoTrigger;
		}
		public override void DoWhenBeKilled(global::legend.battle.logic.CharacterResult cr, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.Turn turn)
		{
			List<global::legend.battle.logic.Character> characterList = this.battleManager.GetCharacterList();
			foreach (global::legend.battle.logic.Character current in characterList)
			{
				// Only characters that are alive and not on the receiver's team are hit.
				if (!current.IsDead && !current.IsSameTeam(this.buffReceiver))
				{
					// The attribute is taken from ar.skill, which is the skill of the action being
					// resolved.
					this.buffAttackAttributeType = (AttributeType)ar.skill.skillTable.attrribute;
					long num = this.buffCreator.cAttribute.value[global::legend.battle.logic.CharAttrType.MaxHP];
					// Example: MaxHP 2000 and buffRangeValue 30 deal 600 to each enemy.
					int num2 = (int)(long)((fix64)num*(fix64)(long)this.buffRangeValue/(fix64)100L);
					this.buffReceiver.BuffAttack(current, num2, ar, turn, this.buffAttackAttributeType);
					global::legend.battle.logic.DoBuffResult doBuffResult = this.CreateDoBuffResult(this.buffReceiver, current, num2, cr, true);
					doBuffResult.buff.buffTipApp = "-" + num2;
					// IsDead is read after BuffAttack, so it shows whether this blast killed the
					// target.
					doBuffResult.isDead = current.IsDead;
					ar.buffResultAfterHitList.Add(doBuffResult);
				}
			}
			// Sent once after the loop, even when no enemy was hit.
			this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
		}
	}
}
