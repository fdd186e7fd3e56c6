/*
 * Attribute buff that raises the receiver's DodgeLevel by buffRangeValue. When a dodge happens, it
 * counterattacks the attacker for y percent of a simulated hit from the creator's slot-0 skill and
 * adds a result showing the damage.
 */
namespace legend.battle.logic
{
    /// <summary>
    /// TriggeredPassive: 闪避率上升 XYZ，并且反击敌人造成有 Y% 物理攻击伤害
    /// </summary>
    public class P1191DodgeUpAndMakeDamageWhenDodge : Buff
    {

        public P1191DodgeUpAndMakeDamageWhenDodge()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            isAttributeBuff = true;
        }

        public override void DoAttribute()
        {
            // Runs during attribute recomputation because SetTriggerType sets isAttributeBuff.
            buffReceiver.cAttribute.value[CharAttrType.DodgeLevel] += buffRangeValue;
        }

        public override void DoWhenDodge(CharacterResult cr, ActionResult ar, Turn turn)
        {
            int trueDamage = buffCreator.GetSimulateDamage(whoIsAttacking, buffCreator.GetSkillBySlot(0, buffCreator.isMirroring));
            // Integer math truncates: a simulated 157 with y 50 yields 78.
            trueDamage = trueDamage * y / 100;
            buffCreator.BuffAttack(whoIsAttacking, trueDamage, ar, turn, AttributeType.Buff);
            DoBuffResult dbr = CreateDoBuffResult(buffCreator, whoIsAttacking, trueDamage, cr, true);
            // Read after BuffAttack, so it reflects whether the counter killed the attacker.
            dbr.isDead = whoIsAttacking.IsDead;
            dbr.buff.buffTipApp = "-" + trueDamage;
            ar.buffResultAfterHitList.Add(dbr);
        }
    }
}
