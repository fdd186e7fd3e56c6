/*
 * Reads the player from slot 1 after a character update, passes it to GameData.PlayerReplace2, and
 * then calls GameData.CheckItems, in that order, so CheckItems runs only after the player has been
 * handed over.
 */
using System.Collections.Generic;
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;

/// <summary>
/// character update with characters response Time 2015-01-14  17:35
/// </summary>
public class CharacterUpdateWithCharactersResponse:GResponse
{
    public PPlayer Player;
    public List<PCharacter> CharacterList;

	public CharacterUpdateWithCharactersResponse ()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
		Player=SocketResponse.Get(1) as PPlayer;
		GameData.GetInstance().PlayerReplace2(Player);
		GameData.GetInstance().CheckItems();
	}
}
