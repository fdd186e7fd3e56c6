/*
 * Replaces GameData's Player and SeverInfo outright with the PPlayer and PServerInfo at parameters
 * 1 and 2, rather than merging, then derives formation and achievement data.
 */
using g.net;
using UnityEngine;
using Libra.Unity;

public class GetPlayerDataResponse : GResponse {

	public com.tellaren.legend.net.protocol.PPlayer Player;
	public com.tellaren.legend.net.protocol.PServerInfo ServerInfo;

	public GetPlayerDataResponse() : base() {
	}

    protected override void OnGetData()
    {
        base.OnGetData();
		this.Player = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PPlayer;
		this.ServerInfo = this.SocketResponse.Get(2) as com.tellaren.legend.net.protocol.PServerInfo;
		GameData.GetInstance().Player = this.Player;
        GameData.GetInstance().SeverInfo = this.ServerInfo;

        // Both of these calls run only after the new Player has been stored.
        GameData.GetInstance().SetDataToTempInFormationChars();

        //设置成就的 sign
        GameData.GetInstance().SetAchievementSign();

    }
}
