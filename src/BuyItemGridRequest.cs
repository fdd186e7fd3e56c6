// 购买道具格子
public class BuyItemGridRequest : GRequest
{
    /// <summary>
    /// Builds code 1020 with the grid count num, which defaults to one.
    /// </summary>
    public BuyItemGridRequest(int num = 1)
    {
        // 购买道具格子
        SocketRequest = g.net.GSocketRequest.Build(1020, num);
    }
}
