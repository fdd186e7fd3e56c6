/*
 * Walks a level row at a given difficulty to its enemy waves, then each wave to its enemy ids, and
 * returns PItem entries. Zero ids mark empty slots and are skipped. The helper keeps each id once
 * in first-seen order, so a wave listed in several slots is read only once. The result holds one
 * PItem per id in the drop-id list, with only itemId set.
 */
using System.Collections.Generic;



using com.tellaren.legend.net.protocol;

using static g.txt.TXTFactory;

using legend.battle.logic;

/// <summary>
/// 关卡mission数据处理.
/// 
/// 把表中的数据处理为UI显示用数据
/// </summary>
public class LevelTrophiesUtil
{
    /// <summary>
    /// 获取关卡宝物列表
    /// </summary>
    /// <returns>The trophies.</returns>
    /// <param name="levelID">Level ID.</param>
    public static List<PItem> GetTrophiesList(int levelID,int difficulty)
    {
        List<PItem> itemList = new List<PItem>();
        
        #region 查找顺序: level - enemyWave - enemypc
        // The row is looked up by both level id and difficulty.
        TXTlevel level = LevelReader.GetInstance().GetTable(levelID, difficulty);

        List<int> enemyWaveIdNoRepeat = new List<int>();
        List<int> enemyPcIdNoRepeat = new List<int>();
        List<int> dropIdNoRepeat = new List<int>();


        if (level.enemy_wave_1 != 0)
        {
            TryInsertEnemyWaveId(level.enemy_wave_1, enemyWaveIdNoRepeat);
        }
        if (level.enemy_wave_2 != 0)
        {
            TryInsertEnemyWaveId(level.enemy_wave_2, enemyWaveIdNoRepeat);
        }
        if (level.enemy_wave_3 != 0)
        {
            TryInsertEnemyWaveId(level.enemy_wave_3, enemyWaveIdNoRepeat);
        }

        // Each unique wave is resolved in turn, and its up to six enemy ids are merged into
        // enemyPcIdNoRepeat without duplicates.
        foreach (int id in enemyWaveIdNoRepeat)
        {
            TXTenemywave enemyWave = EnemyWaveReader.GetInstance().GetTable(id);
            if (enemyWave.enemy_1 != 0)
            {
                TryInsertEnemyWaveId(enemyWave.enemy_1, enemyPcIdNoRepeat);
            }
            if (enemyWave.enemy_2 != 0)
            {
                TryInsertEnemyWaveId(enemyWave.enemy_2, enemyPcIdNoRepeat);
            }
            if (enemyWave.enemy_3 != 0)
            {
                TryInsertEnemyWaveId(enemyWave.enemy_3, enemyPcIdNoRepeat);
            }
            if (enemyWave.enemy_4 != 0)
            {
                TryInsertEnemyWaveId(enemyWave.enemy_4, enemyPcIdNoRepeat);
            }
            if (enemyWave.enemy_5 != 0)
            {
                TryInsertEnemyWaveId(enemyWave.enemy_5, enemyPcIdNoRepeat);
            }
            if (enemyWave.enemy_6 != 0)
            {
                TryInsertEnemyWaveId(enemyWave.enemy_6, enemyPcIdNoRepeat);
            }
        }
        #endregion 查找顺序: level - enemyWave - enemypc

        foreach (int item in dropIdNoRepeat)
        {
            PItem pItem = new PItem();
            pItem.itemId = item;
            itemList.Add(pItem);
        }
        return itemList;
    }

    /// <summary>
    /// Appends waveId only when no equal value is present, keeping insertion order. The linear scan
    /// runs over the whole list, and the same helper also collects enemy ids.
    /// </summary>
    private static void TryInsertEnemyWaveId(int waveId,List<int> enemyWaveId)
    {
        bool isInList = false;
        foreach(int id in enemyWaveId)
        {
            if(id == waveId)
            {
                isInList = true;
            }
        }
        if(!isInList)
        {
            enemyWaveId.Add(waveId);
        }
    }
    
}
