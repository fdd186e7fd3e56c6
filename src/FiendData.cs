/*
 * Takes a snapshot of the player's fiend challenge state when it is constructed. The element type
 * comes from a digit of the level ID. The refresh countdown runs to the stored refresh time plus
 * seven days. The current challenge count comes from EnergyManager.RecoverUniversally, using the
 * recovery time and cap read from formulas. fiendInfo and charData are read live from GameData on
 * every access, but the type, counts and countdowns are fixed, so a new FiendData is needed to see
 * updated server state. The two sprite properties map the type to asset names, and GetDropList and
 * GetItemList build item lists with quantity one each.
 */
using System.Collections.Generic;
using System;
using com.tellaren.legend.net.protocol;
using g;
using com.tellaren.legend.net;
using legend.battle.logic;
using g.txt;
using UnityEngine;

/// <summary>
/// 魔神挑战Model
/// </summary>
public class FiendData
{
    /// <summary>
    /// 属性
    /// </summary>
    public enum FiendType
    {
        init,
        Fire,
        Water,
        Ground,
        Wind
    }

    FiendType m_FiendType;
    CountDownData m_FiendRefreshCountDown;
    CountDownData m_ChallengeNumRevCountDown;
    int m_CurrentChallengeNum;
    int m_MaxChallengeNum;

    public FiendData()
    {
        // Takes the thousands digit of levelID. For example, 3105 / 1000 = 3, and 3 % 10 = 3,
        // which gives Ground. A digit of 0 gives init, and a digit above 4 gives an unnamed value
        // that the sprite properties send to their default case.
        m_FiendType = (FiendType)((fiendInfo.levelID / 1000) % 10);
        //获得换一组的持续时间
        m_FiendRefreshCountDown = new CountDownData(fiendInfo.fiendRefreshTime.AddDays(7));

        //获取挑战次数恢复时长，单位：分/次
        int challengeNumRecoverCoolTime = (int)g.formula.GFormula.runFormula("fined_challenge_rev_time", new double[0]);
        //最大挑战次数
        m_MaxChallengeNum = (int)g.formula.GFormula.runFormula("fined_challenge_max", new double[0]);
        DateTime timerStart;
        // Passes the unused count (max minus fiendInfo.challengeNum), the last recovery time, the
        // cooldown in minutes and the cap. The returned value becomes the current count, and
        // timerStart becomes the start of the recovery countdown.
        m_CurrentChallengeNum = EnergyManager.RecoverUniversally(m_MaxChallengeNum - fiendInfo.challengeNum, fiendInfo.lastChallengeNumRevTime,
                                                          challengeNumRecoverCoolTime, m_MaxChallengeNum, out timerStart);
        m_ChallengeNumRevCountDown = new CountDownData(timerStart);
    }

    /// <summary>
    /// 魔神属性
    /// </summary>
    public FiendType fiendType
    {
        get
        {
            return m_FiendType;
        }
    }

    /// <summary>
    /// 魔神角色数据
    /// </summary>
    public CharacterData charData
    {
        get
        {
            // Builds a new CharacterData on each read, from the enemy table row keyed by the
            // fiend's levelID.
            TXTFactory.TXTenemy txtEnemy = EnemyReader.GetInstance().GetTable(fiendInfo.levelID);
            return new CharacterData(txtEnemy.id, txtEnemy.no, (short)txtEnemy.lv);
        }
    }

    /// <summary>
    /// 魔神信息
    /// </summary>
    public PPlayerFightFiend fiendInfo
    {
        get
        {
            // Not cached: each access reads the player's current fiendInfo, while the fields
            // derived in the constructor keep their construction-time values.
            return GameData.GetInstance().Player.playerFight.fiendInfo;
        }
    }

    /// <summary>
    /// 刷新魔神倒计时
    /// </summary>
    public CountDownData fiendRefreshCountDownData
    {
        get
        {
            return m_FiendRefreshCountDown;
        }
    }

    /// <summary>
    /// 挑战点数恢复倒计时
    /// </summary>
    public CountDownData challengeNumRevCountDown
    {
        get
        {
            return m_ChallengeNumRevCountDown;
        }
    }

    /// <summary>
    /// 最大挑战次数
    /// </summary>
    public int maxChallengeNum
    {
        get
        {
            return m_MaxChallengeNum;
        }
    }

    /// <summary>
    /// 当前挑战次数
    /// </summary>
    public int currentChallengeNum
    {
        get
        {
            return m_CurrentChallengeNum;
        }
    }


    /// <summary>
    /// 精灵背景图片
    /// </summary>
    public string bgSpriteName
    {
        get
        {
            switch (m_FiendType)
            {
                case FiendType.Fire:
                    return "frame_fire";
                case FiendType.Water:
                    return "frame_water";
                case FiendType.Ground:
                    return "frame_ground";
                case FiendType.Wind:
                    return "frame_wind";
                default:
                    // The type init, or any unnamed value cast from the level ID, lands here.
                    return "frame_ground";
            }
        }
    }

    /// <summary>
    /// 血条图
    /// </summary>
	public string bgBloodBar
	{
		get
		{
			switch(m_FiendType)
			{
			case FiendType.Fire:
				return "blood_barfire";
			case FiendType.Water:
				return "blood_barwater";
			case FiendType.Ground:
				return "blood_barground";
			case FiendType.Wind:
				return "blood_barwind";
			default:
				// Same fallback rule as bgSpriteName: init or unnamed values land here.
				return "frame_ground";
			}
		}
	}



    /// <summary>
    /// 获取掉落信息，魔神信息内不包含掉落信息，应额外调用
    /// </summary>
    /// <param name="txtLevelFiend"></param>
    /// <returns></returns>
    public List<IItemData> GetDropList(TXTFactory.TXTlevelfiend txtLevelFiend)
    {
        List<IItemData> itemList = new List<IItemData>();
        //填表格的时候，注意列名和列字段必须对齐
        string[] strs = txtLevelFiend.drop_icon1.Split(',');
        // drop_icon1 is a comma-separated list of item IDs, for example "1001,1002" gives two
        // items in that order. int.Parse throws on any empty or non-numeric part.
        for (int i = 0; i < strs.Length; i++)
        {
			itemList.Add(BaseTxtItemData.Create(int.Parse(strs[i]), (short)1, false, 0));
        }
        return itemList;
    }

    /// <summary>
    ///  获取 套装物品 掉落
    /// </summary>
    /// <param name="itmeIdList"></param>
    /// <returns></returns>
    public List<IItemData> GetItemList(List<int> itmeIdList)
    {
        List<IItemData> itemList = new List<IItemData>();
        for (int i = 0; i < itmeIdList.Count; i++)
        {
            // Keeps the caller's order, and an empty list gives an empty result.
            itemList.Add(BaseTxtItemData.Create(itmeIdList[i], (short)1, false, 0));
        }
        return itemList;
    }
}
