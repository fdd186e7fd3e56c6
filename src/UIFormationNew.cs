/*
 * View for the formation screen that forwards button taps to a UIFormationNewController, which
 * does the switching, saving and slot editing. SetController must be called before the buttons
 * respond, since it stores the controller and binds the handlers. The leader button toggles a
 * leader-selection mode. In that mode the button blinks and formation script movement is turned
 * off through the controller until the button is pressed again.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
using DG.Tweening;
using static g.txt.TXTFactory;
using legend.battle.logic;

public class UIFormationNew : BaseUGUI {
    public UIFormationNewController mController;

	public GameObject battleFormationChooseBtn;
	public GameObject saveBtn;

    public GameObject rightBtn;

    public GameObject leftBtn;

    public GameObject leaderBtn;
    public GameObject[] switchBtn;

    public long leaderIndex;

	//选择队长选中角色的序号
    protected int dragIconIndex = -1;

    protected bool switchFlag;

    protected int firstNotNullArmyID = 0;
    public bool needChooseLeader = false;

    public Text AllBattlePointTxt;

	private void SetSixMan()
	{
		int id = mController.sixManCharacter.characterId;
		if(id != -1)
		{
			TXTcharacter txtcharac= CharacterReader.GetInstance ().GetTable (id);
		}
	}

    public void SetDungeonModle()
    {
        rightBtn.SetActive(false);
        leftBtn.SetActive(false);
    }

    //修正子物体layer为UGUI的 layer
    private void setLayer(GameObject obj)
    {
        obj.layer = 8;
        if (obj.transform.childCount > 0)
        {
            // GetComponentInChildren<Transform> returns obj's own transform, and enumerating it
            // walks the direct children; the recursion covers deeper levels.
            foreach (Transform child in obj.GetComponentInChildren<Transform>())
            {
                setLayer(child.gameObject);
            }
        }
    }

    public void SetController(UIFormationNewController controller)
    {
        mController = controller;
        Init();
    }

    //UI资源绑定，按钮事件绑定
    private void Init()
    {
        needChooseLeader = false;

        InitBtnEvent();
    }

    private void InitBtnEvent()
    {
        AddBtnDelegateEvent(rightBtn, OnRightBtn);
        AddBtnDelegateEvent(leftBtn, OnLeftBtn);
        AddBtnDelegateEvent(leaderBtn, OnLeaderBtn);
        AddBtnDelegateEvent(saveBtn, OnSaveFormationBtn);
    }

    public void SetAllBattlePoint(int bp)
    {
        AllBattlePointTxt.text = bp+"";
    }

	private void OnRightBtn(GameObject btn)
	{
        mController.OnSwitchFormation(true);
	}

    void OnLeftBtn(GameObject btn)
    {
        mController.OnSwitchFormation(false);
    }

    void OnLeaderBtn(GameObject obj)
    {
        Debug.Log("dian ji dui zhang an niu");
        // Each tap flips needChooseLeader. Entering the mode starts the blink and turns movement
        // off, and leaving it stops the blink and turns movement back on.
        if(!needChooseLeader)
        {
            needChooseLeader = true;
            LeaderBtnBlink();
            Debug.Log("请选择队长");
            mController.SetFormationScriptMoveActive(false);
        }
        else
        {
            needChooseLeader = false;
            LeaderbtnNoBlink();
            mController.SetFormationScriptMoveActive(true);
        }
    }

    void OnSwitchBtn(GameObject obj)
    {
        // Checks the first six entries of switchBtn, so the array needs at least six; the matched
        // index goes to ClickModifyFormation.
        for (int i = 0; i < 6; i++)
        {
            if (obj == switchBtn[i])
            {
                mController.ClickModifyFormation(i);
                break;
            }
        }
    }

    void LeaderBtnBlink()
    {
        // A loop count of -1 repeats the fade indefinitely, yoyoing between transparent and the
        // current alpha over one second each way, until LeaderbtnNoBlink kills it.
        leaderBtn.GetComponent<Image>().DOFade(0f, 1f).SetLoops(-1, LoopType.Yoyo);
    }
    public void LeaderbtnNoBlink()
    {
        // DOKill(true) completes the running tween before killing it. Alpha then fades back to 1
        // over half a second so the button ends fully visible.
        leaderBtn.GetComponent<Image>().DOKill(true);
        leaderBtn.GetComponent<Image>().DOFade(1f, 0.5f);
    }

    //切换编队
    public void ModifyItem(int index)
    {
        // Writes a localized prefix plus the 1-based index into the child named Text on the
        // formation choose button.
        battleFormationChooseBtn.transform.Find("Text").GetComponent<Text>().text = LocalizationManager.GetInstance().GetString("${UI_MENU_7}")+(index+1);
    }

    #region 保存队伍信息
    public void OnSaveFormationBtn(GameObject obj)
    {
        mController.ClickSaveFormation();
    }
    #endregion
}
