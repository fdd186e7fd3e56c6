/*
 * Declares a single callback that takes a OneTimeResult, two ints named times and index, and an
 * ActionResult.
 */
namespace legend.battle.logic
{
    public interface IHitProcess
    {
        void OnHitProcessRange(OneTimeResult otr, int times, int index, ActionResult ar);
    }
}
