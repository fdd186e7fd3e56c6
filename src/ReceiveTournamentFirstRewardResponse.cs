/*
 * Reads the player from parameter 1, logging an error first when that parameter is null; GameData
 * is not updated.
 */
using com.tellaren.legend.net.protocol;
using UnityEngine;

public class ReceiveTournamentFirstRewardResponse : GResponse
{
	public PPlayer Player;

	protected override void OnGetData()
	{
		base.OnGetData();
		if (SocketResponse.Get(1) == null)
		{
			Debug.LogError("null");
		}
		Player = (SocketResponse.Get(1) as PPlayer);
	}
}
