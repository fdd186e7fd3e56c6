/// <summary>
/// Builds a code-1084 request carrying only the battle id string.
/// </summary>
public class CheckBattleValidRequest : GRequest
{
    public CheckBattleValidRequest(string battleID)
    {
        SocketRequest = g.net.GSocketRequest.Build(1084, battleID);
    }
}
