/// <summary>
/// Builds a code-1110 request that carries no arguments at all.
/// </summary>
public class DataResetRequest : GRequest
{
    public DataResetRequest()
    {
        SocketRequest = g.net.GSocketRequest.Build(1110);
    }
}
