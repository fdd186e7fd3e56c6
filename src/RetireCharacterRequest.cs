/*
 * Builds request 1021 with an array of PCharacter, one per given character in list order, each
 * carrying only its id; an empty list gives an empty array.
 */
using System.Collections.Generic;
using g.net;
using g.utils;
using g;
using com.tellaren.legend.net.protocol;

public class RetireCharacterRequest:GRequest
{
	
	public RetireCharacterRequest (List<CharacterData> charDataList)
	{
		int count = charDataList.Count;
		//请求操作参数
		PCharacter[] pCharacters=new PCharacter[count];
		for(int i=0;i<count;i++)
		{
			PCharacter pCharacter=new PCharacter();
			pCharacter.id=charDataList[i].id;
			pCharacters[i]=pCharacter;
		}
		
		//请求操作码
		SocketRequest=GSocketRequest.Build(1021,pCharacters);
	}
}
