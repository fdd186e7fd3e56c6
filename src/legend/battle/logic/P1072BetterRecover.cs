
/*
 * Adds buffRangeValue to the receiver's skill efficiency as an attribute buff. It sends a display
 * result each time the holder is about to be healed, without changing the heal values itself.
 */
namespace legend.battle.logic
{//Buff
    public class P1072BetterRecover:Buff
    {  
        public P1072BetterRecover():base()
        { 
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            isAttributeBuff = true;
        }

        public override void DoAttribute()
        {
            buffReceiver.cAttribute.value[CharAttrType.SkillEfficient] += buffRangeValue;
        }

        public override void DoBeforeHealAsReceiver(CharacterAttribute healer, CharacterAttribute receiver,
            TempAttributeStruct healStruct, CharacterResult cr, ActionResult ar, Turn turn)
        {
            // This only announces the buff; any stronger healing comes from the skill efficiency
            // stat added above.
            CreateAndSendSimpleDoBuffResult(ar, turn, cr);
        }
    }
}
