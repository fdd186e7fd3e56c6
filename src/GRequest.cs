/*
 * Extends LRequest with a socket request whose assignment also copies that request's protocol code
 * into RequestID, keeping the two in step; the value assigned must be non-null.
 */
using Libra.Unity;
using g.net;

public class GRequest : LRequest
{
    private GSocketRequest mSocketRequest = null;

    //远程套接字请求
    public GSocketRequest SocketRequest
    {
        set
        {
            mSocketRequest = value;
            RequestID = mSocketRequest.GetProtocolCode();
        }

        get { return mSocketRequest; }
    }
}
