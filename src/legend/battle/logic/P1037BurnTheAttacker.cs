/*
 * Its DoWhenBeHit places generated buff 1 on the attacker, with the holder as creator and
 * AfterAction timing, and reports it.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1037BurnTheAttacker : Buff
	{
		public P1037BurnTheAttacker ()
		{
		}

		public override void SetTriggerType ()
		{
            triggerType = BuffTriggerType.NoTrigger;      
		}

        public override void DoWhenBeHit(CharacterResult cr, ActionResult ar, Turn turn)
        {
            // There is no doAR guard, so every call adds another buff.
            Buff debuff = CreatePassiveGeneratedBuff(1);
            debuff.buffCreator = whoIsAttacked;
            debuff.buffReceiver = whoIsAttacking;
            BuffFactory.GetInstance().AddBuffTo(debuff.buffCreator, debuff.buffReceiver, debuff, cr, ar, turn, BuffTimeType.AfterAction);
            CreateAndSendSimpleDoBuffResult(ar, turn, cr);
        }
	}
}
