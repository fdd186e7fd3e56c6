/*
 * Packs the goods id into targetId and the position into position of one PUploadParams1, then
 * builds a code-1054 request with it.
 */
using com.tellaren.legend.net.protocol;

// 购买副本奇遇中神秘商人的货物 1054
public class BuyDungeonMysteriousBusinessmanGoodsRequest : GRequest {
    public BuyDungeonMysteriousBusinessmanGoodsRequest(int goodsID, int position)
    {
        PUploadParams1 param = new PUploadParams1();
        param.targetId = goodsID;
        param.position = position;
        SocketRequest = g.net.GSocketRequest.Build(1054, param);
    }
}
