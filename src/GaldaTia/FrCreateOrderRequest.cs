namespace GaldaTia
{
    /// <summary>
    /// deviceType holds an FrDeviceType code and mode holds an FrChargeMode code.
    /// </summary>
    public  class FrCreateOrderRequest
    {
        public int gameId;// 游戏id
        public int serId;// 服务器id
        public string channelName;// 渠道名字
        public int deviceType;// 设备，apple or google
        public string playerId;// 游戏中的玩家id
        public int mode;// 充值模式，请求模式
        public string iapId;// 游戏添加商品的商品id
        public string ver; //版本号
        public long curTime;//当前时间
        public string callbackIp ;// 回调的ip地址
        public bool single; //是否单机充值
        public string imei;//设备号
    }
}
