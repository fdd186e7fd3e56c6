/*
 * Builds request 1065 with a PDownloadParams whose value is UserData's
 * lastRefreshAnnouncementTime, read when the request is constructed.
 */
using g;
using g.net;
using g.utils;
using com.tellaren.legend.net.protocol;


/// <summary>
/// System announcement request Time 2014-10-25  14:00
/// </summary>
public class SystemAnnouncementRequest:GRequest
{
	
	public SystemAnnouncementRequest ()
	{
		PDownloadParams pDownParams=new PDownloadParams();
		pDownParams.value=UserData.GetInstance().lastRefreshAnnouncementTime;
		//请求操作码
		SocketRequest=GSocketRequest.Build(1065,pDownParams);
	}
}
