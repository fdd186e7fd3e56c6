/*
 * Merges the returned player into GameData, then drops each retired character from the player's
 * list and keeps the returned item pieces.
 */
using com.tellaren.legend.net.protocol;
using System.Collections.Generic;

public class RetireCharacterResponse : GResponse
{
	public List<PCharacter> CharacterList;
	public PPlayer Player;
	public List<PItem> piecesItem;

	protected override void OnGetData()
	{
		base.OnGetData();
		Player = (SocketResponse.Get(1) as PPlayer);
		PDownloadParams pDownloadParams = SocketResponse.Get(2) as PDownloadParams;
		CharacterList = pDownloadParams.characters;
		GameData.GetInstance().PlayerReplace2(Player);
		// Runs after the merge, so List.Remove works on the merged list; a character it cannot
		// find is skipped.
		foreach (PCharacter item in CharacterList)
		{
			GameData.GetInstance().Player.character.Remove(item);
		}
		piecesItem = pDownloadParams.items;
	}
}
