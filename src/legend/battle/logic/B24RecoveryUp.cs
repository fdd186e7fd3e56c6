/*
 * Heal-over-time buff triggered after actions: it stores the creator's Intelligent when created
 * and, after any action whose order is a normal attack, heals the receiver by a formula of
 * buffRangeValue and that stored value.
 */
using g.formula;
using g.txt;

namespace legend.battle.logic
{
    public class B24RecoveryUp : Buff
    {
        int intel;

        public B24RecoveryUp()
            : base()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.EveryTurnAfterAction;     //持续性Buff
            buffTip = "回";
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            base.DoWhenCreated(cr, ar, turn);
            // This is a snapshot, so later changes to the creator's Intelligent do not alter the
            // heal.
            intel = this.buffCreator.cAttribute.value[CharAttrType.Intelligent];
        }

        public override void DoAfterAction(CharacterResult cr, ActionResult ar, Turn turn)
        {
            if (ar.order != null && ar.order.orderType == OrderType.NormalAttack)
            {
                int addValue = GFormula.runIntFormula(ConstantData.Frm_Skill_Healing, buffRangeValue, intel);
                buffReceiver.Heal(buffReceiver, addValue, ar, cr, turn);
                // The displayed number is the formula result addValue, not Heal's return value.
                DoBuffResult tmpDoBuffResult = CreateDoBuffResult(buffReceiver, buffReceiver, addValue, cr, true);
                tmpDoBuffResult.buff.buffTipApp = "+" + addValue;
                ar.buffResultAfterHitList.Add(tmpDoBuffResult);
            }
        }
    }
}
