/*
 * Its one method returns an IEnumerator, so buff effects from a skill table row and a Buff can be
 * stepped through over time.
 */
using System.Collections;

namespace legend.battle.logic
{
    public interface IBuffArrowProcess
    {
        IEnumerator CreatDelayBuffEffect(g.txt.TXTFactory.TXTskill_list seTable, Buff buff);
    }
}
