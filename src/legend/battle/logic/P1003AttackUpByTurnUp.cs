/*
 * When the holder attacks, its attack and intelligence rise by a percentage of Strength and
 * Intelligence that grows with the turn number. The bonus gains one step of stepBuffPercentValue
 * for every buffRangeValue turns, capped at maxBuffPercentValue.
 */
using g.utils;

namespace legend.battle.logic
{
	//{id=1003, name="临敌激昂", description="攻击力会随着行动次数增加而增加，最多+240%。", buff=1620}
	public class P1003AttackUpByTurnUp : Buff
	{
		public P1003AttackUpByTurnUp () : base()
		{
		}
		override public void SetTriggerType ()
		{
		}
		override public void DoAttackAttributeBuffAsAttacker (CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr)
		{
			// Integer division drops partial periods: turn 7 with range 2 gives 3 steps, step 20
			// gives 60 percent, and Strength 100 then adds 60 to attack, subject to the cap.
			int upUuttiplier = attrWhoHasBuff.aaData.turnID / buffRangeValue;
			int divisibleBuffPercentValue = upUuttiplier * stepBuffPercentValue;
			if (divisibleBuffPercentValue > maxBuffPercentValue) {
				divisibleBuffPercentValue = maxBuffPercentValue;
			}
			attrWhoHasBuff.aaData.attack += (fix64)(long)attrWhoHasBuff.value [CharAttrType.Strength] * 
				(fix64)(long)divisibleBuffPercentValue / (fix64)100;
			attrWhoHasBuff.aaData.inte += (fix64)(long)attrWhoHasBuff.value [CharAttrType.Intelligent] * 
				(fix64)(long)divisibleBuffPercentValue / (fix64)100;
		}
	}
}
