/*
 * Sets the receiver's HP directly to buffPercentValue percent of MaxHP when applied. The change is
 * shown as "+N" after the hit.
 */
using static g.txt.TXTFactory;
using g.utils;

namespace legend.battle.logic
{
	public class B98SetHpTo : Buff
	{
		public B98SetHpTo () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.Instant;
		}
		override public void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated (cr, ar, turn);
			int maxHP = MathHelper.Percentage (buffReceiver.cAttribute.value [CharAttrType.MaxHP], buffPercentValue);
			// With MaxHP 1000, percent 50 and current HP 300, the target is 500 and hurtedHP is
			// 200; if current HP were above 500, HP would be lowered and hurtedHP would be
			// negative.
			int hurtedHP = maxHP - buffReceiver.cAttribute.HP;
			buffReceiver.cAttribute.HP = maxHP;
			DoBuffResult doBuffResult = CreateDoBuffResult (buffCreator, buffReceiver, hurtedHP, cr, true);
			doBuffResult.buff.buffTipApp = "+" + hurtedHP;
			ar.buffResultAfterHitList.Add (doBuffResult);
		}
	}
}
