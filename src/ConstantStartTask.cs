/// <summary>
/// Start (seven-day) task constants. PStartTask.reward is a bit mask of the days already rewarded.
/// </summary>
public class ConstantStartTask
{
    public const int StartTaskNoReward = 0;
}
