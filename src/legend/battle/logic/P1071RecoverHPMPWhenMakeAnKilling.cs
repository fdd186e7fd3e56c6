
/*
 * On each kill, heals the killer and restores its MP by the same flat buffRangeValue. It then
 * records a simple display result and an after-hit result with a plus tip.
 */
namespace legend.battle.logic
{//Buff
    public class P1071RecoverHPMPWhenMakeAnKilling:Buff
    {  
      
        public P1071RecoverHPMPWhenMakeAnKilling():base()
        { 
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.WhenKillSomeOne;
        }
      
        public override void DoWhenKillSomeone(CharacterResult cr, ActionResult ar, Turn turn)
        {
            whoIsAttacking.Heal(whoIsAttacking, buffRangeValue, ar, cr, turn);
            whoIsAttacking.RecoverMP(buffRangeValue); 

            CreateAndSendSimpleDoBuffResult(ar, turn, cr);
            DoBuffResult r = CreateDoBuffResult(whoIsAttacking, whoIsAttacking, buffRangeValue, cr,true);
            // The tip shows the configured amount, not the value Heal returns.
            r.buff.buffTipApp = "+" + buffRangeValue;
            ar.buffResultAfterHitList.Add(r);  
        }
    }
}
