/*
 * Result of order creation: order id, two product identifiers and payment info.
 */
namespace GaldaTia
{
    public  class FrCreateOrderResponse
    {
        public string orderId; //生产的订单号
        public string productId; //游戏商品唯一标识，游戏服务器传入的
        public string iapId;//平台生产的唯一标识
        public string platformInfo; //充值时需要的支付信息
    }
}
