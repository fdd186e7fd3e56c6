/*
 * Raises the holder's damage by buffRangeValue percent of base damage when the previous order came
 * from a character on the holder's own side. No result is reported.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
    public class P1045JointAttack : Buff
	{
		public P1045JointAttack ()
		{
		}

		public override void SetTriggerType ()
		{
            triggerType = BuffTriggerType.NoTrigger;         
		}

        public override void DoDamageAttributeBuffAsAttacker(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr)
        {
            // -1 means there was no previous order, so nothing is added.
            if (attrWhoHasBuff.aaData.lastOrderCharID != -1)
            {
                // The sides match when both positions give the same quotient when divided by
                // NUMBER_OF_CAMP.
                if (attrWhoHasBuff.aaData.lastOrderCharID / GlobalConstant.NUMBER_OF_CAMP == attrWhoHasBuff.posID / GlobalConstant.NUMBER_OF_CAMP)
                {
                    attrWhoHasBuff.aaData.damage += attrWhoHasBuff.aaData.damageBase * buffRangeValue / 100;
                }
            }
        }
	}

}
