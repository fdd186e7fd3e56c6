/*
 * Wraps the battle id in a PArenaBattleReport and builds a code-1046 request with it as the only
 * parameter.
 */
using com.tellaren.legend.net.protocol;
/// <summary>
/// 角斗场战斗结果请求
/// </summary>
public class GetArenaBattleReportRequset : GRequest
{
    public GetArenaBattleReportRequset(string battleID) 
    {
        PArenaBattleReport param = new PArenaBattleReport();
        param.battleId = battleID;
        SocketRequest = g.net.GSocketRequest.Build(1046, param);
    }
}
