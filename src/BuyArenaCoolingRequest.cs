// 购买角斗场CD
public class BuyArenaCoolingRequest : GRequest
{
    /// <summary>
    /// Builds code 1043 with no arguments; the SocketRequest setter then fills RequestID.
    /// </summary>
    public BuyArenaCoolingRequest()
    {
        // 购买角斗场CD
        SocketRequest = g.net.GSocketRequest.Build(1043);
    }
}
