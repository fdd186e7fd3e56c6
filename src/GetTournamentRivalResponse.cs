/*
 * Reads a tournament rival's actor content, player record, score and rank from response parameters
 * 1 to 4 into public fields, without touching GameData.
 */
using com.tellaren.legend.net.protocol;

public class GetTournamentRivalResponse : GResponse
{
	public PActorContent PActorContent;
	public PPlayer Player;
	public int RivalScore;
	public int RivalRank;

	protected override void OnGetData()
	{
		base.OnGetData();
		PActorContent = (SocketResponse.Get(1) as PActorContent);
		Player = (SocketResponse.Get(2) as PPlayer);
		RivalScore = SocketResponse.GetInt(3);
		RivalRank = SocketResponse.GetInt(4);
	}
}
