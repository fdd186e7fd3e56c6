/*
 * Scales the holder's stats with lost HP. For each buffRangeValue percent of HP missing, it adds
 * stepBuffPercentValue percent of Strength and Intelligence when attacking. When defending, it
 * adds the same percentage of Defence and Resistence instead. Both hooks compute the percentage
 * the same way, and neither applies a cap.
 */
using g.utils;

namespace legend.battle.logic
{
	//{id=1004, name="伤残激昂", description="自身的HP损失越多，自身的攻击和防御就会变高。", buff=1627}
	public class P1004AttackDefenceUpByHpDown : Buff
	{
		public P1004AttackDefenceUpByHpDown () : base()
		{
		}
		override public void SetTriggerType ()
		{
		}
		override public void DoAttackAttributeBuffAsAttacker (CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr)
		{
			// HP 300 of MaxHP 1000 gives 100 - 30 = 70 percent lost; with range 10 and step 5 that
			// is 7 * 5 = 35 percent, so Strength 200 adds 70 attack.
			int hpPercent = 100 - attrWhoHasBuff.HP * 100 / attrWhoHasBuff.value [CharAttrType.MaxHP];
			int divisibleBuffPercentValue = hpPercent / buffRangeValue * stepBuffPercentValue;
			attrWhoHasBuff.aaData.attack += (fix64)(long)attrWhoHasBuff.value [CharAttrType.Strength] * 
				(fix64)(long)divisibleBuffPercentValue / (fix64)100;
			attrWhoHasBuff.aaData.inte += (fix64)(long)attrWhoHasBuff.value [CharAttrType.Intelligent] * 
				(fix64)(long)divisibleBuffPercentValue / (fix64)100;
		}
		override public void DoAttackAttributeBuffAsDefender (CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther)
		{
			// The same step calculation as the attacker side; HP 305 of 1000 still counts as 70
			// percent lost because HP * 100 / MaxHP truncates to 30.
			int hpPercent = 100 - attrWhoHasBuff.HP * 100 / attrWhoHasBuff.value [CharAttrType.MaxHP];
			int divisibleBuffPercentValue = hpPercent / buffRangeValue * stepBuffPercentValue;
			attrWhoHasBuff.aaData.defence += (fix64)(long)attrWhoHasBuff.value [CharAttrType.Defence] * 
				(fix64)(long)divisibleBuffPercentValue / (fix64)100;
			attrWhoHasBuff.aaData.resistance += (fix64)(long)attrWhoHasBuff.value [CharAttrType.Resistence] * 
				(fix64)(long)divisibleBuffPercentValue / (fix64)100;
		}
	}
}
