namespace g.net
{
    /// <summary>
    /// Values 0 to 2 are close causes and 3 to 6 connection events; per its summary, only RESET
    /// leaves the connection reusable.
    /// </summary>
    public enum GSocketEventType
    {
        /// <summary>
        /// 关闭连接,不再使用
        /// </summary>
        CLOSE_CAUSE_SHUTDOWN = 0,

        /// <summary>
        /// 重置连接，完成后可重新连接
        /// </summary>
        CLOSE_CAUSE_RESET = 1,

        /// <summary>
        /// 被动断开连接
        /// </summary>
        CLOSE_CAUSE_CLOSED = 2,

        /// <summary>
        /// 创建连接成功
        /// </summary>
        CONNECTION_CREATED = 3,

        /// <summary>
        /// 连接成功
        /// </summary>
        CONNECTION_COMPLETED = 4,

        /// <summary>
        /// 重新连接成功
        /// </summary>
        CONNECTION_RECONNECT = 5,

        /// <summary>
        /// 新连接事件，通常发生在socket服务器中（服务端接受新客户端连接时触发）
        /// </summary>
        CONNECTION_NEWCONNECT = 6
    }
}
