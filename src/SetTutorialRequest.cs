/*
 * Builds request 1088 from the tutorial bytes; the log afterwards reads element 0, so an empty
 * array throws.
 */
using System;
using g.net;
using g.utils;
using g;
using com.tellaren.legend.net.protocol;

public class SetTutorialRequest:GRequest
{
	public SetTutorialRequest(SByte[] tutorialData)
	{
        // Request operation code
		SocketRequest= GSocketRequest.Build(1088,tutorialData);
		UnityEngine.Debug.Log("send tutorialData "+tutorialData[0]);
	}
}
