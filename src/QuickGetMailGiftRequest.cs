// 一键领取物品
public class QuickGetMailGiftRequest : GRequest
{
    /// <summary>
    /// Builds code 1078 with no arguments; the SocketRequest setter then fills RequestID.
    /// </summary>
    public QuickGetMailGiftRequest()
    {
        SocketRequest = g.net.GSocketRequest.Build(1078);
    }
}
