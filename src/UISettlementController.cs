/*
 * Runs the settlement screen shown after a battle: OnCreate loads the UISettlement prefab, hooks
 * the view's callbacks to this controller and passes it the lists of new characters and props.
 * SetData records the player before and after the battle and reads the win flag from
 * BattleOriginalInfo. ShowUI rebuilds the view, first showing the arena-highest screen when
 * needShowArenaHighestUI is set. The exit methods clear the replay flag, close this UI with Finish
 * and then call an optional callback. The view's buttons lead back here to start the current or
 * the next level.
 */
using UnityEngine;
using System.Collections.Generic;
using Libra.Unity.UI;
using g;
using com.tellaren.legend.net.protocol;

public class UISettlementController : LIBUnityUIObj<UISettlement>
{
	public delegate void NoParamFunc();
	public delegate void OneIntFunc(int levelID);

	public PPlayer originalPlayer;
	public PPlayer nowPlayer;
	public bool isWin = false;
    public bool needShowArenaHighestUI = false;
    public NoParamFunc transPortHandle;
    public NoParamFunc transportToGotoGemDrawCard;
    public UISettlement.NoParamFunc showLevelUpUIHandle;
    public OneIntFunc goSixmanHandle;
	private bool isFirst = false;
    private List<PCharacter> newCharDic = new List<PCharacter>();
    private Dictionary<int, int> newPropDic = new Dictionary<int, int>();
    #region OnCreate & OnDestroy
    protected override void OnCreate()
    {
        
		base.OnCreate ();
		isFirst = true;
		SetPrefab ("UI/Settlement/UISettlement", string.Empty);

		// The delegate is copied only at this point, so a showLevelUpUIHandle assigned after
		// OnCreate never reaches the view.
		UIScript.showLevelUpUI = showLevelUpUIHandle;
        UIScript.UIAnimationEndEvent = UIScriptAnimationEndEvent;
        UIScript.onReChallangeBtn = OnReChallangeBtn;
        UIScript.onNextChallangeBtn = OnNextChallangeBtn;

        UIScript.SetPanelsActive(true);
        // The view keeps these list references. SetData swaps in new lists, and the view sees
        // those only after ShowUI assigns them again.
        UIScript.newCharDic = newCharDic;
        UIScript.propDic = newPropDic;
        UIScript.SetController(this);
        UIScript.Init ();

    }

	public void SetData(){
		originalPlayer = GameData.GetInstance ().Player;
		nowPlayer = GameData.GetInstance ().Player;
		isWin = BattleOriginalInfo.GetInstance ().Result;
	}

	/// <summary>
	/// A null argument keeps the list already held, so passing null never clears characters or
	/// props set earlier.
	/// </summary>
	public void SetData(PPlayer oldPlayer, PPlayer newPlayer, List<PCharacter> newChars = null, Dictionary<int, int> newProps = null)
	{
		originalPlayer = oldPlayer;
		nowPlayer = newPlayer;
		isWin = BattleOriginalInfo.GetInstance ().Result;
        if (newChars != null)
        {
            newCharDic = newChars;
        }
        if (newProps != null)
        {
            newPropDic = newProps;
        }
    }

    public void ShowUI()
    {
        // The settlement view is rebuilt only when the arena screen reports its destruction
        // through onObjDestroy, so the two screens never show at once.
        if(needShowArenaHighestUI)
        {
            LogicArenaHighest logicArenaHighest = new LogicArenaHighest();

            LegendRoot.GetInstance().ActiveObj(logicArenaHighest);
            logicArenaHighest.onObjDestroy = () => {
                UIScript.SetPanelsActive(true);
                UIScript.newCharDic = newCharDic;
                UIScript.propDic = newPropDic;
                UIScript.SetController(this);
                UIScript.Init();
            };

        }
        else
        {
            UIScript.SetPanelsActive(true);
            UIScript.newCharDic = newCharDic;
            UIScript.propDic = newPropDic;
            UIScript.SetController(this);
            UIScript.Init();
        }
    }


    protected override void OnDestroy()
    {
        base.OnDestroy ();
    }
    #endregion

    public void TransportToCity()
	{
        // The flags are set before Finish closes this UI, and the callback runs last.
        BattleOriginalInfo.GetInstance().IsRep = false;
        BattleOriginalInfo.GetInstance ().isOverUIShow = true;
        Finish();
        if (transPortHandle != null)
        {
            transPortHandle();
        }
    }

    public void TransportToGotoGemDrawCard(){
    	BattleOriginalInfo.GetInstance ().IsRep = false;
        BattleOriginalInfo.GetInstance ().isOverUIShow = true;
        Finish();
        if (transportToGotoGemDrawCard != null)
        {
            transportToGotoGemDrawCard();
        }
    }



	public void TransportToSixman(int levelID)
	{
		if (goSixmanHandle != null)
		{
			goSixmanHandle(levelID);
		}
	}

	/// <summary>
	/// Runs when the view's animation ends. Only then is the game data's player replaced with the
	/// post-battle player, and a null nowPlayer is logged instead.
	/// </summary>
	private void UIScriptAnimationEndEvent()
	{
		if (nowPlayer != null)
			GameData.GetInstance ().PlayerReplace2 (nowPlayer);
		else
			Debug.LogError ("nowplayerdata is null");
	}

    private void OnReChallangeBtn()
    {
        TransportToSixman(BattleOriginalInfo.GetInstance().LevelID);
    }

    private void OnNextChallangeBtn()
    {
        // Both buttons go through TransportToSixman, so nothing happens if goSixmanHandle is
        // unset. For example, level 12 leads to 13 here and to 12 on rechallenge.
        TransportToSixman(BattleOriginalInfo.GetInstance().LevelID + 1);
    }
}
