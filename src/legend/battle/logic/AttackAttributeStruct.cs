/*
 * Holds combat values as public fix64 fields, alongside element, attribute type, a range string,
 * an integer heal, miss and critical-hit flags, a turn ID, and first/last-order markers, with no
 * behaviour of its own.
 */
namespace legend.battle.logic
{
	public class AttackAttributeStruct
	{
		public fix64 attack;

		public fix64 defence;

		public fix64 inte;

		public fix64 resistance;

		public fix64 critical;

		public fix64 damage;

		public fix64 damageBase;

		public fix64 speed;

		public fix64 hitchance;

		public CharacterElement element;

		public AttributeType attribute;

		public string range;

		public int heal;

		public bool miss;

		public bool isCriticalHit;

		public fix64 criticalDamage;

		public int turnID;

		public bool IsFirstOrder;

		public bool IsLastOrder;

		public int lastOrderCharID;
	}
}
