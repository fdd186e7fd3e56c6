// 购买卡池
public class BuyGachaRequest : GRequest
{
    /// <summary>
    /// Passes md5, gachaId and gachaPlayType to code 1108 as arguments, in that order.
    /// </summary>
    public BuyGachaRequest(string md5, int gachaId, int gachaPlayType)
    {
        // 购买卡池
        SocketRequest = g.net.GSocketRequest.Build(1108, md5, gachaId, gachaPlayType);
    }
}
