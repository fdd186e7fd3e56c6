/*
 * Redirects part of an incoming hit to the holder's left and right neighbours. In the defender
 * damage phase, the attacker hits each neighbour whose HP exceeds the attacker's current damage
 * for 10 percent of that damage, using the skill's attribute. The damage left for the holder drops
 * by the same amount each time.
 */
using System.Collections.Generic;
using static g.txt.TXTFactory;

namespace legend.battle.logic
{//Buff
    public class P1050ShareDamageToAlies:Buff
    {  
        public P1050ShareDamageToAlies():base()
        { 
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoDamageAttributeBuffAsDefender(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther,
               ActionResult ar, CharacterResult cr, Turn turn)
        {
            Character buffHolder = battleManager.GetCharacter(attrWhoHasBuff.posID);
            Character otherCharacter = battleManager.GetCharacter(attrTheOther.posID);

            List<Character> leftAndRightAllies = battleManager.GetLeftRightAlliesList(attrWhoHasBuff.posID);
            // If the neighbour list is empty, nothing is shared and no display result is sent.
            if (leftAndRightAllies.Count > 0)
            {
                CreateAndSendSimpleDoBuffResult(ar, turn, cr);
                // The share is computed once, before any reduction, e.g. 500 gives 50 per
                // neighbour, so two qualifying neighbours bring the holder's damage to 400.
                fix64 shareDamageValue = attrTheOther.aaData.damage * 10 / 100;
                int shareDamage = (int)shareDamageValue;
                foreach (Character chara in leftAndRightAllies)
                {
                    // The HP check uses the damage as already lowered by earlier neighbours in
                    // this loop.
                    if (chara.cAttribute.HP > attrTheOther.aaData.damage)
                    {
                        TXTskill tSkill = otherCharacter.GetSkill((int)cr.skillType, otherCharacter.isMirroring).skillTable;
                        buffAttackAttributeType = (AttributeType)tSkill.attrribute;
                        otherCharacter.BuffAttack(chara, shareDamage,ar, turn, buffAttackAttributeType);    
                        DoBuffResult r = CreateDoBuffResult(otherCharacter, chara, shareDamage, cr, true);
                        r.buff.buffTipApp = "-" + shareDamage;
                        r.isDead = chara.IsDead;
                        if (ar != null) ar.buffResultAfterHitList.Add(r);  
                        attrTheOther.aaData.damage -= shareDamage;
                        // damageBase is reset to the lowered damage, so any later modifier that
                        // reads damageBase in this hit works from the reduced figure.
                        attrTheOther.aaData.damageBase = attrTheOther.aaData.damage;
                    }
                }
            }
        }
    }
}
