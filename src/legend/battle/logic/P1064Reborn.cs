
/*
 * Revives the holder at turn start. DoAttribute flags the holder as having a reborn skill. If the
 * holder is dead, the before-turn hook clears the dead flag, zeroes HP and heals it for
 * buffRangeValue percent of max HP.
 */
namespace legend.battle.logic
{//Buff
    public class P1064Reborn:Buff
    {  
      
        public P1064Reborn():base()
        { 
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.EveryTurn;
            isAttributeBuff = true;
            presentRebornWhenTurnStart = true;
        }
      
        public override void DoAttribute()
        {   
            buffReceiver.cAttribute.HasRebornSkill = true;
        }

        public override void DoRebornBeforeTurn(CharacterResult cr, ActionResult ar, Turn turn)
        {
            if(buffReceiver.IsDead)
            {   
                buffReceiver.IsDead = false;                
                // Heal adds to current HP, so zeroing it first makes the revived HP come from the
                // heal alone, e.g. max HP 1000 at 30 requests 300.
                buffReceiver.cAttribute.HP = 0;//make sure the hp starts from zero  
                int realResumeHP = buffReceiver.Heal(buffReceiver, (int)((fix64)buffReceiver.cAttribute.value[CharAttrType.MaxHP] * buffRangeValue / 100), ar, cr, turn);                          
                CreateAndSendSimpleDoBuffResult(ar, turn, cr);                                    
            }
        }
    }
}
