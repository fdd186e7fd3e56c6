namespace GaldaTia
{
    //单机订单拉取参数
    public class FrSingleGetRequest
    {
        /// <summary>
        /// Fetches offline orders by game and player; no order id is sent.
        /// </summary>
        public int gameId;//游戏ID
        public string playerId;//玩家id
        public long curTime;//拉取时间
    }
}
