/*
 * Parses the reply to an arena attack, reading slot 1 into IsCorrect, slot 2 into PActorContent
 * and slot 3 into PPlayer.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;

/// <summary>
/// attack arena enemy response
/// </summary>
public class AttackArenaEnemyResponse:GResponse
{
    /// <summary>
    /// These initial values are overwritten in OnGetData, so after parsing each object field is
    /// null when its slot holds another type.
    /// </summary>
    public bool IsCorrect = new bool();
    public PActorContent PActorContent = new PActorContent();
    public PPlayer PPlayer = new PPlayer();   
	public AttackArenaEnemyResponse()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData();
		IsCorrect=SocketResponse.GetBool(1);
		PActorContent=SocketResponse.Get(2) as PActorContent;
		PPlayer = SocketResponse.Get(3) as PPlayer;
	}
}
