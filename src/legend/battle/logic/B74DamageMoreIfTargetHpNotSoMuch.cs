
/*
 * Instant buff that sets only a trigger type and a tip, with no effect hook of its own.
 */
namespace legend.battle.logic
{
	public class B74DamageMoreIfTargetHpNotSoMuch : Buff
	{
		public B74DamageMoreIfTargetHpNotSoMuch () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.Instant;

			this.buffTip = "立刻伤害";
		}
	}
}
