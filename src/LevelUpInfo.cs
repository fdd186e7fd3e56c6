/// <summary>
/// Level and energy values before and after a level-up.
/// </summary>
public class LevelUpInfo
{
    public int prevLv { get; set; }

    public int nextLv { get; set; }

    public int prevEnergy { get; set; }

    public int nextEnergy { get; set; }
}
