// Stand-in for the game server's tournament and arena records of the one player: the tournament record and the
// tournament battles fought, with their reports and replays.
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;

namespace Servers
{
	internal sealed partial class PlayerState
	{
		/// <summary>The player's tournament record (1106), kept from one request to the next.</summary>
		internal PTournament TournamentRecord;

		/// <summary>The tournament battle being fought: the rival, the player's team and the battle's seed.</summary>
		internal PActorContent TournamentRival;
		internal PBattleFormation TournamentTeam;
		internal int TournamentSeed;

		/// <summary>The player's tournament battles (1046), and each one's two sides for its replay, by battle id.</summary>
		internal readonly List<PArenaBattleReport> Reports = new List<PArenaBattleReport>();
		internal readonly Dictionary<string, sbyte[]> Replays = new Dictionary<string, sbyte[]>();
	}
}
