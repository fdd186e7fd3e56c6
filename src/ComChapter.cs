/*
 * Fills one chapter cell of the memory list: a title image from the chapter id, a banner that
 * turns grey when the chapter is locked, and a list of entries for its levels. Tapping an unlocked
 * entry asks for confirmation; on button 1 it plays that entry's dialog in a story box after half
 * a second. Entries for stageid -1 are all unlocked and named from localized menu strings. Other
 * entries are named from level table rows and unlocked only where GameData reports the level
 * unlocked.
 */
using static g.txt.TXTFactory;
using legend.battle.logic;
using Libra;
using Libra.Unity.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ComChapter : ComIcon
{
    [SerializeField]
    private Text m_TxtTitle;

    [SerializeField]
    private Image m_BG;

    [SerializeField]
    private Image m_ImgTitle;

    [SerializeField]
    private ComIconLayoutGroup m_ContentLayoutGroup;

    public void Refresh(LegendMemoryIconView.SystemMemoryData data)
    {
        PNGs.SetImage(m_ImgTitle, "huixiang_word_0" + data.id);
        if (data.isLock)
        {
            PNGs.SetImage(m_BG, "huixiang_banner_grey");
        }
        else
        {
            PNGs.SetImage(m_BG, "huixiang_banner");
        }
        ComSingleSelectOnlyTap comSingleSelectOnlyTap = ComSelect.Build<ComSingleSelectOnlyTap>(m_ContentLayoutGroup.gameObject);
        comSingleSelectOnlyTap.onSelect = delegate(IconView iconView)
        {
            LegendMemoryIconView.SystemMemoryData leveldata = (LegendMemoryIconView.SystemMemoryData)iconView.obj;
            Debug.Log("leveldata" + leveldata.id);
            // Taps on locked entries do nothing.
            if (!leveldata.isLock)
            {
                LegendRoot.GetInstance().PopQueryDialog(LocalizationManager.GetInstance().GetString("${UI_SYS_90}"), delegate(AlertDialog alertDialog, byte whichBtn, int dialogID)
                {
                    alertDialog.Cancel();
                    if (whichBtn == 1)
                    {
                        // Waits 0.5 seconds from the current time before opening the story box
                        // with this entry's dialog.
                        LegendRoot.GetInstance().DoWaitForTime(Time.time, 0.5f, delegate
                        {
                            LegendRoot.GetInstance().ActiveObj(new LogicStoryBox(leveldata.dialog));
                        });
                    }
                });
            }
        };
        m_ContentLayoutGroup.SetSelectHandler(comSingleSelectOnlyTap);
        List<LegendMemoryIconView.SystemMemoryData> list = new List<LegendMemoryIconView.SystemMemoryData>();
        for (int i = 0; i < data.levelId.Count; i++)
        {
            if (data.stageid == -1)
            {
                LegendMemoryIconView.SystemMemoryData systemMemoryData = new LegendMemoryIconView.SystemMemoryData();
                systemMemoryData.id = i;
                // Entry i reads menu string 25 + i, so the first entry uses UI_MENU_25.
                systemMemoryData.name = "          " + data.levelId[i] + " . " + LocalizationManager.GetInstance().GetString("${UI_MENU_" + (25 + i) + "}");
                systemMemoryData.dialog = data.dialogList[i];
                systemMemoryData.isLock = false;
                list.Add(systemMemoryData);
                continue;
            }
            // Seven chapters per stage and eight levels per chapter: id 2, stageid 1 and level 3
            // give chapterIndex 8 and level key 67.
            int chapterIndex = data.id - 1 + data.stageid * 7;
            LegendMemoryIconView.SystemMemoryData systemMemoryData2 = new LegendMemoryIconView.SystemMemoryData();
            TXTlevel table = LevelReader.GetInstance().GetTable(chapterIndex * 8 + data.levelId[i]);
            string levelName = LocalizationManager.GetInstance().GetString(table.name);
            systemMemoryData2.id = i;
            systemMemoryData2.name = string.Concat(data.id, " - ", data.levelId[i], "          ", levelName);
            systemMemoryData2.dialog = data.dialogList[i];
            systemMemoryData2.title = i.ToString();
            // isLock starts true in SystemMemoryData, so an entry stays locked unless this check
            // passes.
            if (GameData.GetInstance().IsLevelUnlock(chapterIndex * 8 + data.levelId[i]))
            {
                systemMemoryData2.isLock = false;
            }
            list.Add(systemMemoryData2);
        }
        // The entries are wrapped as memory icon views and the layout is rebuilt with them.
        m_ContentLayoutGroup.SetIconData(LegendMemoryIconView.CreateViewList(list));
        m_ContentLayoutGroup.Build(true);
    }
}
