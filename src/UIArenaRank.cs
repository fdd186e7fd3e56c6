/*
 * Shows the arena ranking as a scrolling list that grows one page at a time. UIArenaRankController
 * first passes itself in through SetController, which creates the row lists and hooks the scroll
 * rect's drag-down event. It then calls RefreshUI for each page it loads, and RefreshUI adds one
 * row prefab per entry and enlarges the scroll content. Dragging down at the end runs
 * DownDragEvent, which asks the controller for the next page until the last page has arrived. The
 * left, right and back buttons also only forward to the controller.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Libra.Unity;
using System.Collections.Generic;
using UnityEngine.Events;
using legend.battle.logic;
using System;
using legend.ConstantEnum;
using com.tellaren.legend.net.protocol;

public class UIArenaRank : Libra.Unity.UI.BaseUGUI
{
    [SerializeField]
    private Button backBtn;
    [SerializeField]
    private Button rightBtn;
    [SerializeField]
    private Button leftBtn;
    [SerializeField]
    private Text titleText;
    [SerializeField]
    private GameObject listViewContent;
    [SerializeField]
    private GameObject loadingObj;
    [SerializeField]
    private PjScrollRect scrollRect;
    [SerializeField]
    private Text rankingTxt;
    [SerializeField]
    private Text BattlePointTxt;
    /// <summary>
    /// Row objects in display order; the count tells RefreshUI where the next page's rows start.
    /// </summary>
    private List<GameObject> rankItem;
    /// <summary>
    /// Holds the icon component of each row, at the same index as in rankItem.
    /// </summary>
    private List<ComArenaEnemyIcon> rankItemInfo;
    /// <summary>
    /// 控制器
    /// </summary>
    private UIArenaRankController mController;

    public bool isDownDraging = false;

    /// <summary>
    /// Wires the three buttons and shows the player's own rank and attack-formation battle point;
    /// either text is skipped when it is unassigned.
    /// </summary>
    void Start()
    {
        AddBtnDelegateEvent(leftBtn.gameObject, OnLeftBtn);
        AddBtnDelegateEvent(rightBtn.gameObject, OnRightBtn);
        AddBtnDelegateEvent(backBtn.gameObject, OnEscBtn);
        if (rankingTxt != null)
        {
            rankingTxt.text = GameData.GetInstance().Arena.myRanking + string.Empty;
        }

        if (BattlePointTxt != null)
        {
            BattlePointTxt.text = BattleOriginalInfo.GetInstance().arenaAttackFormationBattlePoint + string.Empty;
        }
	}

    void Update()
    {
   
    }

    /// <summary>
    /// Turns the scroll rect back on after a 0.1 second wait.
    /// </summary>
    IEnumerator SetScrollRectActive()
    {
        yield return new WaitForSeconds(0.1f);
        scrollRect.enabled = true;
    }

    /// <summary>
    /// Keeps the received entry at the player's own ranking, because RefreshUI shows local player
    /// data in that row instead; later rows in the name-match branch display it.
    /// </summary>
    PArenaEnemy tempEnemy;
    /// <summary>
    /// Set once the last page has loaded, which stops DownDragEvent from asking for more.
    /// </summary>
    bool isMax = false;
    /// <summary>
    /// At the end of the list this only clears the drag flag. Otherwise it waits one frame and
    /// requests the next page, and RefreshUI clears the flag once the new rows are added.
    /// </summary>
    IEnumerator DownDragEvent()
    {
        if (isMax)
        {
            scrollRect.isDragDowning = false;
        }
        else
        {
            yield return 0;
            mController.PageTuring(false);
        }
    }

    /// <summary>
    /// Resets the row lists and isMax so that a new controller pages from an empty list.
    /// </summary>
    public void SetController(UIArenaRankController controller)
    {
        mController = controller;
        rankItem = new List<GameObject>();

        Debug.Log("new rankitem");
        rankItemInfo = new List<ComArenaEnemyIcon>();
        isMax = false;
        scrollRect.dragDownEvent = delegate()
        {
            StartCoroutine(DownDragEvent());
        };
    }

    /// <summary>
    /// Adds the page's entries after the rows already shown, so pages build up one list and are not
    /// swapped out.
    /// </summary>
    public void RefreshUI(int page, PArena arena)
    {
        int myLength;
        if (rankItem != null)
        {
            myLength = rankItem.Count;
            Debug.Log("rankitem is not null");
        }
        else
        {
            myLength = 0;
            Debug.Log("rankitem is null");
        }

        int allLenth = myLength + arena.arenaEnemies.Length;
        Debug.Log("allLenth:" + allLenth);

        GridLayoutGroup grid = scrollRect.content.gameObject.GetComponent<GridLayoutGroup>();

     
        // The content height is padding.top plus one spacing and one cell per row. Example: with
        // padding 10, spacing 5 and cell 95, seven rows give 710 and fourteen give 1410, so
        // offsetValue is 700.
        float offsetValue = grid.padding.top + allLenth * (grid.spacing.y + grid.cellSize.y) - scrollRect.content.sizeDelta.y;
        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, grid.padding.top + allLenth * (grid.spacing.y + grid.cellSize.y));
       
     
        // Moving the content down by half the growth, 350 in the example, keeps the top rows still
        // on screen when the content's pivot is at its vertical centre.
        scrollRect.content.anchoredPosition -= new Vector2(0, offsetValue / 2);

        // Example: with 7 rows shown and 7 new entries, i runs from 7 to 13 and reads entries 0 to
        // 6.
        for (int i = myLength; i < allLenth; i++)
        {
            GameObject item = Util3D.CreatePrefabGameObject("UI/Arena/ArenaRankItem", string.Empty);
            ComArenaEnemyIcon info = item.GetComponent<ComArenaEnemyIcon>();
            if (arena.arenaEnemies[i - myLength] != null)
            {
                // The row at the player's own ranking is built from local data (name, level,
                // portrait, pid and attack-formation battle point), so it shows the player's
                // current figures rather than the server's copy.
                if (arena.arenaEnemies[i - myLength].ranking == GameData.GetInstance().Arena.myRanking)
                {
                    PArenaEnemy pae = new PArenaEnemy();
					pae.name = GameData.GetInstance().Player.name;
                    pae.lv = GameData.GetInstance().Player.lv;
                    pae.ranking = GameData.GetInstance().Arena.myRanking;
                    pae.portrait = GameData.GetInstance().Player.portrait;
                    pae.pid = GameData.GetInstance().pid;
                    pae.aranaBattlePoint = BattleOriginalInfo.GetInstance().arenaAttackFormationBattlePoint;
                    info.SetPlayer(pae);

                    tempEnemy = arena.arenaEnemies[i - myLength];

                    sbyte[] targetID = pae.pid;
                    // Each delegate captures its own targetID local, so every row's formation
                    // button asks about that row's pid.
                    info.onQueryFormationBtn = delegate()
                    {
                        mController.SendGetFormation(targetID);
                    };
                }
                else if (arena.arenaEnemies[i - myLength].name != GameData.GetInstance().Player.name)
                {
                    info.SetPlayer(arena.arenaEnemies[i - myLength]);

                    sbyte[] targetID = arena.arenaEnemies[i - myLength].pid;
                    info.onQueryFormationBtn = delegate()
                    {
                        mController.SendGetFormation(targetID);
                    };
                }
                else
                {
                    // tempEnemy is set only by an earlier row at the player's own ranking; without
                    // that row this branch shows the row as it arrived.
                    PArenaEnemy shownEnemy = tempEnemy ?? arena.arenaEnemies[i - myLength];
                    info.SetPlayer(shownEnemy);
                    sbyte[] targetID = shownEnemy.pid;
                    info.onQueryFormationBtn = delegate()
                    {
                        mController.SendGetFormation(targetID);
                    };
                }
            }
            info.SetRankOvermatchUI(info.dataArenaEnemy.ranking);
            // Setting parent keeps the world transform, so localScale is reset to one to undo any
            // scaling from the parent.
            item.transform.parent = listViewContent.transform;
            item.transform.localScale = Vector3.one;
            rankItem.Add(item);
            rankItemInfo.Add(info);
        }

        Debug.Log(rankItem.Count);
		// Moves the loading indicator under the newest last row so it stays at the end of the
		// list.
		loadingObj.transform.transform.parent = rankItem[rankItem.Count - 1].transform;
        loadingObj.transform.transform.localScale = Vector3.one;
        // Pages hold 7 entries and the list stops at 100. Page 13 gives 98, so more can follow;
        // page 14 gives 105, which marks the end and hides the loader.
        if ((page + 1 )* 7 > 100)
        {
            isMax = true;
            loadingObj.SetActive(false);
        }
        scrollRect.isDragDowning = false;
    }

    /// <summary>
    /// Hides the left button on page 0 and the right button from page 14 on, using the same
    /// 7-per-page and 100-entry test as RefreshUI.
    /// </summary>
    void ModifyLeftRightBtnShow(int page)
    {
        leftBtn.gameObject.SetActive(true);
        rightBtn.gameObject.SetActive(true);
        if (page == 0)
        {
            leftBtn.gameObject.SetActive(false);
        }

        if ((page + 1) * 7 > 100)
        {
            rightBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Left goes to the previous page and right to the next; both load through the controller's
    /// GetData.
    /// </summary>
    void OnLeftBtn(GameObject btn)
    {
        mController.PageTuring(true);
    }

    void OnRightBtn(GameObject btn)
    {
        mController.PageTuring(false);
    }

    private void OnEscBtn(GameObject btn)
    {
        mController.OnHandleClose();
    }
}
