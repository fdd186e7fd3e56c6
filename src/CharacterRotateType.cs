/// <summary>
/// How a character turns for a skill (TXTskill.move); shares the value range of AttackerAniType,
/// whose free value 17 it takes.
/// </summary>
public enum CharacterRotateType
{
    /// <summary>
    /// 指挥官: waits before the attack.
    /// </summary>
    Back = 17,
}
