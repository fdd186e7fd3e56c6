/**
 * 角色的伤害统计
 */

public class DamageStatistics
{
    /// <summary>
    /// These are plain int counters starting at zero; nothing in this class updates or resets them,
    /// so callers accumulate them.
    /// </summary>
    public int beDamaged;
    public int beDamagedPhysical;
    public int beDamagedMagical;
    public int damgeOutput;
    public int damgePhysicalOutput;
    public int damageMagicalOutput;
    public int healOutput;
    public int shieldProduction;
    public int shieldDamaged;
    public int chaosDamageOnAllies;
}
