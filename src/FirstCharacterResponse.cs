/*
 * Reads the PPlayer at parameter 1 and merges it into the player held by GameData through
 * PlayerReplace2.
 */
using UnityEngine;
using Libra.Unity;
using g.net;
public class FirstCharacterResponse : GResponse{
	public com.tellaren.legend.net.protocol.PPlayer Player;

    public FirstCharacterResponse() : base()
	{

	}

    protected override void OnGetData()
    {
        base.OnGetData();

        this.Player = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PPlayer; ;
		GameData.GetInstance().PlayerReplace2(this.Player);
	}
}
