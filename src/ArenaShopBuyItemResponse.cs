/*
 * Parses an arena shop purchase: slot 1 is a flag kept in isObsolete and slot 2 the updated
 * PPlayer, which is not passed to GameData here.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;

/// <summary>
/// ArenaShopBuyItem response Time 2014-11-13  18:07
/// </summary>
public class ArenaShopBuyItemResponse:GResponse
{
	public PPlayer Player;
	public bool isObsolete;
	public ArenaShopBuyItemResponse ()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
		// An empty slot 2 is only logged as an error, and parsing continues with Player ending up
		// null.
		if(SocketResponse.Get(2)==null)
		{
			UnityEngine.Debug.LogError("null");
		}
		isObsolete=SocketResponse.GetBool(1);
		Player=SocketResponse.Get(2) as PPlayer;
	}
}
