/*
 * At each turn start, goes through the characters on the creator's side. It strips non-permanent
 * debuffs from the first living ally that has any, then stops. Within that ally, only the debuffs
 * under the first buff type key that yields a removal are stripped, and one result is reported.
 */
using System.Collections.Generic;
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1032Purify : Buff
	{
		public P1032Purify ()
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
                // Two positions are on the same side when dividing by NUMBER_OF_CAMP gives the
                // same quotient.
                if (c.PosID / GlobalConstant.NUMBER_OF_CAMP == buffCreator.PosID / GlobalConstant.NUMBER_OF_CAMP && !c.IsDead)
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
                            if (buff.isDebuff() == true && buff.isPermernent == false)
                            {
                                c.RemoveBuff(buff, ar, cr, turn);
                                isRemoved = true;
                            }
                        }

                        // Stops after the first key that had a removal, so debuffs under other
                        // keys stay.
                        if (isRemoved)
                        {
                            CreateAndSendSimpleDoBuffResult(ar, turn, cr);
                            break;
                        }
                    }

                    // Stops after the first ally that had a removal, so other allies keep their
                    // debuffs this turn.
                    if (isRemoved)
                    {
                        break;
                    }
                }
            }
        }
	}

}
