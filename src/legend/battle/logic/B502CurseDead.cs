/*
 * Holds two buffs. One kills its receiver when it is removed. The other cuts the attacker's damage
 * by a percentage of their base damage when the hit's element matches the shield.
 */
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
	public class B502CurseDead : Buff
	{
		public B502CurseDead()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.NoTrigger;
		}

		public override void DoWhenRemoved(CharacterResult cr, ActionResult ar, Turn turn)
		{
			// HP is zeroed and IsDead set directly, without any damage call, before a simple
			// result is sent.
			buffReceiver.cAttribute.HP = 0;
			buffReceiver.IsDead = true;
			CreateAndSendSimpleDoBuffResult(ar, turn, cr);
		}
	}
	public class B502MagicPhysicalShiled : Buff
	{
		/// <summary>
		/// Magic covers element codes 2 and 6; physical covers codes 1 and 5.
		/// </summary>
		public bool magicShield;

		public bool physicalShield;


		public B502MagicPhysicalShiled()
		{
		}

		public override void DoDamageAttributeBuffAsDefender(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr, Turn turn)
		{
			if (cr != null)
			{
				Character character = this.battleManager.GetCharacter(attrTheOther.posID);
				TXTskill skillTable = character.GetSkill((int)cr.skillType, character.isMirroring).skillTable;
				// Inside this block cr is non-null, so num always ends up as cr.attribute.
				int num = skillTable.attrribute;
				if (cr != null)
				{
					num = cr.attribute;
				}
				if (this.magicShield && (num == 2 || num == 6))
				{
					// For example, damageBase 400 and buffRangeValue 25 take 400*25/100 = 100 off
					// damage; with a null cr nothing changes.
					attrTheOther.aaData.damage -= attrTheOther.aaData.damageBase * (fix64)(long)this.buffRangeValue / (fix64)100L;
				}
				if (this.physicalShield && (num == 1 || num == 5))
				{
					attrTheOther.aaData.damage -= attrTheOther.aaData.damageBase * (fix64)(long)this.buffRangeValue / (fix64)100L;
				}
			}
		}
	}
}
