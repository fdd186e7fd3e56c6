/*
 * Replaces the default PActorContent with the one at parameter 1; if that slot holds another type,
 * the field becomes null.
 */
using UnityEngine;
using g.net;
public class GetArenaEnemyFormationResponse : GResponse
{

    public com.tellaren.legend.net.protocol.PActorContent PActorContent = new com.tellaren.legend.net.protocol.PActorContent();

	public GetArenaEnemyFormationResponse() : base()
	{
		
	}
	
	protected override void OnGetData()
	{
        base.OnGetData();
        this.PActorContent = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PActorContent;
	}
}
