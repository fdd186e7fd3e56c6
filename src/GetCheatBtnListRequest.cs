/// <summary>
/// 获取砍价表
/// </summary>
public class GetCheatBtnListRequest : GRequest 
{
    /// <summary>
    /// 获取砍价表
    /// </summary>
    public GetCheatBtnListRequest()
    {
        // Code 2111 with no parameters.
        SocketRequest = g.net.GSocketRequest.Build(2111);
    }
}
