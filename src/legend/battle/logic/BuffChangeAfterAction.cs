/*
 * Pairs a buff with the kind of change it underwent after an action.
 */
namespace legend.battle.logic
{
	public class BuffChangeAfterAction
	{
		public Buff buff;
		public BuffChangeType changeType;
	}
}
