/*
 * Copies only the volunteerId from the returned PPlayerFight into GameData's current player fight
 * data.
 */
using com.tellaren.legend.net.protocol;

public class SetVolunteerResponse : GResponse
{
	public PPlayerFight Playerfight;

	protected override void OnGetData()
	{
		base.OnGetData();
		Playerfight = (SocketResponse.Get(1) as PPlayerFight);
		GameData.GetInstance().Player.playerFight.volunteerId = Playerfight.volunteerId;
	}
}
