/// <summary>
/// Game's Parry Track Events Define Sheet
/// </summary>
public class PartyTrackEvents
{
    /// <summary>
    /// 教学
    /// </summary>
    public const int Tutorial = 71546;

    /// <summary>
    /// 第一次登录
    /// </summary>
    public const int Login = 71547;

    /// <summary>
    /// 关卡1-1（1-10）
    /// </summary>
    public const int Stage1_1 = 71548;

    /// <summary>
    /// 关卡1-8（1-10)
    /// </summary>
    public const int Stage1_8 = 71549;

    /// <summary>
    /// 关卡2-1（11-20）
    /// </summary>
    public const int Stage2_1 = 71550;

    /// <summary>
    /// 关卡2-8（11-20）
    /// </summary>
    public const int Stage2_8 = 71551;

    /// <summary>
    /// 关卡3-1（21-30）
    /// </summary>
    public const int Stage3_1 = 71552;

    /// <summary>
    /// 关卡3-8（21-30）
    /// </summary>
    public const int Stage3_8 = 71553;

    /// <summary>
    /// 关卡4-1（31-40）
    /// </summary>
    public const int Stage4_1 = 71554;

    /// <summary>
    /// 关卡4-8（31-40）
    /// </summary>
    public const int Stage4_8 = 71555;

    /// <summary>
    /// 关卡5-1（41-50）
    /// </summary>
    public const int Stage5_1 = 71556;

    /// <summary>
    /// 关卡5-8（41-50）
    /// </summary>
    public const int Stage5_8 = 71557;
}
