/*
 * Attribute buff that adds to the receiver's current Attack and Simper. Each gain is
 * buffRangeValue percent of a base stat: Strength feeds Attack and Intelligent feeds Simper. A
 * simple buff result is sent once when the buff is created.
 */
using System.Collections.Generic;
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1080PassiveAttackUp : global::legend.battle.logic.Buff
	{
		public P1080PassiveAttackUp()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.NoTrigger;
			this.isAttributeBuff = true;
		}
		public override void DoAttribute()
		{
			// values is the receiver's live dictionary, so the writes below change its current
			// attributes directly.
			Dictionary<global::legend.battle.logic.CharAttrType, int> values = this.buffReceiver.cAttribute.value;
			int num = values[CharAttrType.Attack];
			// Example: base Strength 80 with buffRangeValue 25 adds 80*25/100 = 20 to Attack. The
			// sum is computed in fix64 and cast back to int.
			values[CharAttrType.Attack] = num + (int)(long)((fix64)(long)this.buffReceiver.cAttribute.baseValue[CharAttrType.Strength]*(fix64)(long)this.buffRangeValue/(fix64)100L);
			num = values[CharAttrType.Simper];
			values[CharAttrType.Simper] = num + (int)(long)((fix64)(long)this.buffReceiver.cAttribute.baseValue[CharAttrType.Intelligent]*(fix64)(long)this.buffRangeValue/(fix64)100L);
		}
		public override void DoWhenCreated(global::legend.battle.logic.CharacterResult cr, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
			this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
		}
	}
}
