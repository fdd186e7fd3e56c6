/*
 * At each turn start, goes through the characters on the opposing side. It strips non-permanent
 * good buffs from the first living enemy that has any, then stops. Within that enemy, only the
 * good buffs under the first buff type key that yields a removal are stripped, and one result is
 * reported.
 */
using System.Collections.Generic;
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1033WipoffBuff : Buff
	{
		public P1033WipoffBuff ()
		{
		}

		public override void SetTriggerType ()
		{
            triggerType = BuffTriggerType.EveryTurn;
		}

        public override void DoBeforeTurn(CharacterResult cr, ActionResult ar, Turn turn)
        {
            BattleManager battleManager = turn.GetBattleManager();

            List<Character> charList = battleManager.GetCharacterList();

            foreach(Character c in charList)
            {
                // Two positions are on different sides when dividing by NUMBER_OF_CAMP gives
                // different quotients.
                if (c.PosID / GlobalConstant.NUMBER_OF_CAMP != buffCreator.PosID / GlobalConstant.NUMBER_OF_CAMP && !c.IsDead)
                {
                    bool isRemoved = false;

                    // The keys are copied into a list first, so changes to buffDicList during
                    // removal do not break the loop over keys.
                    List<BuffType> keyList = ToListUtil.ToList(c.buffDicList.Keys);
                    foreach (BuffType key in keyList)
                    {
                        List<Buff> buffList = c.buffDicList[key];
                        // Walks the list backwards, so if an entry is removed from this list, the
                        // entries still to be visited keep their indexes.
                        for (int k = buffList.Count - 1; k >= 0; k--)
                        {
                            Buff buff = buffList[k];
                            if (buff.isGoodBuff() == true && buff.isPermernent == false)
                            {
                                c.RemoveBuff(buff, ar, cr, turn);
                                isRemoved = true;
                            }
                        }

                        // Stops after the first key that had a removal, so good buffs under other
                        // keys stay.
                        if (isRemoved)
                        {
                            CreateAndSendSimpleDoBuffResult(ar, turn, cr);
                            break;
                        }
                    }

                    // Stops after the first enemy that had a removal, so other enemies keep their
                    // buffs this turn.
                    if (isRemoved)
                    {
                        break;
                    }
                }
            }
        }
	}

}
