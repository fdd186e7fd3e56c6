/*
 * When the holder is hit, places generated buff 1 on the attacker with the holder as its creator
 * and AfterAction timing. This happens at most once per action.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1025SlowTheAttacker : Buff
	{
		public P1025SlowTheAttacker ()
		{
		}

		public override void SetTriggerType ()
		{
            triggerType = BuffTriggerType.WhenBeHit;      
		}

        public override void DoWhenBeHit(CharacterResult cr, ActionResult ar, Turn turn)
        {
            // doAR stops a multi-hit action from adding the debuff more than once.
            if (doAR != ar)
            {
                doAR = ar;

                Buff debuff = CreatePassiveGeneratedBuff(1);
                debuff.buffCreator = whoIsAttacked;
                debuff.buffReceiver = whoIsAttacking;
                // The flag is set before AddBuffTo, so the new buff already carries it when it is
                // added.
                debuff.selfBuffJustAdded = true;
                BuffFactory.GetInstance().AddBuffTo(debuff.buffCreator, debuff.buffReceiver, debuff, cr, ar, turn, BuffTimeType.AfterAction);
                CreateAndSendSimpleDoBuffResult(ar, turn, cr);
            }
        }
	}
}
