/*
 * Each time the holder hits someone, the struck character's passiveSkillEnabled flag is cleared.
 */
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1084DisableHisPassiveSkillsWhenHitHim : global::legend.battle.logic.Buff
	{
		public P1084DisableHisPassiveSkillsWhenHitHim()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.NoTrigger;
		}
		public override void DoWhenHitSomeone(global::legend.battle.logic.CharacterResult cr, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.Turn turn)
		{
			int iD = this.buffID;
			global::g.txt.TXTFactory.TXTpassivity table = global::legend.battle.logic.PassivityReader.GetInstance().GetTable(iD);
			// Nothing in this class sets the flag back to true. No buff result is sent for this
			// effect.
			this.whoIsAttacked.passiveSkillEnabled = false;
		}
	}
}
