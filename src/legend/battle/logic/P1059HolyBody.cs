/*
 * At the start of each turn, strips every non-permanent debuff or abnormal status from the holder
 * if it is alive. It sends a single display result only when at least one buff was removed.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{//Buff
    public class P1059HolyBody:Buff
    {  
        public P1059HolyBody():base()
        { 
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.EveryTurn;
        }
      
        public override void DoBeforeTurn(CharacterResult cr, ActionResult ar, Turn turn)
        {
            Character buffHolder = buffReceiver;

            if (!buffHolder.IsDead)
            {
                // The keys are copied to a list first so that RemoveBuff can change the dictionary
                // without breaking the outer loop.
                List<BuffType> buffTypes = ToListUtil.ToList<BuffType>(buffHolder.buffDicList.Keys);
                bool removed = false;
                foreach (BuffType bufftype in buffTypes)
                {
                    List<Buff> buffList = buffHolder.buffDicList[bufftype];
                    
                    // The list is walked backwards so that removing an entry does not shift the
                    // indices still to be visited.
                    for(int i=buffList.Count-1;i>=0;--i)
                    {
                        Buff buff = buffList[i];
                        if ((buff.isDebuff() || buff.isAbnormalBuff()) &&
                            !buff.isPermernent)
                        {                     
                            buffHolder.RemoveBuff(buff, ar, cr, turn);
                            removed = true;
                        }
                    }
                }
                // A turn with nothing to cleanse stays silent.
                if (removed)
                {
                    CreateAndSendSimpleDoBuffResult(ar, turn, cr);
                }
            }
        }

    }
}
