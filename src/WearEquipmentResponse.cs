/*
 * Updates one or two characters in place: each returned character is located in GameData's
 * character list with IndexOf and its entry receives Replace2.
 */
using com.tellaren.legend.net.protocol;

public class WearEquipmentResponse : GResponse
{
	public PCharacter Character1;
	public PCharacter Character2;

	protected override void OnGetData()
	{
		base.OnGetData();
		Character1 = (SocketResponse.Get(1) as PCharacter);
		// Parameter 2 is read only when more than two parameters arrived.
		if (SocketResponse.ParamsLength() > 2)
		{
			Character2 = (SocketResponse.Get(2) as PCharacter);
		}
		int index = GameData.GetInstance().Player.character.IndexOf(Character1);
		GameData.GetInstance().Player.character[index].Replace2(Character1);
		if (Character2 != null)
		{
			int index2 = GameData.GetInstance().Player.character.IndexOf(Character2);
			GameData.GetInstance().Player.character[index2].Replace2(Character2);
		}
	}
}
