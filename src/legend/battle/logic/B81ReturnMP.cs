/*
 * Instant buff that, on a successful roll, returns buffRangeValue percent of the MP this action
 * cost to the creator and adds an after-hit result.
 */
using g.utils;

namespace legend.battle.logic
{
	//{id=81, name="魔法消耗返还", description="技能消耗的MP有几率立刻返还。", buff=1107}
	public class B81ReturnMP : Buff
	{
		public B81ReturnMP () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.Instant;
		}
		override public void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn) 
		{
			GRandom random = buffCreator.skillManager.GetBattleManager().GetRandomG();
			// The roll must come in below buffPercentValue to succeed, so a percent value of 0
			// never returns MP.
			int randomValue = random.nextInt(0, 100);
			if(randomValue < buffPercentValue) {
				buffCreator.RecoverMP(MathHelper.Percentage(ar.costMP, buffRangeValue));
				DoBuffResult doBuffResult = CreateDoBuffResult (buffCreator, buffReceiver, ar.costMP, null, true);
				ar.buffResultAfterHitList.Add (doBuffResult);
			}
		}
	}
}
