/*
 * Two implicit values, Beaten = 0 and Healed = 1; adding a member before them would change those
 * numbers.
 */
namespace legend.battle.logic
{
    public enum TargetAniType
    {
        Beaten,
        Healed
    }
}
