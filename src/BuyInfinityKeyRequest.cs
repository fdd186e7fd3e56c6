/// <summary>
/// 砍无限次的n秒后
/// </summary>
public class BuyInfinityKeyRequest : GRequest
{
    /// <summary>
    /// Builds code 1085 with no arguments, so nothing from the caller is sent.
    /// </summary>
    public BuyInfinityKeyRequest()
    {
        SocketRequest = g.net.GSocketRequest.Build(1085);
    }
}
