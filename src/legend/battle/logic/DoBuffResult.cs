/*
 * Result of applying a buff, optionally carrying a CharacterResult for its hit.
 */
namespace legend.battle.logic
{
	public class DoBuffResult
	{
		public Buff buff;
		public bool isDead;
		public ShowBuffResultTime showTime;
		public BuffResultType buffResultType;
		public CharacterResult cr;
		public int time;
		public int resultValue;
	}
}
