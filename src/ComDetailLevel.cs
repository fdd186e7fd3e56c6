/*
 * A level-select card for one level. SetData loads the chapter and level tables and fills the
 * background, name, serial number, energy cost, drop item ids and the daily clear counter.
 * SetUnlock and SetLock then restyle the icon, background and text colors by level kind; both read
 * levelTable, so they must run after SetData. The Start coroutine recomputes the daily
 * remaining-clear counter every second once levelTable is set. OnShowItemInfo and UpShowItemInfo
 * open and close an item-info popup through the owner's delegates, and isExistItemInfo keeps at
 * most one popup open at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Libra.Unity.UI;
using System.Collections.Generic;
using static g.txt.TXTFactory;
using legend.battle;
using legend.battle.logic;

public class ComDetailLevel : BaseUGUI
{

    [SerializeField]
    private Image levelBG;
    [SerializeField]
    private Image levelIcon;
    [SerializeField]
    private Image levelNameTxtBG;
    [SerializeField]
    private Text levelNameText;
    [SerializeField]
    private Text levelSerialNumText;
    [SerializeField]
    private Text levelBattleCostText;
    [SerializeField]
    private Text clearNumText;
    [SerializeField]
    private GameObject clearNumPanel;
    [SerializeField]
    private Text starNumText;
    [SerializeField]
    private GameObject starList;
    [SerializeField]
    private GameObject lockImg;
    [SerializeField]
    private ComIcon[] dropList;
    [SerializeField]
    private GameObject newImg;
    [SerializeField]
    private Text energyTxt;

    private int chaptID;
    private int levelID;
    /// <summary>
    /// True while an item-info popup opened through setItemInfo is open; it blocks a second open
    /// and any close without an open.
    /// </summary>
    private bool isExistItemInfo;

    /// <summary>
    /// Starts true; only SetUnlock clears it and SetLock sets it back.
    /// </summary>
    public bool isLock = true;

    /// <summary>
    /// Callbacks supplied by the owner; when one is null the matching open or close is skipped.
    /// </summary>
    public SetItemInfo setItemInfo;
    public RemoveItemInfo removeItemInfo;

    protected TXTlevel levelTable;

    public delegate void SetItemInfo(Transform parentTF, int itemId);
    public delegate void RemoveItemInfo();

    /// <summary>
    /// Drop item ids kept in the same index order as dropList, so slot i maps to itemList[i].
    /// </summary>
    private List<int> itemList = new List<int>();
    public void SetData(int index, int chaptid, int levelid, int difficulty)
    {
        // Resets the popup flag so a reused card starts with no popup open.
        isExistItemInfo = false;
        chaptID = chaptid;
        levelID = levelid;
        TXTchapter chapterTable = ChapterReader.GetInstance().GetTable(chaptid);
        levelTable = LevelReader.GetInstance().GetTable(levelid, difficulty);
        // The four drop icon ids, in slot order 0 to 3.
        itemList = new List<int> { levelTable.drop_icon1, levelTable.drop_icon2, levelTable.drop_icon3, levelTable.drop_icon4 };
        // story_mark 3 gets the boss background; every other value gets the normal one.
        if (levelTable.story_mark == 3)
        {
            PNGs.SetImage(levelBG, "selectlevel_bgboss", true);
        }
        else
        {
            PNGs.SetImage(levelBG, "selectlevel_bg", true);
        }
        // Only levels with hard_mark 1 show the daily clear panel.
        if (levelTable.hard_mark == 1)
        {
            
                int maxClearNumPerDay = levelTable.clear_times_per_day;
                int cleardNumToday = 0;

                // Today's clears count only when the history entry's updateTime falls on the same
                // day per TimeUtil; otherwise the count stays 0 and the full allowance shows.
                // Limit 3 with 1 clear today gives "2/3", with the 2 in yellow.
                if ((GameData.GetInstance().Player.playerFight.levelsHistory.ContainsKey(levelID))
                    && (TimeUtil.IsSameDayByNetwork(GameData.GetInstance().Player.playerFight.levelsHistory[levelID].updateTime)))
                {
                    cleardNumToday = GameData.GetInstance().Player.playerFight.levelsHistory[levelID].clearNum;
                }
                clearNumText.text = "<color=#EEEE00ff>" + (maxClearNumPerDay - cleardNumToday) + "</color>/" + maxClearNumPerDay;
            clearNumPanel.SetActive(true);
        }
        else
        {
            clearNumPanel.SetActive(false);
        }
        if (levelNameText != null)
        {
            levelNameText.text = LocalizationManager.GetInstance().GetString(levelTable.name);
        }
        if (levelSerialNumText != null)
        {
            // Chapter ids wrap every 7: chapter id 9 gives (8 % 7) + 1 = 2, and index 0 makes it
            // "2-1".
            levelSerialNumText.text = ((chapterTable.id - 1) % 7 + 1) + "-" + (index + 1);
        }
        if (levelBattleCostText != null)
        {
            levelBattleCostText.text = levelTable.cost + "";
        }

        energyTxt.text = levelTable.cost.ToString();

        // The new badge stays hidden until SetNew is called.
        newImg.SetActive(false);
    }

    /// <summary>
    /// Unity runs this as a coroutine; it loops for as long as the component lives, so the
    /// hard-level counter follows clears and day changes without another SetData call.
    /// </summary>
    IEnumerator Start()
    {
        while (true)
        {
            if (levelTable != null)
            {
                if (levelTable.hard_mark == 1)
                {
                    int maxClearNumPerDay = levelTable.clear_times_per_day;
                    int cleardNumToday = 0;
                        if ((GameData.GetInstance().Player.playerFight.levelsHistory.ContainsKey(levelID))
                            && (TimeUtil.IsSameDayByNetwork(GameData.GetInstance().Player.playerFight.levelsHistory[levelID].updateTime)))
                        {
                            cleardNumToday = GameData.GetInstance().Player.playerFight.levelsHistory[levelID].clearNum;
                        }
                    clearNumText.text = "<color=#EEEE00ff>" + (maxClearNumPerDay - cleardNumToday) + "</color>/" + maxClearNumPerDay;
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Finds which of the four drop icons was pressed; if a popup is already open it does nothing,
    /// else it passes that icon's transform and the matching item id to setItemInfo.
    /// </summary>
    void OnShowItemInfo(GameObject obj)
    {
        for (int i = 0; i < 4; ++i)
        {
            if (dropList[i].gameObject == obj)
            {
                if (isExistItemInfo)
                {
                    return;
                }
                isExistItemInfo = true;
                if (setItemInfo != null)
                {
                    setItemInfo(dropList[i].transform, itemList[i]);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Closes the popup when a drop icon is released and one is open; the loop has no break, so it
    /// keeps scanning after a match.
    /// </summary>
    void UpShowItemInfo(GameObject obj)
    {
        for (int i = 0; i < 4; ++i)
        {
            if (dropList[i].gameObject == obj)
            {
                Debug.Log("item id:" + itemList[i]);
                if (!isExistItemInfo)
                {
                    return;
                }
                isExistItemInfo = false;
                if (removeItemInfo != null)
                {
                    removeItemInfo();
                }
            }
        }
    }

    public void SetNew()
    {
        newImg.SetActive(true);
    }

    /// <summary>
    /// Unlocked styling: boss levels (story_mark 3) get boss art and brown text (148, 79, 38); the
    /// rest get the hard, main (story_mark 1) or free icon and green text (90, 110, 21).
    /// </summary>
    public void SetUnlock()
    {
        isLock = false;
        if (starList != null)
        {
            starList.SetActive(true);
        }
        if (levelTable.story_mark == 3)
        {
            PNGs.SetImage(levelBG, "selectlevel_bgboss", true);
            PNGs.SetImage(levelIcon, "icon_jp_boss", true);
            PNGs.SetImage(levelNameTxtBG, "selectlevel_titleboss", true);
            levelNameText.color = new Color(148f / 255f, 79f / 255f, 38f / 255f);
            levelSerialNumText.color = new Color(148f / 255f, 79f / 255f, 38f / 255f);
        }
        else
        {
            PNGs.SetImage(levelBG, "selectlevel_bg", true);
            PNGs.SetImage(levelNameTxtBG, "selectlevel_titlenormal", true);
            if (levelTable.hard_mark == 1)
            {
                PNGs.SetImage(levelIcon, "icon_jp_hard", true);
            }
            else
            {
                if (levelTable.story_mark == 1)
                {
                    PNGs.SetImage(levelIcon, "icon_jp_main", true);
                }
                else
                {
                    PNGs.SetImage(levelIcon, "icon_jp_free", true);
                }
            }
            levelNameText.color = new Color(90f / 255f, 110f / 255f, 21f / 255f);
            levelSerialNumText.color = new Color(90f / 255f, 110f / 255f, 21f / 255f);
        }
    }

    public void SetLock()
    {
        isLock = true;
        // Passing all false shows "x 0".
        SetStars(new bool[4] { false, false, false, false });
        // The branches keep the boss or normal background, but the icon is the lock icon on every
        // path.
        if (levelTable.story_mark == 3)
        {
            PNGs.SetImage(levelBG, "selectlevel_bgboss", true);
            PNGs.SetImage(levelIcon, "icon_jp_lock", true);
            PNGs.SetImage(levelNameTxtBG, "selectlevel_titleboss", true);
            levelNameText.color = new Color(148f / 255f, 79f / 255f, 38f / 255f);
            levelSerialNumText.color = new Color(148f / 255f, 79f / 255f, 38f / 255f);
        }
        else
        {
            PNGs.SetImage(levelBG, "selectlevel_bg", true);
            PNGs.SetImage(levelNameTxtBG, "selectlevel_titlenormal", true);
            if (levelTable.hard_mark == 1)
            {
                PNGs.SetImage(levelIcon, "icon_jp_lock", true);
            }
            else
            {
                if (levelTable.story_mark == 1)
                {
                    PNGs.SetImage(levelIcon, "icon_jp_lock", true);
                }
                else
                {
                    PNGs.SetImage(levelIcon, "icon_jp_lock", true);
                }
            }
            levelNameText.color = new Color(90f / 255f, 110f / 255f, 21f / 255f);
            levelSerialNumText.color = new Color(90f / 255f, 110f / 255f, 21f / 255f);
        }
        // This grey overrides the colors set in the branches above, so locked cards always have
        // grey text.
        levelNameText.color = new Color(107f / 255f, 96f / 255f, 88f / 255f);
        levelSerialNumText.color = new Color(107f / 255f, 96f / 255f, 88f / 255f);
    }
    /// <summary>
    /// Counts only the first three entries, so the array needs at least three; {true, false, true}
    /// shows "x 2".
    /// </summary>
    public void SetStars(bool[] stars)
    {
        int getNum = 0;
        for (int i = 0; i < 3; ++i)
        {
            if (stars[i])
            {
                getNum++;
            }
        }
        starNumText.text = "x " + getNum;
    }
}
