/*
 * Attribute buff that switches on the receiver's CostExtraMP flag each time attributes are
 * applied.
 */
using g.utils;

namespace legend.battle.logic
{
	//{id=75, name="额外法力", description="行动仅可使用消耗法力的技能。", buff=1089}
	public class B75CostExtraMP : Buff
	{
		public B75CostExtraMP () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
			this.isAttributeBuff = true;
			this.buffTip = "额外法力";
		}
		override public void DoAttribute()
		{
			buffReceiver.cAttribute.CostExtraMP = true;
		}
	}
}
