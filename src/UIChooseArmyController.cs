/*
 * Formation controller for the army choice screen. OnCreate builds the UIChooseArmy view, links it
 * back to this controller and registers for save responses on message 1011. Leaving, ordinary
 * battles and formation switches all save first through ClickSaveFormation. The response handler
 * then acts on the isNeedEsc, isNeedBattle and direction flags set just before the save. OnDestroy
 * cancels the receiver.
 */
using UnityEngine;
using Libra.Unity;
using Libra.Unity.UI;
using LitJson;
using g;
using g.save;

public class UIChooseArmyController : UIFormationNewController ,UIChooseArmy.IForamtionBack
{
    public UIChooseArmyController.NoParamVoider escEvent;

    /// <summary>
    /// Invoked from the save response with the level id, friend ids and six-man index when a battle
    /// was requested.
    /// </summary>
    public UIChooseArmyController.OnSendBattleRequest sendBattleRequestHandle;
    private UIChooseArmy mUIFormationBack;
    public sbyte[] friendID;
    private bool isNeedBattle;
    private bool direction;
    private bool isNeedEsc;
    public int nowLevelID;
    public int nowDifficulty = 1;

	//六将对战回调
	public int sixManListIndex=-1;
	
	//显示相关
	protected override void OnCreate()
    {
		// A negative index means no six-man character; it is resolved before base.OnCreate runs.
		if(sixManListIndex>=0){
			sixManCharacter =  GameData.GetInstance().SixManList[sixManListIndex];
		}
		else
		{
			sixManCharacter  = null;
		}
		
        base.OnCreate();
        isNeedBattle = false;
        isNeedEsc = false;
        // OnDestroy undoes this registration with the same handler, so the two calls must stay
        // paired.
        NetworkManager.GetHandler().RegisterResponseReceiver(1011,
                OnMsg_SaveFormation
                );

        nowLevelID = BattleOriginalInfo.GetInstance().LevelID;

        //构造界面
        mUIFormationBack = UIRootScript.AddPrefabComponentTo("UI/Formation/UIChooseArmy",
            UIScript.transform).GetComponent<UIChooseArmy>();
        mUIFormationBack.GetComponent<Animator>().Play("ClosedToOpen");
        mUIFormationBack.SetController(this);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(1011,
            OnMsg_SaveFormation
            );
    }

    protected override void OnGetFocus()
    {
        base.OnGetFocus();
        mUIFormationBack.GetComponent<Animator>().Play("ClosedToOpen");
    }
    protected override void OnLoseFocus()
    {
        base.OnLoseFocus();
        mUIFormationBack.GetComponent<Animator>().Play("OpenToClosed");
    }

    protected override void Finish()
    {
        mUIFormationBack.GetComponent<Animator>().Play("OpenToClosed");
        base.Finish();
    }

    /// <summary>
    /// Esc only sets the flag and saves; the screen closes in the save response.
    /// </summary>
    public void ClickEsc()
    {
        isNeedEsc = true;
        ClickSaveFormation();
    }

    private void ProcessFriendID()
    {
        friendID = base.ProcessFriendID();
    }

    //战斗相关
    public void ClickBttle()
    {
        // The temp list is rebuilt from the two original lists, non-const entries first, before
        // any check, so it changes even when the battle is refused.
        GameData.GetInstance().tempInFormationChars.Clear();
        for (int i = 0; i < GameData.GetInstance().originalInFormationChar.Count; i++)
        {
            GameData.GetInstance().tempInFormationChars.Add(GameData.GetInstance().originalInFormationChar[i]);
        }
        for (int i = 0; i < GameData.GetInstance().originalInFormationCharConst.Count; i++)
        {
            GameData.GetInstance().tempInFormationChars.Add(GameData.GetInstance().originalInFormationCharConst[i]);
        }
        // Both checks only log and return, leaving isNeedBattle unset, so no save or battle
        // follows.
        if (CheckIsNoCharacter() <= 0)
        {
            Debug.Log("战斗人数不能为0");
            return;
        }
        
        if (GridChecker.CheckGridNum() == false)
        {
            Debug.LogError("格子不够！");
            return;
        }
		// For battle types 53 and 54 the battle starts at once, with no save and no friend
		// processing.
		if(BattleOriginalInfo.GetInstance().BattleType == 53 || BattleOriginalInfo.GetInstance().BattleType == 54)
		{
			if(sixManIndex != -1)
			{
				BattleOriginalInfo.GetInstance().SixManIndex = sixManIndex;
				BattleOriginalInfo.GetInstance().SixManCharacter = sixManCharacter;
			}
			else
			{
				BattleOriginalInfo.GetInstance().SixManIndex = -1;
				BattleOriginalInfo.GetInstance().SixManCharacter  =null;
			}
			GoBattleHelper.GoMainBattleDirectly(nowLevelID,BattleOriginalInfo.GetInstance().BattleType);
			return;
		}
        // Battle info and friend ids are prepared before the save, and the save response then
        // sends them.
        SaveToBattleOriginalInfo();
        ProcessFriendID();

        isNeedBattle = true;
        this.ClickSaveFormation();
    }

    public void CloseExistedUIFormation()
    {
        GameObject clone = GameObject.Find("UIFormation(Clone)");
        if (clone != null)
        {
            LegendRoot.GetInstance().CancelTopUI();
        }
    }
    /// <summary>
    /// Counts the non-zero ids among the first six armyIDArray slots; for example, 5,0,7,0,0,0
    /// gives 2.
    /// </summary>
    private int CheckIsNoCharacter()
    {
        int result = 0;
        for (int i = 0; i < 6; i++)
        {
            if (armyIDArray[i] != 0)
            {
                result += 1;
            }
        }
        return result;
    }

    private void OnMsg_SaveFormation(LResponse response)
    {
        // Esc takes precedence over both battle and switching.
        if (isNeedEsc)
        {
            Finish();

            if (escEvent != null)
            {
                escEvent();
            }

            return;
        }

        if (isNeedBattle)
        {
            if (sendBattleRequestHandle != null)
            {
                sendBattleRequestHandle(this.nowLevelID, this.friendID,sixManIndex);
            }
        }
        else
        {
            // While characters are loading, the switch is dropped and the index stays unchanged.
            if (m_FormationScript.isCharLoading)
            {
                return;
            }

            if (direction == false)
            {
                DefaultArmy--;
            }
            else
            {
                DefaultArmy++;
            }

            // Wraps the index. With formationNum 3, going back from 0 gives -1 and then 2; going
            // forward from 2 gives 3 and then 0. formationNum must be above zero.
            if (DefaultArmy < 0)
                DefaultArmy += formationNum;
            DefaultArmy %= formationNum;

            // The chosen index is stored per player before the view updates.
            SaveDataByKeyValue.SetStringWithPid("NowIndexOFFormation",
                DefaultArmy.ToString());
            SetNowShowFormation();
            Debug.Log("阵容Index:" + DefaultArmy);
            UIScript.ModifyItem(DefaultArmy);
        }
    }

    /// <summary>
    /// Stores the direction so the save response knows which way to move; the move itself happens
    /// only once that response arrives.
    /// </summary>
    public override void OnSwitchFormation(bool direction)
    {
        this.direction = direction;
        ClickSaveFormation();
    }

    public delegate void NoParamVoider();

    public delegate void OnSendBattleRequest(int levelID, sbyte[] friendID, int friendPostion);
}
