/*
 * At the start of every turn, while its creator stands in the front row, adds generated buff 1 to
 * the creator itself with WhenTurnStart timing and reports the effect.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1009TauntWhenTurnStart : Buff
	{
		public P1009TauntWhenTurnStart ()
		{
		}

		public override void SetTriggerType ()
		{
            triggerType = BuffTriggerType.EveryTurn;
            presentAddBuffWhenTurnStart = true;
		}
        public override void DoBeforeTurn(CharacterResult cr, ActionResult ar, Turn turn)
        {
            // When the creator is not in the front row, that turn adds nothing and reports
            // nothing.
            if (buffCreator.IsInFrontRow())
            {
                Buff tempBuff = CreatePassiveGeneratedBuff(1);
                tempBuff.buffCreator = buffCreator;
                // Creator and receiver are the same character, so the generated buff lands on the
                // holder.
                tempBuff.buffReceiver = buffCreator;
                BuffFactory.GetInstance().AddBuffTo(tempBuff.buffCreator, tempBuff.buffReceiver, tempBuff, cr, ar, turn, BuffTimeType.WhenTurnStart);

                CreateAndSendSimpleDoBuffResult(ar, turn, cr);
            }
        }

	}
}
