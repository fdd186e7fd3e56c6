/*
 * Builds request 1022 from a PCharacter holding only the id and lock flag, followed by the
 * character's linkId and linkIndex as extra parameters.
 */
using g.net;
using g.utils;
using g;
using com.tellaren.legend.net.protocol;

public class LockCharacterRequest:GRequest
{
	
	public LockCharacterRequest(CharacterData character, bool isLock)
	{
		//请求操作参数
		PCharacter pCharacter=new PCharacter();
		pCharacter.id=character.id;
		pCharacter.locked=isLock;
		
		//请求操作码
		SocketRequest=GSocketRequest.Build(1022,pCharacter,character.linkId,character.linkIndex);
	}
}
