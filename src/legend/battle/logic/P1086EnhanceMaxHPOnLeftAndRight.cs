/*
 * When the buff is created, the characters to the left and right of the receiver gain MaxHP equal
 * to buffRangeValue percent of their BaseBaseMaxHP, via MathHelper.Percentage. Each changed
 * neighbour is refilled to its new maximum and gets a zero-amount result queued for turn-start
 * recovery display. One simple buff result follows if at least one neighbour existed.
 */
using System.Collections.Generic;
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1086EnhanceMaxHPOnLeftAndRight : global::legend.battle.logic.Buff
	{
		public P1086EnhanceMaxHPOnLeftAndRight()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.NoTrigger;
		}
		public override void DoWhenCreated(global::legend.battle.logic.CharacterResult cr, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
			// A null return means no one is on that side, and that side is skipped.
			global::legend.battle.logic.Character characterOnTheLeft = this.buffReceiver.GetCharacterOnTheLeft();
			global::legend.battle.logic.DoBuffResult doBuffResult = null;
			// flag records whether any neighbour was changed. It decides whether the closing
			// simple result is sent.
			bool flag = false;
			if (characterOnTheLeft!=null)
			{
				Dictionary<global::legend.battle.logic.CharAttrType, int> baseValues = characterOnTheLeft.cAttribute.baseValue;
				int num = baseValues[CharAttrType.MaxHP];
				// The gain is based on BaseBaseMaxHP, not on the already raised baseValue. Two
				// holders next to one character therefore each add the same amount.
				baseValues[CharAttrType.MaxHP] = num + global::legend.battle.logic.MathHelper.Percentage(characterOnTheLeft.cAttribute.BaseBaseMaxHP, this.buffRangeValue);
				// The current MaxHP value is overwritten with the new base, so anything else
				// already added to value[MaxHP] is replaced.
				characterOnTheLeft.cAttribute.value[global::legend.battle.logic.CharAttrType.MaxHP] = characterOnTheLeft.cAttribute.baseValue[global::legend.battle.logic.CharAttrType.MaxHP];
				// HP is set to the full new maximum, so the neighbour is fully healed as well.
				characterOnTheLeft.cAttribute.HP = characterOnTheLeft.cAttribute.value[global::legend.battle.logic.CharAttrType.MaxHP];
				doBuffResult = this.CreateDoBuffResult(characterOnTheLeft, characterOnTheLeft, 0, cr, true);
				doBuffResult.buff.buffTipApp = string.Empty;
				// presentRecoveryWhenTurnStart flags the zero-amount result, with its empty tip,
				// for display at turn start.
				doBuffResult.buff.presentRecoveryWhenTurnStart = true;
				turn.buffResultListAtStart.Add(doBuffResult);
				flag = true;
			}
			global::legend.battle.logic.Character characterOnTheRight = this.buffReceiver.GetCharacterOnTheRight();
			if (characterOnTheRight!=null)
			{
				Dictionary<global::legend.battle.logic.CharAttrType, int> baseValues2 = characterOnTheRight.cAttribute.baseValue;
				int num = baseValues2[CharAttrType.MaxHP];
				// Same steps as the left side, applied to the right neighbour.
				baseValues2[CharAttrType.MaxHP] = num + global::legend.battle.logic.MathHelper.Percentage(characterOnTheRight.cAttribute.BaseBaseMaxHP, this.buffRangeValue);
				characterOnTheRight.cAttribute.value[global::legend.battle.logic.CharAttrType.MaxHP] = characterOnTheRight.cAttribute.baseValue[global::legend.battle.logic.CharAttrType.MaxHP];
				characterOnTheRight.cAttribute.HP = characterOnTheRight.cAttribute.value[global::legend.battle.logic.CharAttrType.MaxHP];
				doBuffResult = this.CreateDoBuffResult(characterOnTheRight, characterOnTheRight, 0, cr, true);
				doBuffResult.buff.buffTipApp = string.Empty;
				doBuffResult.buff.presentRecoveryWhenTurnStart = true;
				turn.buffResultListAtStart.Add(doBuffResult);
				flag = true;
			}
			if (flag)
			{
				// Only one simple result is sent, even when both sides changed.
				this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
			}
		}
	}
}
