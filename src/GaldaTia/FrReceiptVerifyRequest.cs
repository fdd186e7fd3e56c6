namespace GaldaTia
{
    public class FrReceiptVerifyRequest
	{
		public int serId;// 服务器ID
		public string orderId;// 平台订单id
        /// <summary>
        /// payId is the payment service's id, separate from the platform orderId.
        /// </summary>
        public string payId;// 第三方支付渠道订单id
        public string playerId;// 游戏玩家唯一id
        public string iapId;// 商品id
        public string receipt;//小票
        public string ver;//版本号
        public string base64_receipt;//小票
        public long curTime;//拉取时间
    }
}
