/*
 * Reads the announcement only when the response has more than one parameter, storing its JSON in
 * GameData and its value as refreshTime.
 */
using com.tellaren.legend.net.protocol;
using UnityEngine;

public class SystemAnnouncementResponse : GResponse
{
	public PDownloadParams DownloadParams;
    public int refreshTime;

    protected override void OnGetData()
	{
		base.OnGetData();
		if (SocketResponse.ParamsLength() > 1)
		{
			DownloadParams = (SocketResponse.Get(1) as PDownloadParams);
			    GameData.GetInstance ().announcementJson = DownloadParams.stringValue;
                refreshTime = DownloadParams.value;
                Debug.Log("json " + DownloadParams.stringValue);
		}
    }
}
