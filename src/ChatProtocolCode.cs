/// <summary>
/// Protocol numbers shared by chat requests and replies: NET_ACTIVE and NET_RECONNECTED are handled
/// inside ChatHttpCoder.Decode, while the 2000-range codes have response callbacks registered in
/// ChatNetwork.
/// </summary>
public class ChatProtocolCode
{
    /// <summary>
    /// 重连上行确认协议
    /// </summary>
    public const short NET_RECONNECTED = -1;
    /// <summary>
    /// 回话激活
    /// </summary>
    public const short NET_ACTIVE = 0;
    /// <summary>
    /// 回话关闭
    /// </summary>
    public const short NET_CLOSE_CODE = 1;
    /// <summary>
    /// 登录聊天服务器
    /// </summary>
    public const short LOGIN_SERVER = 2000;
    /// <summary>
    /// 发送消息
    /// </summary>
    public const short SEND_MSG = 2001;
    /// <summary>
    /// 获取消息
    /// </summary>
    public const short GET_MSG = 2002;
}
