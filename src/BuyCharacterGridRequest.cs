// 购买贱人格子
public class BuyCharacterGridRequest : GRequest
{
    /// <summary>
    /// Builds code 1019 with the grid count num, which defaults to one.
    /// </summary>
    public BuyCharacterGridRequest(int num = 1)
    {
        // 购买贱人格子
        SocketRequest = g.net.GSocketRequest.Build(1019, num);
    }
}
