/// <summary>
/// Builds a code-1104 request that carries no arguments at all.
/// </summary>
public class ClearDungeonFormationRequest : GRequest 
{
	public ClearDungeonFormationRequest()
	{
		SocketRequest = g.net.GSocketRequest.Build(1104);
	}

}
