/// <summary>
/// Builds a code-3111 request that carries no arguments at all.
/// </summary>
public class GetGoldFingerTimesRequest : GRequest
{
    public GetGoldFingerTimesRequest()
    {
        SocketRequest = g.net.GSocketRequest.Build(3111);
    }
}
