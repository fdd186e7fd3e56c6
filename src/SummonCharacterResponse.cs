/*
 * Merges the player from parameter 1 into GameData, then reads summon results as int arrays and
 * one int from parameters 2 to 8.
 */
using com.tellaren.legend.net.protocol;

public class SummonCharacterResponse : GResponse
{
	public PPlayer Player;
	public int[] CharacterIds;
	public int[] ItemIds;
	public int[] charlinkIds;
	public int[] itemlinkIds;
	public int linkIndex;
	public int[] itemsNum;
	public int[] equipIds;

	protected override void OnGetData()
	{
		base.OnGetData();
		Player = (SocketResponse.Get(1) as PPlayer);
		GameData.GetInstance().PlayerReplace2(Player);
		// Direct int[] casts throw on another type, unlike the as cast used for Player.
		CharacterIds = ((int[])SocketResponse.GetObject(2));
		ItemIds = ((int[])SocketResponse.GetObject(3));
		charlinkIds = ((int[])SocketResponse.GetObject(4));
		itemlinkIds = ((int[])SocketResponse.GetObject(5));
		linkIndex = SocketResponse.GetInt(6);
		itemsNum = ((int[])SocketResponse.GetObject(7));
		equipIds = ((int[])SocketResponse.GetObject(8));
	}
}
