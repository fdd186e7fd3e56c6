/*
 * When the holder is hit, places generated buff 1 on the attacker with AfterAction timing and
 * reports it.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1034PosionTheAttacker : Buff
	{
		public P1034PosionTheAttacker ()
		{
		}

		public override void SetTriggerType ()
		{
            triggerType = BuffTriggerType.WhenBeHit;      
		}

        public override void DoWhenBeHit(CharacterResult cr, ActionResult ar, Turn turn)
        {
            // There is no doAR guard, so every call adds another buff.
            Buff debuff = CreatePassiveGeneratedBuff(1);
            // The holder becomes the creator, and the attacker becomes the receiver.
            debuff.buffCreator = whoIsAttacked;
            debuff.buffReceiver = whoIsAttacking;
            BuffFactory.GetInstance().AddBuffTo(debuff.buffCreator, debuff.buffReceiver, debuff, cr, ar, turn, BuffTimeType.AfterAction);
            CreateAndSendSimpleDoBuffResult(ar, turn, cr);
        }
	}
}
