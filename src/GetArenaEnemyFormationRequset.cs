/// <summary>
/// 获取角斗场对手数据
/// </summary>
public class GetArenaEnemyFormationRequset : GRequest 
{
    /// <summary>
    /// Builds code 1076 with no arguments, then appends the player id bytes as its single
    /// parameter.
    /// </summary>
    public GetArenaEnemyFormationRequset(sbyte[] playerID)
    {
        SocketRequest = g.net.GSocketRequest.Build(1076);
        SocketRequest.addPram(playerID);
    }
}
