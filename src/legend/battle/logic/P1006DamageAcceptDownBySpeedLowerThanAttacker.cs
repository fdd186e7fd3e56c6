/*
 * When the holder is hit, it cuts incoming damage by stepBuffPercentValue percent of the base
 * damage for every buffRangeValue points the attacker's speed exceeds the holder's. It sends one
 * display result per action.
 */
using g.utils;

namespace legend.battle.logic
{
	//{id=1006, name="虚空步伐", description="自身的速度比对方低，每多(10)点速度，攻击伤害免疫+2%。", buff=1642}
	public class P1006DamageAcceptDownBySpeedLowerThanAttacker : Buff
	{
		public P1006DamageAcceptDownBySpeedLowerThanAttacker () : base()
		{
		}
		override public void SetTriggerType ()
		{
		}
		override public void DoDamageAttributeBuffAsDefender (CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr, Turn turn)
		{
            fix64 speedLower = attrTheOther.aaData.speed - attrWhoHasBuff.aaData.speed;
            if (speedLower > (fix64)0) {
                // The cut is based on damageBase, not the current damage: a speed lead of 20 with
                // range 10 and step 2 removes 4 percent, so a damageBase of 500 takes 20 off the
                // damage.
                attrTheOther.aaData.damage -= attrTheOther.aaData.damageBase * 
                    (speedLower / (fix64)buffRangeValue * (fix64)stepBuffPercentValue / (fix64)100);

                // Sends the display result only for the first hit of each action.
                if (doAR != ar) {
                    doAR = ar;
                    CreateAndSendSimpleDoBuffResult(ar, null, cr);
                }
            }
		}
	}
}
