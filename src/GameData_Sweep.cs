/*
 * Builds a SweepInfo that describes what a sweep gained by comparing the player snapshot returned
 * from the server with the values GameData currently holds. GetSweepedInfo only passes both
 * arguments to the constructor, which does all the work at once and stores the results behind
 * getters. Every difference is taken against GameData.GetInstance(), so the call only gives
 * meaningful numbers while GameData still holds the gold, experience, level, energy and character
 * data from before the sweep. A field whose source on the player or the params is null is left at
 * 0 or null.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class GameData
{
	public SweepInfo GetSweepedInfo(com.tellaren.legend.net.protocol.PPlayer newPlayer, com.tellaren.legend.net.protocol.PDownloadParams pParams)
    {
        return new SweepInfo(newPlayer, pParams);
    }
}

/// <summary>
/// Fields are assigned only in the constructor and are exposed through read-only getters.
/// </summary>
public class SweepInfo
{
    private int m_GoldGet;
    private int m_ExpGet;
    private int m_PrevLv;
    private int m_NextLv;
    private int m_PrevEnergy;
    private int m_NextEnergy;
    private List<BaseTxtItemData> m_ItemsGet;
    private List<CharacterData> m_CharactersGet;
    private List<CharacterData> m_PrevCharacters;
    private List<CharacterData> m_NextCharacters;

    public SweepInfo(
        com.tellaren.legend.net.protocol.PPlayer newPlayer,
        com.tellaren.legend.net.protocol.PDownloadParams pParams)
    {
        // 金币
        m_GoldGet = newPlayer.goldCoin - GameData.GetInstance().money;
        // 玩家经验(计算级别差)
        if (newPlayer.lv > GameData.GetInstance().playerLv)
        {
            // When the level went up, the previous level's max experience is added back into the
            // difference. Example: stored exp 80 of max 100, with a higher new level and exp 30,
            // gives 30 - 80 + 100 = 50.
            m_ExpGet = newPlayer.exp - GameData.GetInstance().playerExp + GameData.GetInstance().playerMaxExp;
        }
        else
        {
            m_ExpGet = newPlayer.exp - GameData.GetInstance().playerExp;
        }
        // 玩家级别
        m_PrevLv = GameData.GetInstance().playerLv;
        m_PrevEnergy = GameData.GetInstance().playerEnergy;
        m_NextLv = newPlayer.lv;
        if (newPlayer.playerFight != null)
        {
            // Without playerFight data, m_NextEnergy stays 0 while m_PrevEnergy holds the stored
            // value.
            m_NextEnergy = newPlayer.playerFight.energy;
        }
        // 道具
        if (newPlayer.items != null)
        {
            m_ItemsGet = BaseTxtItemData.Create(newPlayer.items);
        }

        // 角色
        if (newPlayer.character != null)
        {
            // A character is listed only if GameData knows its ID, so unknown IDs are skipped and
            // the two lists stay paired entry by entry.
            m_PrevCharacters = new List<CharacterData>();
            m_NextCharacters = new List<CharacterData>();
            foreach (var pchar in newPlayer.character)
            {
                CharacterData cdata = GameData.GetInstance().GetCharacterDataByID(pchar.id);
                if (cdata != null)
                {
                    // The previous state comes from CharacterData.Copy rather than from the
                    // instance held by GameData.
                    cdata = CharacterData.Copy(cdata);
                    // The level-up rule is applied per character. Example: stored lv 5, exp 90,
                    // maxExp 100 and server lv 6, exp 20 give 20 - 90 + 100 = 30, which
                    // UpgradeNewCharacter applies to produce the next state.
                    int addExp = pchar.lv <= cdata.lv ? pchar.exp - cdata.exp : pchar.exp - cdata.exp + cdata.maxExp;
                    CharacterData cDataNext = CharacterData.UpgradeNewCharacter(cdata, addExp);
                    m_PrevCharacters.Add(cdata);
                    m_NextCharacters.Add(cDataNext);
                }
            }
        }

        // 内部角色
        if (pParams != null && pParams.characters != null)
        {
            // Characters in the download params are built directly from the protocol data, with no
            // comparison against GameData, and are exposed as charactersGet.
            m_CharactersGet = new List<CharacterData>();
            foreach (var pchar in pParams.characters)
            {
                m_CharactersGet.Add(new CharacterData(pchar));
            }
        }
    }

    public int goldGet { get { return m_GoldGet; } }
    public int expGet { get { return m_ExpGet; } }
    public int prevLv { get { return m_PrevLv; } }
    public int nextLv { get { return m_NextLv; } }
    public int prevEnergy { get { return m_PrevEnergy; } }
    public int nextEnergy { get { return m_NextEnergy; } }
    public List<BaseTxtItemData> itemsGet { get { return m_ItemsGet; } }
    public List<CharacterData> charactersGet { get { return m_CharactersGet; } }
    public List<CharacterData> prevCharacters { get { return m_PrevCharacters; } }
    public List<CharacterData> nextCharacters { get { return m_NextCharacters; } }

}
