/// <summary>
/// Position ids that stand for a whole side: BattleManager.GetAliveMembers counts the living
/// members of the side a position is on (slots 0-5 self, 6-11 enemy).
/// </summary>
public class SkillDistanceType
{
    /// <summary>
    /// The whole enemy side.
    /// </summary>
    public const int All = 6;
}
