// Stand-in for the game server's handlers of the player panel and the battle resume: CheckBattleValid (1084)
// answers from the battles the server started and has had checked.
using g.net;

namespace Servers
{
	internal static partial class Replies
	{
		static partial void RegisterPlayer()
		{
			On((sv, r) => S(sv.State.IsUnfinishedBattle(r.GetString(0))), 1084);
		}
	}
}
