/*
 * When applied, it tells the battle manager to give the receiver, identified by its position id,
 * an extra next move.
 */
using static g.txt.TXTFactory;
using g.utils;

namespace legend.battle.logic
{
	public class B87MoveAgain : Buff
	{
		public B87MoveAgain () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.Instant;

			this.buffTip = "再动";
		}
		override public void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated (cr, ar, turn);
			battleManager.SetExtraNextMove(buffReceiver.PosID);
		}
	}
}
