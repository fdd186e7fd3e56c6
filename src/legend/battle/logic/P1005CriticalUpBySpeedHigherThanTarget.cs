/*
 * When the holder attacks, it adds critical chance for every buffRangeValue points its speed
 * exceeds the target's, at stepBuffPercentValue per step. It also sends one display result per
 * action.
 */
using g.utils;

namespace legend.battle.logic
{
	//{id=1005, name="侦察眼", description="自身的速度比对方高，每多(10)点速度，暴击+2%。", buff=1637}
	public class P1005CriticalUpBySpeedHigherThanTarget : Buff
	{
        public P1005CriticalUpBySpeedHigherThanTarget () : base()
		{
		}
		override public void SetTriggerType ()
		{
		}
		override public void DoAttackAttributeBuffAsAttacker (CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr)
		{
            fix64 speedHigher = attrWhoHasBuff.aaData.speed - attrTheOther.aaData.speed;
            if ( speedHigher > (fix64)0) {
                // The division is fixed-point, so partial steps count: a speed lead of 15 with
                // range 10 and step 2 adds 3 critical, not 2.
                attrWhoHasBuff.aaData.critical += speedHigher / (fix64)buffRangeValue * (fix64)stepBuffPercentValue;
                // doAR holds the last action already shown, so the display result is sent at most
                // once per action.
                if (doAR != ar) {
                    doAR = ar;
                    CreateAndSendSimpleDoBuffResult(ar, null, cr);
                }
            }
		}
	}
}
