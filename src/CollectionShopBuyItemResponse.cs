/*
 * Parses a collection shop purchase: slot 1 is a flag kept in needFresh and slot 2 the updated
 * PPlayer, stored only in Player and not checked for null.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;

/// <summary>
/// ColletionShopBuyItem response Time 2014-11-13  15:49
/// </summary>
public class CollectionShopBuyItemResponse:GResponse
{
	public PPlayer Player;
	public bool needFresh;
	public CollectionShopBuyItemResponse()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
		needFresh=SocketResponse.GetBool(1);
		Player=SocketResponse.Get(2) as PPlayer;
	}
}
