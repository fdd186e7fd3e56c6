/*
 * Each time the holder hits someone, places generated buff 1 on the target with AfterAction timing
 * and reports it.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1030SnakeHair : Buff
	{
		public P1030SnakeHair ()
		{
		}

		public override void SetTriggerType ()
		{
            triggerType = BuffTriggerType.WhenHitSomeOne;
		}

        public override void DoWhenHitSomeone(CharacterResult cr, ActionResult ar, Turn turn)
        {
            // Unlike P1025SlowTheAttacker, there is no doAR guard, so every call adds another
            // buff.
            Buff debuff = CreatePassiveGeneratedBuff(1);
            debuff.buffCreator = whoIsAttacking;
            debuff.buffReceiver = whoIsAttacked;
            BuffFactory.GetInstance().AddBuffTo(debuff.buffCreator, debuff.buffReceiver, debuff, cr, ar, turn, BuffTimeType.AfterAction);
            CreateAndSendSimpleDoBuffResult(ar, turn, cr);

        }
	}
}
