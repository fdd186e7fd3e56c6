/*
 * Builds a friend entry for display from one of two server records: a PFriend or a PCharacter.
 * Each constructor picks an avatar CharacterData, derives a Relationship, and copies the ID, level
 * and name. It also formats the last login time as year-month-day text and sets a fixed signature
 * string. All fields are set once and are exposed read-only.
 */
using g.txt;
using com.tellaren.legend.net.protocol;
using legend.battle.logic;

/// <summary>
/// 好友。
/// </summary>
public class FriendData
{
    public enum Relationship
    {
        Friend,//已经是好友 
        Request,//尚未赠送体力
        Agree,//待同意好友
    }

    CharacterData m_AvatarCharacter;
    sbyte[] m_Id;
    short m_PlayerLv;
    string m_PlayerName;
    string m_Signature;
    string m_LastLoginTime;
    Relationship m_Relationship;
    
    public FriendData(PFriend pFriend)
    {
        // A portrait of zero means there is no avatar, so the fallback builds character 1 at level
        // 1, owned by Self.
        if (pFriend.friendPortrait != 0)
        {
            UnityEngine.Debug.Log("pFriend.friendPortrait " +pFriend.friendPortrait);
            UnityEngine.Debug.Log("pFriend.characterLv " +pFriend.characterLv);

            UnityEngine.Debug.Log("pFriend.characterUniqueId " +pFriend.characterUniqueId);

            m_AvatarCharacter = new CharacterData((int)pFriend.friendPortrait, pFriend.characterLv, CharacterOwnership.Friend, pFriend.characterUniqueId, pFriend.friendId);
        }
        else
        {
            m_AvatarCharacter = new CharacterData(1, (short)1, CharacterOwnership.Self);
        }
    
        // friendRelation takes priority: an established friend is Friend whatever isSender says.
        // Otherwise a sender is Request and everyone else is Agree.
        if (pFriend.friendRelation)
        {
            m_Relationship = Relationship.Friend;
        }
        else if (pFriend.isSender)
        {
            m_Relationship = Relationship.Request;
        }
        else
        {
            m_Relationship = Relationship.Agree;
        }
		
        // m_Id refers to the same array as the record's friendId.
        m_Id = pFriend.friendId;
        m_PlayerLv = pFriend.friendLv;
        m_PlayerName = pFriend.friendName;
        m_Signature = "签名数据";
        // Keeps only the date part, formatted as four-digit year, then two-digit month and day.
        m_LastLoginTime = pFriend.lastLoginTime.ToString("yyyy-MM-dd");
    }
    
    public FriendData(PCharacter pChar)
    {
        m_AvatarCharacter = new CharacterData(pChar, CharacterOwnership.Friend, pChar.playerId);
        // Only isFriend equal to 1 counts as Friend, and every other value maps to Request, so
        // this constructor never yields Agree.
        if (pChar.isFriend == 1)
        {
            m_Relationship = Relationship.Friend;
        }
        else
        {
            m_Relationship = Relationship.Request;
        }
    
        m_Id = pChar.playerId;
        m_PlayerLv = pChar.playerLv;
        m_PlayerName = pChar.playerName;
        m_Signature = "签名数据";
        m_LastLoginTime = pChar.lastLoginTime.ToString("yyyy-MM-dd");
    }

    public sbyte[] id
    {
        get
        {
            return m_Id;
        }
    }

    public CharacterData avatarCharacter
    {
        get
        {
            return m_AvatarCharacter;
        }
    }

    public short playerLv
    {
        get
        {
            return m_PlayerLv;
        }
    }

    public string playerName
    {
        get 
        { 
            return m_PlayerName; 
        }
    }

    public string signature
    {
        get 
        { 
            return m_Signature; 
        }
    }

    public string lastLoginTime
    {
        get
        {
            return m_LastLoginTime;
        }
    }

    public Relationship relationship
    {
        get
        {
            return m_Relationship;
        }
    }
}
