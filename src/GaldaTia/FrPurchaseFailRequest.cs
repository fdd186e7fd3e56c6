/*
 * Failure report for an order: ids, status code (1 failed, 2 paused), error text and time.
 */
namespace GaldaTia
{
    public class FrPurchaseFailRequest
    {
        public string orderId;
        public string playerId;
        public string iapId;
        public int iapStatus; //1:failed, 2:paused
        public string errorInfo;
        public long curTime;
    }
}
