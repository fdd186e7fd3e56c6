/*
 * Builds request 1094 from a PChallengeInfo holding the character ids of six formation positions
 * and the refresh time.
 */
using System;
using System.Collections.Generic;
using g.net;
using g.utils;
using g;
using com.tellaren.legend.net.protocol;

public class RefreshChallengeDataRequest:GRequest
{
	public RefreshChallengeDataRequest(List<CharacterData> charList,DateTime refreshTime)
	{
		//请求操作参数
		PChallengeInfo pChallengeInfo=new PChallengeInfo();
		// charList needs at least six entries or indexing throws; a null entry leaves that
		// position's field at its default, so positions stay tied to list indexes 0 to 5.
		if(charList[0]!=null)pChallengeInfo.characterPos1=charList[0].id;
		if(charList[1]!=null)pChallengeInfo.characterPos2=charList[1].id;
		if(charList[2]!=null)pChallengeInfo.characterPos3=charList[2].id;
		if(charList[3]!=null)pChallengeInfo.characterPos4=charList[3].id;
		if(charList[4]!=null)pChallengeInfo.characterPos5=charList[4].id;
		if(charList[5]!=null)pChallengeInfo.characterPos6=charList[5].id;
		pChallengeInfo.refresh_time=refreshTime;
		//请求操作码
		SocketRequest= GSocketRequest.Build(1094,pChallengeInfo);
	}
}
