/*
 * Fills one activity level cell from the level activity table. Refresh looks up the row for a
 * level id, shows its localized name and its end time, and hides the lock, mask and key images.
 */
using g.txt;
using legend.battle.logic;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 活动关卡
/// </summary>
public class ComActivityLevelItem : ComIcon
{
    /// <summary>
    /// 关卡类型图
    /// </summary>
    public Image levelImg;
    /// <summary>
    /// 锁图
    /// </summary>
    public Image lockImg;
    /// <summary>
    /// 白遮罩图
    /// </summary>
    public Image maskImg;

    /// <summary>
    /// 钥匙图片
    /// </summary>
    public Image keyImg;
    public Text keyText;

    /// <summary>
    /// 副本结束时间
    /// </summary>
    public Text surplusTimeTxt;

    public Text levelNameTxt;

    void Start()
    {
    }

    void Update()
    {

    }

    public void Refresh(int levelID)
    {
        TXTFactory.TXTlevelactivity levelAc = LevelActivityReader.GetInstance().GetTable(levelID);
        levelNameTxt.text = LocalizationManager.GetInstance().GetString(levelAc.name);
        lockImg.gameObject.SetActive(false);
        maskImg.gameObject.SetActive(false);
        keyImg.gameObject.SetActive(false);
        surplusTimeTxt.gameObject.SetActive(true);

        // The end time is shown exactly as stored in the table, with no localization or date
        // formatting.
        surplusTimeTxt.text = levelAc.end_time;
    }
}
