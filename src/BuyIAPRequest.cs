/// <summary>
/// Builds a code-2001 request that carries only the iapId string.
/// </summary>
public class BuyIAPRequest : GRequest
{
    public BuyIAPRequest(string iapId)
    {   
        SocketRequest = g.net.GSocketRequest.Build(2001, iapId);
    }
}
