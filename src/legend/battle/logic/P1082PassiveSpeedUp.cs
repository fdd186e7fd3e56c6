/*
 * Attribute buff that raises the receiver's current Speed by buffRangeValue percent of base Speed.
 * A simple buff result is sent on creation.
 */
using System.Collections.Generic;
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1082PassiveSpeedUp : global::legend.battle.logic.Buff
	{
		public P1082PassiveSpeedUp()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.NoTrigger;
			this.isAttributeBuff = true;
		}
		public override void DoAttribute()
		{
			Dictionary<global::legend.battle.logic.CharAttrType, int> values = this.buffReceiver.cAttribute.value;
			int num = values[CharAttrType.Speed];
			// Example: base Speed 60 with buffRangeValue 50 adds 30. The gain comes from
			// baseValue, so repeated DoAttribute calls each add the same amount.
			values[CharAttrType.Speed] = num + (int)(long)((fix64)(long)this.buffReceiver.cAttribute.baseValue[CharAttrType.Speed]*(fix64)(long)this.buffRangeValue/(fix64)100L);
		}
		public override void DoWhenCreated(global::legend.battle.logic.CharacterResult cr, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
			this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
		}
	}
}
