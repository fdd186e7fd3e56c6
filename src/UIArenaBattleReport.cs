/*
 * Builds a list of arena battle report rows from a report list, newest-last entry first, and sends
 * row clicks to the controller as a row index. The back button's listener is added through onEsc.
 * SetController must be called before any row is clicked, since OnReportItem uses the stored
 * controller.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// UIマッチ対戦戦績.
/// </summary>
public class UIArenaBattleReport : Libra.Unity.UI.BaseUGUI
{

    /// <summary>
    /// 戻るボタン.
    /// </summary>
    [SerializeField]
    private Button backBtn;

    /// <summary>
    /// ヘッダーテキスト.
    /// </summary>
    [SerializeField]
    private Text titleText;

    /// <summary>
    /// 戦績リストView.
    /// </summary>
    [SerializeField]
    private GameObject listViewContent;

    public UnityEngine.Events.UnityAction onEsc
    {
        set
        {
            // Each assignment adds another listener to the back button; earlier listeners stay
            // registered.
            backBtn.onClick.AddListener(value);
        }
    }

    /// <summary>
    /// 戦績リストPrefab.
    /// </summary>
    private GameObject[] reportItem;

    /// <summary>
    /// 戦績リスト内容管理クラス.
    /// </summary>
    private ArenaBattleReportItemScript[] reportItemInfo;

    /// <summary>
    /// コントローラー.
    /// </summary>
    private LogicArenaBattleReport mController;

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update()
    {
    }

    /// <summary>
    /// コントローラーセット.
    /// </summary>
    public void SetController(LogicArenaBattleReport controller)
    {
        mController = controller;
    }

    /// <summary>
    /// 更新.
    /// </summary>
    public void RefreshUI(System.Collections.Generic.List<com.tellaren.legend.net.protocol.PArenaBattleReport> reportList)
    {
        int rewardListLenght = reportList.Count;
        reportItem = new GameObject[rewardListLenght];
        reportItemInfo = new ArenaBattleReportItemScript[rewardListLenght];

        GridLayoutGroup grid = listViewContent.GetComponent<GridLayoutGroup>();
        // Padding is counted once per row; for example, cell 100, spacing 10 and padding 5+5 give
        // 120 per row, so 3 reports give 360.
        float contentHeight = (grid.cellSize.y + grid.spacing.y + grid.padding.top + grid.padding.bottom) * rewardListLenght;
        // The content never gets shorter than its current height, so an empty list keeps the
        // existing size.
        contentHeight = Mathf.Max(listViewContent.GetComponent<RectTransform>().sizeDelta.y, contentHeight);
        listViewContent.GetComponent<RectTransform>().sizeDelta = new Vector2(listViewContent.GetComponent<RectTransform>().sizeDelta.x, contentHeight);
        listViewContent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -contentHeight / 2);

        // The counter walks the report list backwards, so with 3 reports row 0 shows reportList[2]
        // and row 2 shows reportList[0].
        int rewardCnt = rewardListLenght - 1;
        for (int i = 0; i < rewardListLenght; i++)
        {
            reportItem[i] = Util3D.CreatePrefabGameObject("UI/Arena/ArenaBattleReportItem", string.Empty);
            reportItem[i].transform.parent = listViewContent.transform;
            reportItem[i].transform.localScale = Vector3.one;
            reportItemInfo[i] = reportItem[i].GetComponent<ArenaBattleReportItemScript>();
            reportItemInfo[i].SetReport(reportList[rewardCnt], i);
            AddBtnDelegateEvent(reportItem[i].GetComponent<ArenaBattleReportItemScript>().repBtn.gameObject, OnReportItem);
            rewardCnt--;
        }
    }

    /// <summary>
    /// ボタンイベント：マッチ対戦リプレイ項目.
    /// </summary>
    /// <param name="obj">リプレイボタン.</param>
    private void OnReportItem(GameObject obj)
    {
        for (int i = 0; i < reportItem.Length; i++)
        {
            // A match needs the replay button to be a direct child of the row's root object.
            if (obj.transform.parent.transform.gameObject == reportItem[i])
            {
                // The index passed is the row's display position, not its position in reportList.
                mController.ReportPlay(i);
            }
        }
    }
}
