/*
 * Shows a chapter map of seven chapter buttons for the current stage and turns off the main camera
 * while it is open. Refresh starts two coroutines. SetChapterButtons rebuilds the background, the
 * position layout and the buttons from chapter tables. SetChapterAndHardPop works out the reached
 * chapter from the highest cleared level and opens unlock dialogs one at a time, saving what was
 * shown so it is not shown again. Clicking a button runs ShowLevelList, which opens that chapter's
 * levels and swaps sprites to mark the selection, and Close undoes Refresh.
 */
using System.Collections;
using g;
using g.txt;
using legend.battle.logic;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class UIChapterMap : MonoBehaviour
{
    public delegate void OnLevelClick(int number);

    public UIMap uiMap;
    /// <summary>
    /// Zero-based stage index: its buttons cover chapters stage*7+1 to stage*7+7, and prefab names
    /// use stage+1, so stage 1 gives chapters 8–14 with prefabs C2Bg and LevelPos2.
    /// </summary>
    public int stage;

    protected Camera mainCamera;
    public GameObject panel;
    public OnLevelClick onLevelClick;
    public Button m_BtnEsc;
    /// <summary>
    /// Button i belongs to chapter stage*7+i+1; the array is created on the first SetChapterButtons
    /// and reused afterwards.
    /// </summary>
    Button[] buttons;

    [SerializeField]
    GameObject lvPos;

    /// <summary>
    /// Text children of the LevelPos prefab, used only as position markers for the buttons.
    /// </summary>
    Text[] levelPoses;
    GameObject bgObj;

    /// <summary>
    /// The open dialog; the coroutine polls it until Unity's destroyed-object check makes it equal
    /// null.
    /// </summary>
    private UIUnlockLevelDialog m_UIDialog;
    [SerializeField]
    private HUDPlayerAvatar hudPlayerAvatar;
    [SerializeField]
    private GameObject hudObj;
    [SerializeField]
    private HUDPlayerAvatar backPlayerAvatar;

    [SerializeField]
    private HUDPlayerAvatar resources;
    [SerializeField]
    private GameObject bgMaskImg;

    /// <summary>
    /// Write-only; each assignment adds one more listener instead of replacing the previous one.
    /// </summary>
    public UnityAction onTapEsc
    {
        set
        {
            m_BtnEsc.onClick.AddListener(value);
        }
    }

    void Start()
    {
        bgMaskImg.SetActive(false);
        hudObj.SetActive(false);
        hudPlayerAvatar.onTapSystem = () => uiMap.mController.ClickEsc();

    }

    /// <summary>
    /// Expects Refresh to have run first, since it uses the cached mainCamera.
    /// </summary>
    public void Close()
    {
        bgMaskImg.SetActive(false);
        hudObj.SetActive(false);
        gameObject.SetActive(false);
        uiMap.btnESC.SetActive(true);
        mainCamera.enabled = true;
        uiMap.mController.SetMouseCameraScriptActive(true);
        for (int a = 0; a < 7; a++)
        {
            if (buttons != null && buttons[a] != null)
            {
                Destroy(buttons[a].gameObject);
            }
        }
    }

    /// <summary>
    /// StartCoroutine runs each coroutine up to its first yield at once, and SetChapterButtons only
    /// yields at its end, so the buttons exist before SetChapterAndHardPop can call ShowLevelList.
    /// </summary>
    public void Refresh()
    {
        if (mainCamera == null)
            mainCamera = Camera.main;
        mainCamera.enabled = false;
        uiMap.btnESC.SetActive(false);
        StartCoroutine(SetChapterButtons());
        StartCoroutine(SetChapterAndHardPop());
    }

    public IEnumerator SetChapterAndHardPop()
    {
        int maxClearLvID = uiMap.mController.GetMaxClearLevelID();
        // Eight levels per chapter, with C# integer division truncating toward zero: max 0 gives
        // (−1)/8 = 0, so chapter 1; max 5 gives chapter 1; max 8 gives 1, then the check below
        // raises it to 2; max 9 gives 8/8+1 = 2.
        int chapterID = (maxClearLvID - 1)/8 + 1;
        if (maxClearLvID > 0 && maxClearLvID % 8 == 0)
        {
            chapterID = chapterID + 1;
        }

        // 检查困难关是否开启
        int hardPreID = int.Parse(g.save.SaveDataByKeyValue.GetStringWithPid("HardLevel_PreIDMaxPopedNewUnLock"));
        // Checks the previous chapter (i = 0) and the reached one (i = 1), skipping chapter 0;
        // both are compared with the saved maximum read once before the loop.
        for (int i = 0; i < 2; ++i)
        {
            if (chapterID - 1 + i < 1)
                continue;

            TXTFactory.TXTchapter chapterTable = ChapterReader.GetInstance().GetTable(chapterID - 1 + i);
            if (chapterTable != null)
            {
                // A dialog opens only when the pre level's fourth pass flag is set and its ID is
                // above the saved maximum, which is then raised so it won't open again.
                int preID = LevelReader.GetInstance().GetTable(chapterTable.level_9).pre_id;
                if (GameData.GetInstance().isLevelPass(preID)[3] && preID > hardPreID)
                {
                    m_UIDialog = UIRootPlayerScript.PlayOpenUI("UI/Map/UnlockNewLevelDialog",string.Empty).
                                                    GetComponent<UIUnlockLevelDialog>();
                    m_UIDialog.SetData(chapterTable.level_9, UIUnlockLevelDialogType.UnlockHard);
                    
                    // 保存数据
                    g.save.SaveDataByKeyValue.SetStringWithPid("HardLevel_PreIDMaxPopedNewUnLock", preID.ToString());
                }
                // Waits for the first dialog to close before the level_10 check, so two dialogs
                // are never open together.
                while (m_UIDialog != null)
                {
                    yield return new WaitForSeconds(0.3f);
                }
                preID = LevelReader.GetInstance().GetTable(chapterTable.level_10).pre_id;
                if (GameData.GetInstance().isLevelPass(preID)[3] && preID > hardPreID)
                {
                    m_UIDialog = UIRootPlayerScript.PlayOpenUI("UI/Map/UnlockNewLevelDialog",string.Empty).
                                                    GetComponent<UIUnlockLevelDialog>();
                    m_UIDialog.SetData(chapterTable.level_10, UIUnlockLevelDialogType.UnlockHard);
                    
                    // 保存数据
                    g.save.SaveDataByKeyValue.SetStringWithPid("HardLevel_PreIDMaxPopedNewUnLock", preID.ToString());
                }
            }
        }
        // Waits for any dialog still open from the checks above before the chapter unlock dialog.
        while (m_UIDialog != null)
        {
            yield return new WaitForSeconds(0.3f);
        }

        int chapterPopID = int.Parse(g.save.SaveDataByKeyValue.GetStringWithPid("ChapterID_MaxPopedNewUnLock"));

        // During the FirstBattle tutorial the dialog is skipped, yet the chapter is still saved,
        // so that unlock dialog never shows later.
        if (chapterID > chapterPopID)
        {
            // 像第一个科拉引导，需要忽略掉任何对话框
            if (!TutorialManagerHelper.IsTutorialRunning(TutorialType.FirstBattle))
            {
                m_UIDialog = UIRootPlayerScript.PlayOpenUI("UI/Map/UnlockNewLevelDialog",string.Empty).
                                                    GetComponent<UIUnlockLevelDialog>();
                m_UIDialog.SetData(chapterID, UIUnlockLevelDialogType.UnlockChapter);

                while (m_UIDialog != null)
                {
                    yield return new WaitForSeconds(0.1f);
                }
            
                // Maps the chapter to its button index inside a seven-chapter stage, e.g. chapter
                // 9 gives 8 % 7 = 1.
                ShowLevelList((chapterID - 1) % 7);
            }

            // 保存数据
            g.save.SaveDataByKeyValue.SetStringWithPid("ChapterID_MaxPopedNewUnLock", chapterID.ToString());
        }
    }

    public IEnumerator SetChapterButtons()
    {
        if (levelPoses == null)
        {
            levelPoses = new Text[7];
        }
        if (buttons == null)
        {
            buttons = new Button[7];
        }

        // With width fixed at 1024, height falls as aspect widens: aspect 2.16 gives 650, aspect
        // 1.33 gives 0.83/0.83*118+650 = 768.
        if (UIRootScript.IsDefaultScreenScale())
        {
            float aspect = Screen.width * 1f/Screen.height;
            int designedHeight = (int)((2.16 - aspect) / 0.83 * 118 + 650);
            UIRootScript.SetScreenScale(1024, designedHeight);
        }
        
        // background
        Destroy(bgObj);

        if (lvPos != null)
        {
            Destroy(lvPos);
        }

        // Parented under the panel, then moved to first sibling below so it draws behind the
        // buttons.
        bgObj = Util3D.CreatePrefabGameObject("UI/Map/Levels/C"+(stage+1).ToString()+"Bg", string.Empty); 
        bgObj.transform.parent = panel.transform;
        bgObj.transform.localScale = Vector3.one;
        bgObj.GetComponent<RectTransform>().localPosition = Vector3.zero;
        bgMaskImg.SetActive(true);
        hudObj.SetActive(true);
        // level button positions
        lvPos = Util3D.CreatePrefabGameObject("UI/Map/LevelPos"+(stage+1).ToString(), string.Empty);
        lvPos.name = "LevelPos";
        lvPos.transform.parent = panel.transform;
        lvPos.transform.localPosition = Vector3.zero;
        lvPos.transform.localScale = Vector3.one;


        bgObj.transform.SetAsFirstSibling();

        // Removes buttons from an earlier build; entries that Close already destroyed are skipped
        // by the null check.
        for (int i = 0; i < 7; i++)
        {
            if (buttons != null && buttons[i] != null)
            {
                Destroy(buttons[i].gameObject);
            }
        }
        for (int i = 0; i < 7; i++)
        {
            // The LevelPos prefab needs at least seven children carrying a Text component.
            levelPoses[i] = lvPos.transform.GetChild(i).GetComponent<Text>();
            TXTFactory.TXTchapter tempTable = ChapterReader.GetInstance().GetTable(stage * 7 + i + 1);
            GameObject lvObj = Util3D.CreatePrefabGameObject("UI/Map/Levels/" + tempTable.pic, string.Empty);
            lvObj.name = tempTable.pic + "_" + i.ToString();

            // While the second pass flag of level_8 is unset, a bonus character icon is laid over
            // the button.
            if (!GameData.GetInstance().isLevelPass(tempTable.level_8)[2])
            {
                GameObject getchar = Util3D.CreatePrefabGameObject("UI/Map/Levels/GetChar", string.Empty);
                getchar.transform.SetParent(lvObj.transform);
                getchar.transform.localPosition = new Vector3(0, 21, 0);
                getchar.transform.localScale = new Vector3(0.624f, 0.624f, 0.624f);
                LegendCharIcon iconView =
                    LegendCharIcon.Create(new CharacterData(tempTable.chara_bonus_icon, 1
                        , legend.battle.logic.CharacterOwnership.Self, 0, null, false), false) as LegendCharIcon;

                getchar.transform.GetChild(0).GetComponent<ComIcon>().SetupIcon(iconView);
                //removing useless subviews to solve the problem that disappears when user makes bigger or smaller.
                iconView.comIcon.RemoveSubView("star");
                iconView.comIcon.RemoveSubView("lv");
            }

            buttons[i] = lvObj.GetComponent<Button>();
            buttons[i].gameObject.SetActive(true);

            // Once the button shares the marker's parent, copying anchoredPosition puts it on the
            // marker; z is then zeroed.
            buttons[i].transform.parent = lvPos.transform;
            (buttons[i].transform as RectTransform).anchoredPosition =
                (levelPoses[i].transform as RectTransform).anchoredPosition;
            Vector3 v = (buttons[i].transform as RectTransform).localPosition;
            (buttons[i].transform as RectTransform).localPosition = new Vector3(v.x, v.y, 0);
            if (i == 6)
            {
                (buttons[i].transform as RectTransform).localScale = Vector3.one * 1.5f;
            }
            else
            {
                (buttons[i].transform as RectTransform).localScale = Vector3.one * 1.5f;
            }
            // Needs a child named Image with a Text under it, which also holds the label
            // DisableButton dims.
            buttons[i].transform.FindChild("Image").GetComponentInChildren<Text>().text =
                LocalizationManager.GetInstance().GetString(
                    ChapterReader.GetInstance().GetTable(stage * 7 + i + 1).name);

            AddLevelListener(i);
        }

        uiMap.mController.SetChapterButtons();

        // All the work happens before this single yield.
        yield return 0;
    }

    /// <summary>
    /// num is 0–6; the map opens chapter index stage*7+num, the chosen button gets its pressed
    /// sprite and the others get the highlighted one, which serves as their normal look, while
    /// disabled buttons keep theirs.
    /// </summary>
    public void ShowLevelList(int num)
    {
        m_BtnEsc.gameObject.SetActive(false);
        uiMap.ShowDetailLevels(stage, stage * 7 + num, 1);

        for (int a = 0; a < 7; a++)
        {
            if (a != num && buttons != null && buttons[a] != null)
            {
                if (buttons[a].image.sprite != buttons[a].spriteState.disabledSprite)
                {
                    buttons[a].image.sprite = buttons[a].spriteState.highlightedSprite;
                }
            }
        }

        if (buttons != null && buttons[num] != null)
        {
            buttons[num].image.sprite = buttons[num].spriteState.pressedSprite;
        }
    }

    protected void AddLevelListener(int num)
    {
        // The lambda captures this call's own num, so each button keeps its own index.
        buttons[num].onClick.AddListener(() => ShowLevelList(num));
    }

    /// <summary>
    /// Has no null checks, so it needs all seven buttons built by SetChapterButtons.
    /// </summary>
    public void SetButtonSpriteNormal()
    {
        for (int a = 0; a < 7; a++)
        {
            if (buttons[a].image.sprite != buttons[a].spriteState.disabledSprite)
            {
                buttons[a].image.sprite = buttons[a].spriteState.highlightedSprite;
            }
        }
    }

    /// <summary>
    /// Turning off the component stops clicks; the disabled sprite is what the sprite loops test to
    /// skip the button. The label color drops to 60% RGB and 90% alpha, so calling this twice
    /// darkens it again.
    /// </summary>
    public void DisableButton(int i)
    {
        buttons[i].enabled = false;
        buttons[i].image.sprite = buttons[i].spriteState.disabledSprite;

        Color textColor = buttons[i].transform.FindChild("Image").GetComponentInChildren<Text>().color;
        textColor = new Color(textColor.r * 0.6f, textColor.g * 0.6f, textColor.b * 0.6f, textColor.a * 0.9f);
        buttons[i].transform.FindChild("Image").GetComponentInChildren<Text>().color = textColor;
    }

    void Update()
    {
    }
}
