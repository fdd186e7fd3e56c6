// 购买体力
public class BuyEnergyRequest : GRequest
{
    /// <summary>
    /// Builds code 1016 with no arguments; the SocketRequest setter then fills RequestID.
    /// </summary>
    public BuyEnergyRequest()
    {
        // 购买体力
        SocketRequest = g.net.GSocketRequest.Build(1016);
    }
}
