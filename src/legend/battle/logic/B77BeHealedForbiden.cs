/*
 * While present, it cancels heals on the receiver by setting the heal amount in healStruct to zero
 * before the heal is applied.
 */
using g.utils;

namespace legend.battle.logic
{
	//{id=77, name="禁疗", description="自身的生命恢复效果无效。", buff=1092}
	public class B77BeHealedForbiden : Buff
	{
		public B77BeHealedForbiden () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
			this.buffTip = "禁疗";
		}
		override public void DoBeforeHealAsReceiver(CharacterAttribute healer, CharacterAttribute receiver, TempAttributeStruct healStruct, CharacterResult cr, ActionResult ar, Turn turn)
		{
			healStruct.data = 0;
		}
	}
}
