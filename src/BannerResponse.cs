/*
 * Reads banner data: when the response has more than one parameter, slot 1's string goes to
 * GameData.bannerJson and its value to refreshTime.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;

/// <summary>
/// Banner response
/// </summary>
public class BannerResponse:GResponse
{
	public PDownloadParams DownloadParams;
    public int refreshTime;
	public BannerResponse()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
		// With one parameter or fewer nothing is read, so DownloadParams stays null and
		// refreshTime stays 0.
		if(SocketResponse.ParamsLength()>1)
		{
			DownloadParams=SocketResponse.Get(1) as PDownloadParams;
			GameData.GetInstance().bannerJson=DownloadParams.stringValue;
            refreshTime = DownloadParams.value;
			UnityEngine.Debug.Log("banner json "+DownloadParams.stringValue);
		}
	}
}
