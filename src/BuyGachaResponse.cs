/*
 * Parses a gacha purchase: the player in slot 1 goes to GameData first, then slots 2 to 5, 7 and 8
 * are read as int arrays, slot 6 as linkIndex and slot 9 as PGifts.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;



public class BuyGachaResponse:GResponse
{
	public PPlayer Player;
    public int[] CharacterIds;
    public int[] ItemIds;
	public int[] charlinkIds;
	public int[] itemlinkIds;
	public int linkIndex;
	public int[] itemsNum;
    public int[] equipIds;
    public PGifts Gift;
	public BuyGachaResponse()
	{
		
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
		Player=SocketResponse.Get(1) as PPlayer;
		GameData.GetInstance().PlayerReplace2(Player);
		// These are direct casts rather than as, so a slot holding another type throws
		// InvalidCastException instead of yielding null.
		this.CharacterIds=(int[])SocketResponse.GetObject(2);
		this.ItemIds=(int[])SocketResponse.GetObject(3);
		charlinkIds=(int[])SocketResponse.GetObject(4);
		itemlinkIds=(int[])SocketResponse.GetObject(5);
		linkIndex=SocketResponse.GetInt(6);
		itemsNum=(int[])SocketResponse.GetObject(7);
        equipIds = (int[])SocketResponse.GetObject(8);
        Gift = (PGifts)SocketResponse.GetObject(9);
	}
}
