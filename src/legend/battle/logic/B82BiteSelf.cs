/*
 * Recoil buff. When applied, it takes its attack attribute type from the creator's slot-0 skill.
 * After each action whose skill has a damage value, it sums the damage from every hit in that
 * action. The creator then attacks the receiver for buffPercentValue percent of that sum, and the
 * result records whether the receiver died.
 */
using g.utils;

namespace legend.battle.logic
{
	//{id=82, name="反噬", description="每轮行动完毕对自身造成伤害（消耗偶尔使其亡）。仿【金刚刀茅】六骨尽枯。", buff=1108}
	public class B82BiteSelf : Buff
	{
		public B82BiteSelf () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.EveryTurnAfterAction;

			this.buffTip = "反噬";
		}
		override public void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn) 
		{
			base.DoWhenCreated (cr, ar, turn);
			// The element used for the recoil damage comes from the creator's slot-0 skill, with
			// isMirroring passed through.
			Skill skill = buffCreator.GetSkillBySlot(0, buffCreator.isMirroring);
			this.buffAttackAttributeType = (AttributeType)(skill.skillTable.attrribute);
		}
		override public void DoAfterAction(CharacterResult cr, ActionResult ar, Turn turn)
		{
			// Skills whose table damage is 0 cause no recoil at all.
			if(ar.skill.skillTable.damage == 0) {
				return;
			}
			int dealDamage = 0;
			foreach (OneTimeResult otr in ar.oneTimeResultList) {
				foreach (CharacterResult chResult in otr.chResultList) {
					dealDamage += chResult.damage;
				}
			}
			// If the action dealt no damage, for example because every hit missed, no recoil is
			// applied and no result is added.
			if (dealDamage > 0) {
				dealDamage = MathHelper.Percentage (dealDamage, buffPercentValue);
				buffCreator.BuffAttack (buffReceiver, dealDamage,
					ar, turn, buffAttackAttributeType);

				DoBuffResult doBuffResult = CreateDoBuffResult (buffReceiver, buffReceiver, dealDamage, cr, true);
				// isDead is read after BuffAttack, so the result reflects a death caused by this
				// recoil.
				doBuffResult.isDead = buffReceiver.IsDead;
				ar.buffResultAfterHitList.Add (doBuffResult);
			}
		}
	}
}
