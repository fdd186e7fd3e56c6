/*
 * When created, checks whether the creator holds its side's leader slot. If so, it reports itself
 * and places a BuffSignData mark on each living teammate. As attackers, marked characters deal
 * buffRangeValue percent of base damage more. As defenders, they cut the attacker's damage by the
 * same amount.
 */
using System.Collections.Generic;
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1011LeaderShip : Buff
	{
        public P1011LeaderShip()
		{
		}

        public override void SetTriggerType()
		{
            triggerType = BuffTriggerType.NoTrigger;
            presentAddBuffWhenTurnStart = true;
		}

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            base.DoWhenCreated(cr, ar, turn);

            int leaderPos = battleManager.selfLeaderIndex;

            // Positions at or above NUMBER_OF_CAMP belong to the enemy side, so the check uses the
            // enemy leader index there.
            if (buffCreator.PosID >= GlobalConstant.NUMBER_OF_CAMP)
            {
                leaderPos = battleManager.enemyLeaderIndex;
            }

            // Only a copy held by the leader hands out marks. On any other creator this hook only
            // runs the base creation step.
            if (buffCreator.PosID == leaderPos)
            {
                CreateAndSendSimpleDoBuffResult(ar, turn, cr);

                List<Character> charList = battleManager.GetCharacterList();
                foreach (Character c in charList)
                {
                    // Dead characters and characters on the other team get no mark.
                    if (!c.IsDead && c.IsSameTeam(buffCreator))
                    {
                        CreateBuffSignDataOn(c);
                    }
                }
            }
        }

        public override void DoBuffSignDataDamageAttributeBuffAsAttacker(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr, ActionResult ar, BuffSignData data, CharacterResult cr)
        {
            // For example, a damageBase of 300 with a range of 10 adds 30.
            attackerAttr.aaData.damage += attackerAttr.aaData.damageBase * buffRangeValue / 100;
        }

        public override void DoBuffSignDataDamageAttributeBuffAsDefender(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr, ActionResult ar, BuffSignData data, Turn turn, fix64 sumLimit)
        {
            // When the marked character defends, this lowers the incoming attacker's damage by the
            // same percentage.
            attackerAttr.aaData.damage -= attackerAttr.aaData.damageBase * buffRangeValue / 100;
        }
	}
}
