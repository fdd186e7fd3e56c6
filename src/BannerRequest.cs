/*
 * Builds a BANNER socket request with no parameters, ready for sending.
 */
using g.net;
using com.tellaren.legend.net.protocol;

public class BannerRequest : GRequest
{
	public BannerRequest(){
		SocketRequest = GSocketRequest.Build(ProtocolID.BANNER);
	}
}
