/// <summary>
/// Shared integer constants.
/// </summary>
public class ConstantInt
{
    /// <summary>
    /// The four active skill slots of a character (TXTcharacter skill_1 to skill_4).
    /// </summary>
    public const int SkillIndex_1 = 1;
    public const int SkillIndex_2 = 2;
    public const int SkillIndex_3 = 3;
    public const int SkillIndex_4 = 4;
}
