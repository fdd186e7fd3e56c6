/*
 * Two implicit values, BeforeAction = 0 and AfterAction = 1, naming when a buff result is shown.
 */
namespace legend.battle.logic
{
    public enum ShowBuffResultTime
    {
        BeforeAction,
        AfterAction
    }
}
