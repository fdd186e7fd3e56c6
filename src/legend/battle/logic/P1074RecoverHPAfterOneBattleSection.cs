
/*
 * On the first turn of every battle section after the first, heals the holder by buffRangeValue
 * percent of max HP. It builds a separate recovery buff only to produce a start-of-turn result
 * that carries the healed amount as a plus tip, then sends its own display result.
 */
namespace legend.battle.logic
{//Buff
    public class P1074RecoverHPAfterOneBattleSection:Buff
    {  
      
        public P1074RecoverHPAfterOneBattleSection():base()
        { 
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.EveryTurn;
        }
      
        public override void DoBeforeTurn(CharacterResult cr, ActionResult ar, Turn turn)
        {
            // e.g. section 2, turn 1 heals, while section 1 or any later turn does nothing.
            if (turn.turnID == 1 && battleManager.Section>1)
            {                
                int realResumeHP = (int)((fix64)buffReceiver.cAttribute.value[CharAttrType.MaxHP] * buffRangeValue / 100);
                // The tip below uses the amount Heal returns, not the requested amount.
                realResumeHP = buffReceiver.Heal(buffReceiver, realResumeHP, ar, cr, turn);                
                Buff buff = BuffFactory.GetInstance().CreateBuff(BuffType.AttributeRecoveryEveryTurnStart);
                // The helper buff is configured by hand because it is never attached to anyone; it
                // only builds the result.
                buff.SetTriggerType();
                buff.buffCreator = buffReceiver;
                buff.buffReceiver = buffReceiver;             
                buff.buffTipApp = "+" + realResumeHP;
                DoBuffResult doBuffResult = buff.CreateDoBuffResult(buff.buffCreator, buff.buffReceiver, realResumeHP, cr,true);                
                turn.AddBuffResultAtStart(doBuffResult);           
                CreateAndSendSimpleDoBuffResult(ar, turn, cr); 
               
            }
        }
    }
}
