/*
 * Removes the first FriendList entry whose friendId array equals GameData.LastDeleteFriendId,
 * which is read from GameData rather than from the reply.
 */
using UnityEngine;
using System.Collections.Generic;
using g.net;

public class FriendDeleteResponse : GResponse
{
	public FriendDeleteResponse() : base()
	{
		
	}
	
	protected override void OnGetData()
	{
        base.OnGetData();
        com.tellaren.legend.net.protocol.PFriend fp = null;
        foreach (com.tellaren.legend.net.protocol.PFriend f1 in GameData.GetInstance().FriendList)
        {
            if (SameId(f1.friendId, GameData.GetInstance().LastDeleteFriendId))
            {
                fp = f1;
                break;
            }
        }
        if (fp != null)
        {
            GameData.GetInstance().FriendList.Remove(fp);
        }
	}

	/// <summary>
	/// Equal when both are the same reference or have equal elements under the default comparer:
	/// {1,2} matches {1,2} but not {1,3}; one null never matches.
	/// </summary>
	private static bool SameId<T>(T[] a, T[] b)
	{
		if (a == b) return true;
		if (a == null || b == null || a.Length != b.Length) return false;
		for (int i = 0; i < a.Length; i++)
		{
			if (!EqualityComparer<T>.Default.Equals(a[i], b[i])) return false;
		}
		return true;
	}
}
