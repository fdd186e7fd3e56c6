/*
 * Places the set of dungeon characters in a PDungeonFight and builds a code-1118 request with it
 * as the only parameter.
 */
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;

/// <summary>
/// 上传副本角色
/// </summary>
public class UploadDungeonActivityCharactersRequest : GRequest 
{
	public UploadDungeonActivityCharactersRequest(g.utils.HashSet<PDungeonCharacter> dungeonChars)
	{
		PDungeonFight param = new PDungeonFight();
		param.dungeonCharacterList = dungeonChars;
		SocketRequest = g.net.GSocketRequest.Build(1118,param);
	}
}
