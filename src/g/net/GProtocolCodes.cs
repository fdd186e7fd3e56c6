/*
 * Reserved protocol codes that the receiver intercepts; NET_ACTIVE has no initializer, so its
 * value is 0.
 */
namespace g.net
{
    // 内部协议
    class GProtocolCodes
    {
        public static readonly short NET_RECONNECTED = -1;
        public static readonly short NET_ACTIVE;
        public static readonly short NET_CLOSE_CODE = 1;    // 关闭链接
    }
}
