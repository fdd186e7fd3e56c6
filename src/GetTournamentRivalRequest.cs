/*
 * Builds a code-1100 request with the given battle formation as its only parameter.
 */
using com.tellaren.legend.net.protocol;

// 获取天梯对手数据
public class GetTournamentRivalRequest : GRequest
{
    public GetTournamentRivalRequest(PBattleFormation formation)
    {
        SocketRequest = g.net.GSocketRequest.Build(1100,formation);
    }
}
