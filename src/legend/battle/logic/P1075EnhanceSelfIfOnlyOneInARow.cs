/*
 * Strengthens the holder when no other living character shares its row. Rows are positions grouped
 * in threes by integer division of PosID by 3. With the row otherwise empty, outgoing damage gains
 * and incoming damage loses buffRangeValue percent of the relevant base damage.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{//Buff
    public class P1075EnhanceSelfIfOnlyOneInARow:Buff
    {  
      
        public P1075EnhanceSelfIfOnlyOneInARow():base()
        { 
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoDamageAttributeBuffAsAttacker(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther,
               ActionResult ar, CharacterResult cr)
        {
            //最多只有自己时
            //attrTheOther是被攻击者
            //the criteria is in the same raw

            int count = 0;
            List<Character> chList = battleManager.GetCharacterList();
            foreach (Character ch in chList)
            {
                // e.g. positions 3, 4 and 5 form one row, so any living character at 4 blocks the
                // bonus for a holder at 5.
                if(!ch.IsDead && ch.PosID != buffReceiver.PosID
                    && buffReceiver.PosID/3 == ch.PosID/3)
                {
                    count++;
                }
            }
            // The count ignores the holder itself, so zero means it stands alone.
            if(count==0)
            {
                attrWhoHasBuff.aaData.damage += attrWhoHasBuff.aaData.damageBase * buffRangeValue / 100;
            }
        }

        /// <summary>
        /// The same row count is repeated on defence, so either bonus applies only while the row is
        /// otherwise empty at the moment of the hit.
        /// </summary>
        public override void DoDamageAttributeBuffAsDefender(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther,
               ActionResult ar, CharacterResult cr, Turn turn)
        {
            int count = 0;
            List<Character> chList = battleManager.GetCharacterList();
            foreach (Character ch in chList)
            {
                if (!ch.IsDead && ch.PosID != buffReceiver.PosID
                    && buffReceiver.PosID / 3 == ch.PosID / 3)
                {
                    count++;
                }
            }
            if (count == 0)
            {
                // The cut is taken from the attacker's base damage, e.g. base 300 at 10 removes
                // 30.
                attrTheOther.aaData.damage -= attrTheOther.aaData.damageBase * buffRangeValue / 100;
            }          
        }
    }
}
