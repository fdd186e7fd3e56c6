/*
 * Drives a layered memory replay menu of three panels (type, stage list and chapter list), showing
 * one at a time. OpenPanel hides the tracked panel, shows the new one and pushes it onto
 * panelList; OpenLastPanel pops back one level. Init, which runs on every enable, clears that
 * history and restarts at the type panel. The main quest button builds the stage list, and tapping
 * an unlocked stage builds its chapters, each carrying story dialogue tables read from
 * StoryReader.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using Libra.Unity.UI;

public class UIMemoryPanel : MonoBehaviour , ComIconLayoutGroup.ISelectHandler {

    [SerializeField]
    private ComIconLayoutGroup m_MemoryStageLayout;

    [SerializeField]
    private GameObject m_MemoryTypePanel;

    [SerializeField]
    private ComIconLayoutGroup m_MemoryChapterLayout;

    [SerializeField]
    private Button m_BtnMainQuest;

    [SerializeField]
    private Button m_BtnTwo;

    [SerializeField]
    private Button m_BtnThree;

    /// <summary>
    /// History of opened panels, newest last; the last entry is the one meant to be visible.
    /// </summary>
    private List<GameObject> panelList = new List<GameObject>();

    private GameObject m_CurrentOpenPanel;

    /// <summary>
    /// 开始追忆
    /// </summary>
    public UnityAction<int> OnStartOneMemory = delegate(int a) { };

    private void Awake()
    {
        // Tap-only single selection for the stage layout; the explicit cast below requires every
        // stage icon's obj to be a MemoryStageData.
        var one = ComSelect.Build<ComSingleSelectOnlyTap>(m_MemoryStageLayout.gameObject, true);
        one.onSelect = (IconView iconView) =>
        {
            LegendStageIconView.MemoryStageData data = (LegendStageIconView.MemoryStageData)(iconView.obj);

            // Taps on locked stages do nothing, so no chapter panel opens.
            if (!data.isLock)
            {
                BuildPanelChapterLayout(data.stageid);
            }
        };

        m_BtnMainQuest.onClick.AddListener(delegate() {
            BuildPanelStageLayout();
        });

        m_MemoryStageLayout.SetSelectHandler(one);
    }

    private void OnEnable()
    {
        Init();
    }

    public void UpdateIconView(Dictionary<Libra.Unity.UI.IconView, Libra.Unity.UI.ComIcon> dic)
    {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init() {
        // After clearing, the type panel is the only history entry, so OpenLastPanel called from
        // it returns false.
        panelList.Clear();
        OpenPanel(m_MemoryTypePanel);
    }

    /// <summary>
    /// 打开某一个panel
    /// </summary>
    /// <param name="newPanel"></param>
    private void OpenPanel(GameObject newPanel) {
        // Only the tracked panel is hidden. The new panel is pushed even if it is already in the
        // list, so reopening a panel adds a duplicate entry.
        if (m_CurrentOpenPanel != null)
        {
            m_CurrentOpenPanel.SetActive(false);
        }
        newPanel.SetActive(true);
        m_CurrentOpenPanel = newPanel;

        panelList.Add(newPanel);
    }

    /// <summary>
    /// 打开上一层Panel
    /// </summary>
    /// <returns>返回值，true:成功打开上一层， false:当前已经是第一层</returns>
    public bool OpenLastPanel()
    {
        if (panelList.Count == 0) {
            return false;
        }

        // Remove deletes the first matching entry, which differs from the last index only when a
        // panel was pushed twice. Example: history [type, stage, chapter] hides chapter, shows
        // stage, returns true and leaves [type, stage]. With a single entry, that entry is still
        // removed and false is returned, while the panel stays visible.
        GameObject currentPanel = panelList[panelList.Count - 1];
        panelList.Remove(currentPanel);
        if (panelList.Count != 0)
        {
            GameObject newPanel = panelList[panelList.Count - 1];
            newPanel.SetActive(true);
            m_CurrentOpenPanel = newPanel;
            currentPanel.SetActive(false);
        }
        else {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 构建大关layout
    /// </summary>
    private void BuildPanelStageLayout()
    {
        List<LegendStageIconView.MemoryStageData> list = new List<LegendStageIconView.MemoryStageData>();
        // Stage id -1 is the main quest entry, always unlocked and flagged as opening;
        // BuildPanelChapterLayout gives -1 its own branch.
        LegendStageIconView.MemoryStageData main = new LegendStageIconView.MemoryStageData();
        main.isLock = false;
        main.stageid = -1;
        main.isOpening = true;
        list.Add(main);
        // Adds stages 0, 1 and 2. Stage 0 is always unlocked; the others are unlocked only when
        // IsRegionUnLocked is true, and otherwise isLock keeps its default.
        for (int i = 0; i < 3; i++)
        {
            LegendStageIconView.MemoryStageData temp  = new LegendStageIconView.MemoryStageData();
            temp.stageid = i;
            if (i == 0 || GameData.GetInstance().IsRegionUnLocked(i)) {
                temp.isLock = false;
            }
            list.Add(temp);
        }

        // Shows and pushes the stage panel first, then replaces its icon data and rebuilds it.
        OpenPanel(m_MemoryStageLayout.gameObject);
        m_MemoryStageLayout.SetIconData(LegendStageIconView.CreateViewList(list));
        m_MemoryStageLayout.Build(true, false);
    }

    /// <summary>
    /// 构建当前大关下章节layout
    /// </summary>
    /// <param name="stageid"></param>
    private void BuildPanelChapterLayout(int stageid)
    {
        // Each call appends items with CreateItem, so earlier chapters must be cleared first.
        m_MemoryChapterLayout.ClearAllItems();

        //第一章需要特殊处理
        if (stageid == -1)
        {
            // The main quest stage gets a single chapter, id 1, with three levels whose dialogue
            // comes from fixed tutorial ranges: 1–114, 138–172 and 201–227.
            LegendMemoryIconView.SystemMemoryData data = new LegendMemoryIconView.SystemMemoryData();
            data.id = 1;
            data.name = LocalizationManager.GetInstance().GetString("${UI_MENU_28}");
            data.title = "0";
            data.stageid = stageid;
            List<g.txt.TXTFactory.TXTstory> dialoglist = legend.battle.logic.StoryReader.GetInstance().GetTutorialStoryTable(1, 114);
            // The table fetched before the loop serves level 1 and is swapped out before levels 2
            // and 3 are added.
            for (int i = 1; i < 4; i++)
            {
                if (i == 2) {
                    dialoglist = legend.battle.logic.StoryReader.GetInstance().GetTutorialStoryTable(138, 172);
                }
                if (i == 3)
                {
                    dialoglist = legend.battle.logic.StoryReader.GetInstance().GetTutorialStoryTable(201, 227);
                }
                data.dialogList.Add(dialoglist);
                data.levelId.Add(i);
            }
            data.isLock = false;
            ComChapter temp = m_MemoryChapterLayout.CreateItem().GetComponent<ComChapter>();
            temp.Refresh(data);
        }
        else {
            // Other stages get seven chapters with ids 1 to 7; name and title are the zero-based
            // index.
            for (int i = 0; i < 7; i++)
            {
                LegendMemoryIconView.SystemMemoryData data = new LegendMemoryIconView.SystemMemoryData();
                data.id = i + 1;
                data.name = i.ToString();
                data.title = i.ToString();
                data.stageid = stageid;
                for (int j = 1; j < 9; j++)
                {
                    // Each chapter owns eight consecutive table ids, and each stage owns 56.
                    // Example: stageid 1, i 2, j 3 gives 3 + (2 + 7) * 8 = 75.
                    List<g.txt.TXTFactory.TXTstory> dialoglist = legend.battle.logic.StoryReader.GetInstance().GetTable(j + (i + stageid * 7) * 8);
                    // Missing or empty tables are skipped, so levelId keeps the raw j values and
                    // may have gaps.
                    if (dialoglist != null && dialoglist.Count != 0)
                    {
                        data.dialogList.Add(dialoglist);
                        data.levelId.Add(j);
                    }
                }

                // isLock is only ever cleared here; a chapter that is not unlocked keeps the
                // default.
                if (GameData.GetInstance().IsChapterUnlock(stageid,i)) {
                    data.isLock = false;
                }
                ComChapter temp = m_MemoryChapterLayout.CreateItem().GetComponent<ComChapter>();
                temp.Refresh(data);
            }
        }
        // Pushed on top of the stage panel, so OpenLastPanel returns to the stage list.
        OpenPanel(m_MemoryChapterLayout.gameObject);
    }
}
