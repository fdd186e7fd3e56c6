// Stand-in for the game server's record of the battles it started (ids "battle1", "battle2"...) and those whose
// result the battle-check server has had: an unfinished battle is one started and not yet checked; and the player's
// data-transfer password.
using System.Collections.Generic;

namespace Servers
{
	internal sealed partial class PlayerState
	{
		internal readonly HashSet<string> CheckedBattles = new HashSet<string>();
		internal string Password;

		/// <summary>The battle check (2933) has had this battle's result.</summary>
		internal void BattleCheckedId(string battleId)
		{
			lock (Sync)
			{
				if (battleId != null)
				{
					CheckedBattles.Add(battleId);
				}
			}
		}

		/// <summary>A battle this server started (Replies.Battle numbers them) and whose result it has not had.</summary>
		internal bool IsUnfinishedBattle(string battleId)
		{
			int n;
			return battleId != null && battleId.StartsWith("battle") && int.TryParse(battleId.Substring(6), out n)
				&& n >= 1 && n <= BattleCount && !CheckedBattles.Contains(battleId);
		}
	}
}
