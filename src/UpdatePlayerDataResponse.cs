/*
 * Merges the player from parameter 1 into GameData when one is already loaded and flags
 * achievements in state 1; CheckItems always runs.
 */
using com.tellaren.legend.net.protocol;

public class UpdatePlayerDataResponse : GResponse
{
	public PPlayer Player;
	public bool isAchievementFinish;

	protected override void OnGetData()
	{
		base.OnGetData();
		Player = (SocketResponse.Get(1) as PPlayer);
		if (GameData.GetInstance().Player != null)
		{
			isAchievementFinish = false;
			GameData.GetInstance().PlayerReplace2(Player);
			if (GameData.GetInstance().Player.achievements != null)
			{
				foreach (PAchievement achievement in GameData.GetInstance().Player.achievements)
				{
					// With states 0, 1, 0 both flags become true; this method sets the GameData
					// flag but never clears it.
					if (achievement.state == 1)
					{
						GameData.GetInstance().isHasAchievementFinish = true;
						isAchievementFinish = true;
					}
				}
			}
		}
		GameData.GetInstance().CheckItems();
	}
}
