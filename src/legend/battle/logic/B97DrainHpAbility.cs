/*
 * Attribute buff that raises the receiver's DeadBite by ten times buffRangeValue, so a range value
 * of 5 adds 50.
 */
using static g.txt.TXTFactory;

namespace legend.battle.logic
{
	public class B97DrainHpAbility : Buff
	{
		public B97DrainHpAbility () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.NoTrigger;

			this.buffTip = "吸血能力";
			this.isAttributeBuff = true;
		}
		override public void DoAttribute()
		{
			buffReceiver.cAttribute.value [CharAttrType.DeadBite] += buffRangeValue * 10;
		}
	}
}
