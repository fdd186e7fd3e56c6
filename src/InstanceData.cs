/*
 * Wraps a level table row for level selection. It holds the localized name, a chapter-stage label,
 * the map sprite, drop item IDs, fight and raid costs, and raid counts. The regular-level
 * constructor fills all of these. The activity constructor sets only the ID, the name and the
 * fight cost, and reuses the localized name as the label. Unlock and perfect-beat state are read
 * from GameData on every access.
 */
using System;
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using g;
using g.txt;
using legend.battle.logic;

public class InstanceData
{
    int m_LevelId;
    string m_Name;
    string m_Id;
    string m_MapSpriteName;
    List<int> m_ItemList;
    int m_FightCost;
    int m_RaidCost;
    int m_RaidTotalTimes;
    int m_AlreadyRaidTimes;
    public InstanceData(TXTFactory.TXTlevel level)
    {
        m_LevelId = level.id;
        m_Name = LocalizationManager.GetInstance().GetString(level.name);
        int chapterIndex = GameData.GetInstance().GetChapterIndex(m_LevelId);
        // Chapter indexes are grouped by seven. For example, index 9 gives 9/7+1 = 2 and 9%7+1 =
        // 3, and with level index 4 the label is "2-3-4".
        m_Id = (chapterIndex / 7 + 1) + "-" + (chapterIndex % 7 + 1) + "-" + GameData.GetInstance().GetLevelIndex(m_LevelId);
        m_MapSpriteName = level.stage_pic;
        m_ItemList = new List<int>();
        // Only positive drop IDs are kept, in slot order.
        if (level.drop_icon1 > 0) { m_ItemList.Add(level.drop_icon1); }
        if (level.drop_icon2 > 0) { m_ItemList.Add(level.drop_icon2); }
        if (level.drop_icon3 > 0) { m_ItemList.Add(level.drop_icon3); }
        if (level.drop_icon4 > 0) { m_ItemList.Add(level.drop_icon4); }
        m_FightCost = level.cost;
        // "0" or an empty string means no raid cost. Otherwise the text after the first colon is
        // parsed, so "a:5" gives 5, and a value without a colon throws.
        if (level.quick_clear_consume.Equals("0") || level.quick_clear_consume.Equals(string.Empty))
        {
            m_RaidCost = 0;
        }else
        {
            m_RaidCost = int.Parse(level.quick_clear_consume.Split(':')[1]);
        }
        m_RaidTotalTimes = level.quick_clear_times_per_day;
        m_AlreadyRaidTimes = GameData.GetInstance().GetAlreadyQuickVictoryTimes(level.id);

        UnityEngine.Debug.Log("m_MapSpriteName " + m_MapSpriteName);
    }

    /// <summary>
    /// Leaves the drop list and the map sprite null and the raid cost 0, so dropItemList returns
    /// null for activity levels.
    /// </summary>
    public InstanceData(TXTFactory.TXTlevelactivity level)
    {
        m_LevelId = level.id;
        m_Name = LocalizationManager.GetInstance().GetString(level.name);
        m_Id = LocalizationManager.GetInstance().GetString(level.name);
        m_FightCost = level.cost;
    }

    public string name
    {
        get { return m_Name; } 
    }

    public string id
    {
        get { return m_Id; } 
    }
    public int levelId
    {
        get { return m_LevelId; }
    }

    public bool isUnlock
    {
        get
        {
            int preLevelId = LevelReader.GetInstance().GetTable(m_LevelId).pre_id;
			// Flag 3 of the previous level unlocks this one, and pre_id 0 also unlocks it.
			// isLevelPass is still called first when pre_id is 0.
			return (GameData.GetInstance().isLevelPass(preLevelId)[3]) || (preLevelId == 0);
        }
    }

    public bool isPerfectlyBeat
    {
        get
        {
            // All four pass flags must be set. isLevelPass is called once per flag.
            return GameData.GetInstance().isLevelPass(m_LevelId)[0] && GameData.GetInstance().isLevelPass(m_LevelId)[1] && GameData.GetInstance().isLevelPass(m_LevelId)[2] && GameData.GetInstance().isLevelPass(m_LevelId)[3];
        }
    }

    public string mapSpriteName
    {
        get { return m_MapSpriteName; } 
    }

    public int fightCost
    {
        get { return m_FightCost; } 
    }

    public int raidCost
    {
        get { return m_RaidCost; } 
    }

    public int raidTimes
    {
		get { return 99; } 
    }

    public int raidTotalTimesPerDay
    {
		get { return 99; } 
    }

    public List<int> dropItemList
    {
        get { return m_ItemList; } 
    }

}
