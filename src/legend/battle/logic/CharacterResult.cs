/*
 * Outcome of one action for one receiver: damage, resulting hp and mp, hit flags and the skill
 * used. CalculatorDeathBlow reads receiverID, skillType and damage from it.
 */
namespace legend.battle.logic
{
	public class CharacterResult
	{
		public int receiverID;
		public int damage;
		public int hpDamaged;
		public int[] displayDamage;
		public bool isDead;
		public bool miss;
		public bool isGuarded;
		public bool isCriticalHit;
		public int hp;
		public int mp;
		public int guardPos = -1;
		public TargetAniType aniType;
		public SkillID skillType;
		public int attribute;
		public int whichTime;
		public bool debuffHit;
		public ActionDebugInfo debugInfo = new ActionDebugInfo();
		public bool breakHolyShield;
	}
}
