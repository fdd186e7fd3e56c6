/*
 * Parses one banner string of '|'-separated fields. Field 0 is an ID and field 2 is an image path,
 * which is split into a file name and its folder prefix. IDs up to 1000 become a character at
 * maximum level, larger IDs become an item, and a non-numeric first field gives neither.
 */
using LitJson;
using legend.battle.logic;
using g.txt;

/// <summary>
/// 抽奖卡面
/// </summary>
public class GachaDetailData
{
    string m_ImgName;
    string m_ImgUrl;

    CharacterData m_CharacterData;
    BaseTxtItemData m_ItemData;

    public GachaDetailData(string dataStr)
    {
        //ItemId | 数量 | 素材名<br />素材url
        string[] datas = dataStr.Split('|');
        int characterId = 0;
        bool isCharacter = int.TryParse(datas[0], out characterId);
        if (isCharacter)
        {
            // 1000 is still a character, while 1001 becomes an item.
            if (characterId <= 1000)
            {
				m_CharacterData = new CharacterData(characterId, (short)1, CharacterOwnership.Self, 0, null, false);
                // Raises the level to maxlv after construction, then UpdateAtrribute runs on that
                // level.
                m_CharacterData.PCharacter.lv = (short)m_CharacterData.maxlv;
                m_CharacterData.UpdateAtrribute(0);
            }
            else
            {
				m_ItemData = BaseTxtItemData.Create(characterId, (short)1, false, 0);
            }
        }

        // The string needs at least three fields, or indexing throws.
        string image = datas[2];
        // Splits at the last '/', so "ui/banner/a" gives the name "a" and the URL "ui/banner/"
        // with its slash. With no slash the index is -1, so the name is the whole string and the
        // URL is empty.
        int index = image.LastIndexOf('/');
        m_ImgName = image.Substring(index + 1);
        m_ImgUrl = image.Substring(0, index + 1);
    }

    /// <summary>
    /// 图片名称
    /// </summary>
    public string imgName
    {
        get
        {
            return m_ImgName;
        }
    }

    /// <summary>
    /// 图集地址
    /// </summary>
    public string imgUrl
    {
        get
        {
            return m_ImgUrl;
        }
    }

    public CharacterData character
    {
        get
        {
            return m_CharacterData;
        }
    }

    public BaseTxtItemData item
    {
        get
        {
            return m_ItemData;
        }
    }
}
