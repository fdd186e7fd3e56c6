/*
 * Adds damage when the holder attacks: a simulated slot-0 hit, multiplied by the count of debuffs
 * and abnormal buffs on the character looked up from attrTheOther's position, with the buff result
 * sent once per action.
 */
namespace legend.battle.logic
{
    public class B117DropStoneToWell : Buff
    {
        public B117DropStoneToWell()
            : base()
        {
        }

        public override void SetTriggerType()
        {
            this.triggerType = BuffTriggerType.NoTrigger;
            this.buffTip = "落井下石";
        }

        public override void DoDamageAttributeBuffAsAttacker(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr)
        {
            Character whoHasBuff = this.battleManager.GetCharacter(attrTheOther.posID);
            Character theOther = this.battleManager.GetCharacter(attrWhoHasBuff.posID);

            int n = whoHasBuff.GetCountOfDebuffAndAbnormalBuff();
            if (n > 0)
            {
                int damage = theOther.GetSimulateDamage(whoHasBuff, theOther.GetSkillBySlot(0, theOther.isMirroring));
                // Example: a simulated hit of 50 with 3 counted buffs adds 150.
                attrWhoHasBuff.aaData.damage += (fix64)(damage * n);

                // doAR holds the last ActionResult, so repeat calls within one action send the
                // result only once.
                if (this.doAR != ar)
                {
                    this.doAR = ar;
                    this.CreateAndSendSimpleDoBuffResult(ar, null, cr);
                }
            }
        }
    }
}
