/*
 * When an ally is killed, the buff creator recovers z MP, shown as a '+' tip. A sign-data value on
 * the creator also grows by buffRangeValue, capped at y.
 * DoBuffSignDataDamageAttributeBuffAsAttacker then turns that value into extra damage as a percent
 * of base damage.
 */
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1087AttackUpWhenAllieDies : global::legend.battle.logic.Buff
	{
		public P1087AttackUpWhenAllieDies()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.NoTrigger;
		}
		public override void DoWhenAlliesBeKilled(global::legend.battle.logic.CharacterResult cr, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.Turn turn)
		{
			global::legend.battle.logic.BuffSignData buffSignData = this.CreateBuffSignDataOn(this.buffCreator);
			// MP is restored on every ally death, including after the bonus has reached its cap.
			this.buffCreator.RecoverMP(this.z);
			global::legend.battle.logic.DoBuffResult doBuffResult = this.CreateDoBuffResult(this.buffCreator, this.buffCreator, this.z, cr, true);
			doBuffResult.buff.buffTipApp = "+" + this.z;
			ar.buffResultAfterHitList.Add(doBuffResult);
			// At or above the cap, the method returns before growing the bonus and before the
			// simple result is sent.
			if (buffSignData.data >= this.y)
			{
				return;
			}
			buffSignData.data += this.buffRangeValue;
			if (buffSignData.data > this.y)
			{
				// Example: y 30 and buffRangeValue 20 take the value from 0 to 20, then 40 is
				// clamped to 30.
				buffSignData.data = this.y;
			}
			this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
		}
		public override void DoBuffSignDataDamageAttributeBuffAsAttacker(global::legend.battle.logic.CharacterAttribute attackerAttr, global::legend.battle.logic.CharacterAttribute defenderAttr, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.BuffSignData data, global::legend.battle.logic.CharacterResult cr)
		{
			// Example: data 30 with damageBase 200 adds 60. The divisor here is 100f, not 100L.
			attackerAttr.aaData.damage += attackerAttr.aaData.damageBase*(fix64)(long)data.data/(fix64)100f;
		}
	}
}
