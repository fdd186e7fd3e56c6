namespace legend.util
{
    /// <summary>
    /// The target forms of the skill table's type column that the 3D scene places its attack point by.
    /// The values are those of legend.battle.logic.TargetChooseType: COLUMN and ROW any column or row,
    /// TRACE the front row, ALL every enemy, RANDOM two random enemies, LITTLE two neighbours in the front row.
    /// </summary>
    public enum SkillFas
    {
        COLUMN = 2,
        ROW = 3,
        TRACE = 4,
        ALL = 6,
        RANDOM = 16,
        LITTLE = 19
    }
}
