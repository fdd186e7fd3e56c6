/*
 * Adds nothing to the base GResponse handling and reads no parameters.
 */
using com.tellaren.legend.net.protocol;

public class TournamentWeekRewardResponse : GResponse
{
	protected override void OnGetData()
	{
		base.OnGetData();
	}
}
