/*
 * Attribute buff that raises the receiver's current Defence and Resistence. Each rises by
 * buffRangeValue percent of its own base value. A simple buff result is sent once on creation.
 */
using System.Collections.Generic;
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1081PassiveDefenceUp : global::legend.battle.logic.Buff
	{
		public P1081PassiveDefenceUp()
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
			int num = values[CharAttrType.Defence];
			// Example: base Defence 150 and buffRangeValue 20 add 30 to current Defence. The gain
			// is read from baseValue, so other modifiers already in value do not enlarge it.
			values[CharAttrType.Defence] = num + (int)(long)((fix64)(long)this.buffReceiver.cAttribute.baseValue[CharAttrType.Defence]*(fix64)(long)this.buffRangeValue/(fix64)100L);
			num = values[CharAttrType.Resistence];
			// Resistence uses the same formula with its own base value.
			values[CharAttrType.Resistence] = num + (int)(long)((fix64)(long)this.buffReceiver.cAttribute.baseValue[CharAttrType.Resistence]*(fix64)(long)this.buffRangeValue/(fix64)100L);
		}
		public override void DoWhenCreated(global::legend.battle.logic.CharacterResult cr, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
			this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
		}
	}
}
