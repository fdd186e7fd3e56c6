/*
 * When the buff is created on a receiver in the front row, its MaxHP rises by buffRangeValue
 * percent of BaseBaseMaxHP. Its HP is then refilled to the new maximum. A zero-amount result is
 * queued through turn.AddBuffResultAtStart for turn-start recovery display.
 */
using System.Collections.Generic;
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1091EnhanceMaxHPWhenInFirstRow : global::legend.battle.logic.Buff
	{
		public P1091EnhanceMaxHPWhenInFirstRow()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.NoTrigger;
		}
		public override void DoWhenCreated(global::legend.battle.logic.CharacterResult cr, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
			// Receivers outside the front row get no change and no result.
			if (this.buffReceiver.IsInFrontRow())
			{
				global::legend.battle.logic.DoBuffResult doBuffResult = null;
				Dictionary<global::legend.battle.logic.CharAttrType, int> baseValues = this.buffReceiver.cAttribute.baseValue;
				int num = baseValues[CharAttrType.MaxHP];
				// The gain is based on BaseBaseMaxHP, not on the already raised baseValue.
				baseValues[CharAttrType.MaxHP] = num + global::legend.battle.logic.MathHelper.Percentage(this.buffReceiver.cAttribute.BaseBaseMaxHP, this.buffRangeValue);
				// The current MaxHP is overwritten with the new base, which replaces any other
				// modifier already in value.
				this.buffReceiver.cAttribute.value[global::legend.battle.logic.CharAttrType.MaxHP] = this.buffReceiver.cAttribute.baseValue[global::legend.battle.logic.CharAttrType.MaxHP];
				this.buffReceiver.cAttribute.HP = this.buffReceiver.cAttribute.value[global::legend.battle.logic.CharAttrType.MaxHP];
				// cr is passed as null and the amount as 0. No simple result is sent by this buff.
				doBuffResult = this.CreateDoBuffResult(this.buffCreator, this.buffReceiver, 0, null, true);
				doBuffResult.buff.presentRecoveryWhenTurnStart = true;
				turn.AddBuffResultAtStart(doBuffResult);
			}
		}
	}
}
