/*
 * Removes from GameData.FriendList every entry whose friendRelation and isSender are both false;
 * entries the player sent, and confirmed friends, stay.
 */
using UnityEngine;
using System.Collections.Generic;
using g.net;

public class FriendQuickRejectResponse : GResponse
{
	public FriendQuickRejectResponse() : base()
	{
		
	}
	
	protected override void OnGetData()
	{
        base.OnGetData();
        List<com.tellaren.legend.net.protocol.PFriend> deleteList = new List<com.tellaren.legend.net.protocol.PFriend>();
        foreach (com.tellaren.legend.net.protocol.PFriend f1 in GameData.GetInstance().FriendList)
        {
            if (!f1.friendRelation && !f1.isSender)
            {
                deleteList.Add(f1);
            }
        }
        // Matches are gathered first and removed in a second pass, so the list is not modified
        // while it is being enumerated.
        foreach (com.tellaren.legend.net.protocol.PFriend f2 in deleteList)
        {
            GameData.GetInstance().FriendList.Remove(f2);
        }
	}
}
