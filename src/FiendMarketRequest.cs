// 购买恶魔交易的商品
public class FiendMarketRequest : GRequest
{
    /// <summary>
    /// Builds code 1098 with the given id as its only argument.
    /// </summary>
    public FiendMarketRequest(int id)
    {
        SocketRequest = g.net.GSocketRequest.Build(1098,id);
    }
}
