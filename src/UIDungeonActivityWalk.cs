/*
 * Drives the dungeon-event walk screen. Awake reads two item ids from formulas and calls
 * RefreshUI, which fills the score, trevi-coin and gem counters, the room count for the current
 * dungeon level and the buff strip. The buttons are exposed only as write-only properties that add
 * listeners, so callers wire the behaviour. The buff strip is rebuilt on each refresh: buffs
 * already held appear at once, buffs listed in BattleOriginalInfo's newDungeonBuff get a delayed
 * pop-in, and that collection is then cleared so a buff animates as new only once. FadeMask steps
 * a CanvasGroup alpha frame by frame on the mask object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using legend.battle.logic;
using g.formula;
using g.save;
using System;
using com.tellaren.legend.net.protocol;
using DG.Tweening;
using System.Collections.Generic;
using Libra.Unity.UI;
using static g.txt.TXTFactory;


public class UIDungeonActivityWalk : BaseUGUI
{
	[SerializeField] private Button m_BtnReset;
    [SerializeField] private Button m_BtnEsc;
    [SerializeField] private Button m_BtnShop;

	[SerializeField] private Text scoreText;
	[SerializeField] private Image scoreImg;
	[SerializeField] private Text treviCoinText;
	[SerializeField] private Image treviCoinImg;
	[SerializeField] private Text gameCoinText;

	[SerializeField] private Text floorsText;
	[SerializeField] private Text currentBattleText;
	[SerializeField] private Text allBattleText;
	
	[SerializeField] private Transform buffListParent;
	[SerializeField] private GameObject bottomTips;

	[SerializeField] private Transform centerP;

	[SerializeField] private GameObject overTips;
	[SerializeField] private GameObject buffItemTemp;

	public Transform crossRoadParent;
	public GameObject chooseRoadTip;
	public GameObject maskObj;

	public Button treviCoinRuleBtn;
	public float fadeTime = 1.5f;

    public bool shopAndResetActive = true;
	

	private int treviCoinItemID;
	private int activityCoinItemID;

	[SerializeField] private Button helpPageBtn;

	/// <summary>
	/// Setter only: each assignment adds another listener to the button rather than replacing
	/// earlier ones, so assigning twice runs both handlers; the three properties below behave the
	/// same way.
	/// </summary>
	public UnityEngine.Events.UnityAction onExitUI
	{
		set
		{
			m_BtnEsc.onClick.AddListener( value );
		}
	}
	public UnityEngine.Events.UnityAction onShopUI
	{
		set
		{
            m_BtnShop.onClick.AddListener(value);
		}
	}
	public UnityEngine.Events.UnityAction onResetUI
	{
		set
		{
			m_BtnReset.onClick.AddListener( value );
		}
	}

	public UnityEngine.Events.UnityAction onTreviCoinRuleBtn
	{
		set
		{
			treviCoinRuleBtn.onClick.AddListener( value );
		}
	}

	private void Awake()
	{

		// Both ids must be set before RefreshUI, which looks up item counts and icons by them.
		treviCoinItemID = (int)GFormula.runIntFormula(ConstantData.Frm_Dungeon_Activty_Trevi_Coin_ID);
		activityCoinItemID = (int)GFormula.runIntFormula( ConstantData.Frm_Dungeon_Activty_Shop_Coin_ID );

		RefreshUI();

		helpPageBtn.onClick.AddListener(() =>
		                                {
			LogicUIHelpPage helpUi = new LogicUIHelpPage();
			helpUi.SetText(LocalizationManager.GetInstance().GetString("${HELP_BUTTON_DUNGEON_EVENT}"));
			LegendRoot.GetInstance().ActiveObj(helpUi);
		});

	}

	public void RefreshUI()
	{
		// The count comes from the player's item list; concatenating with string.Empty turns the
		// number into text.
		scoreText.text = string.Empty + GameData.GetInstance().GetItemNum( activityCoinItemID, GameData.GetInstance().Player.items );
		
		Libra.Unity.UI.PNGs.SetImage(scoreImg, ItemReader.GetInstance().GetTable(activityCoinItemID).icon + "", true);
		
		treviCoinText.text = string.Empty + GameData.GetInstance().GetItemNum( treviCoinItemID, GameData.GetInstance().Player.items );
		
		Libra.Unity.UI.PNGs.SetImage(treviCoinImg, ItemReader.GetInstance().GetTable(treviCoinItemID).icon + "", true);
		
		gameCoinText.text = string.Empty + GameData.GetInstance().gem;
		
		allBattleText.text = " /" + GetRoomNum();
		
		SetBuffListUI();
		
		// Only the last two digits of dungeonLevelId are shown as the room index; for example 1203
		// % 100 gives 3.
		SetCurrentBattleIndex( GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLevelId % 100 );
		
	}
	
	/// <summary>
	/// Counts every row of the event-level table whose dungeon_lv equals the player's current
	/// dungeonLv, giving the total shown after the slash; a level with no rows yields 0.
	/// </summary>
	private int GetRoomNum()
	{
		
		int roomNum = 0;
		
		var tableDic = DungeonEventLevelReader.GetInstance().GetTableDic();
		
		foreach ( TXTdungeonlevel_event tableLevel in tableDic.Values)
		{
			if (tableLevel.dungeon_lv == GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLv)
				
				roomNum ++;
			
		}
		
		return roomNum;
	}

	public void StopResetFade()
	{
		m_BtnReset.GetComponentInChildren<UguiAutoBlink>().StopFade(1);

	}

	public void SetResetBtn(int resetValue)
	{
		// Sets the reset button's label to a localized string and its text to opaque white.
		m_BtnReset.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_BUTTON_2}");

        m_BtnReset.GetComponentInChildren<Text>().color = new Color(1f, 1f, 1f);

	}


	public void SetCurrentBattleIndex(int x)
	{
		

		string dungeonIsOver = SaveDataByKeyValue.GetStringWithPid("IsShowDungeonOver");
		
		bool overDis = false;
		
		// The stored flag is parsed only when non-empty; bool.Parse throws on any text other than
		// "True" or "False" (case-insensitive).
		if (dungeonIsOver != string.Empty)
		{
			overDis = bool.Parse(dungeonIsOver);
		}

				currentBattleText.text = string.Empty + x;
			floorsText.text = string.Empty + GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonLv;


			allBattleText.gameObject.SetActive(true);
			currentBattleText.gameObject.SetActive(true);

	}

	public void ShowBottomTips(string str)
	{
		bottomTips.SetActive(true);
		
		bottomTips.transform.GetComponentInChildren<Text>().text = str;

	}

	public void PopAllDeadText()
	{
	   LegendRoot.GetInstance().PopAutoFadeTips(LocalizationManager.GetInstance().GetString("${UI_WARNING_26}"));
	}

    /// <summary>
    /// Unlike ShowBottomTips, this forces both the background image and the text to full alpha
    /// while keeping their RGB, so the tip shows fully opaque whatever alpha they had.
    /// </summary>
    public void PopIsOverTips()
    {
        bottomTips.SetActive(true);

        var bottomTipsImgColor = bottomTips.transform.GetComponent<Image>().color;

        var textColor = bottomTips.transform.GetComponentInChildren<Text>().color;

        bottomTips.transform.GetComponent<Image>().color = new Color(bottomTipsImgColor.r, bottomTipsImgColor.g, bottomTipsImgColor.b, 1f);

        bottomTips.transform.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_10}");

        bottomTips.transform.GetComponentInChildren<Text>().color = new Color(textColor.r, textColor.g, textColor.b, 1f);
    }

	public void HideBottomTips()
	{
		bottomTips.SetActive(false);
	}

	private void ShowHideBuffListUI()
	{
		for (int i = 0; i < buffListParent.childCount; i++)
		{
			var buffListItem = buffListParent.GetChild(i).gameObject;

			StartCoroutine(HideBuffListUI(buffListItem.transform));

		}
	}

	private IEnumerator HideBuffListUI( Transform tf )
	{
		// speed is one sixtieth of a second times Time.timeScale, so the item grows to 1.2 over
		// 2/60 s and then shrinks to 0 over 4/60 s.
		float speed = 0.016666668f * Time.timeScale;
		
		tf.DOScale( 1.2f, speed * 2f );
		
		
		yield return new WaitForSeconds(speed * 2f);
		
		
		tf.DOScale( 0, speed * 4f );


	}

	/// <summary>
	/// Buffs in newDungeonBuff are skipped here and built by ShowNewBuffAnimation, so each buff
	/// gets one item. Older items are deactivated and destroyed, all but the template.
	/// </summary>
	private void SetBuffListUI()
	{
	    string buffIcon = String.Empty;

	    int buffItemCount = 0;


	    var tmpBuffDungeonDic = GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonBufList;

		// Destroy takes effect at the end of the frame, so childCount and the indices stay stable
		// inside this loop; the template is only hidden, never destroyed.
		for (int i = 0; i < buffListParent.childCount; i++)
		{
			buffListParent.GetChild(i).gameObject.SetActive(false);
			if (buffListParent.GetChild(i).gameObject != buffItemTemp)
				Destroy(buffListParent.GetChild(i).gameObject);
		}

		
	    foreach (PDungeonBuf tmpBuffDungeon in tmpBuffDungeonDic.Values)
	    {
			bool isNew = false;

			// Matching is by bufId, with a linear scan of the new buffs for each held buff.
			foreach (PDungeonBuf PnewBuff in BattleOriginalInfo.GetInstance().newDungeonBuff.Values)
			{
				if(tmpBuffDungeon.bufId == PnewBuff.bufId)
				{
					isNew = true;
					break;
				}
			}

			if(isNew)
				continue;


			GameObject buffListItem =  GameObject.Instantiate(buffItemTemp) as GameObject;
            
            // Assigning parent directly keeps the world transform, so localScale is reset to one
            // afterwards to undo any scaling that the reparenting introduced.
            buffListItem.transform.parent = buffListParent;
            buffListItem.transform.localScale = Vector3.one;
			
			buffListItem.SetActive(true);

			buffListItem.GetComponent<ComDungeonBuff>().SetDungeonBuff(tmpBuffDungeon);
		
	    }


	    // This must run after the loop: it builds the buffs the loop skipped and then clears
	    // newDungeonBuff. Run first, it would clear the set, and the loop would then also add
	    // those buffs as plain items, duplicating them.
	    ShowNewBuffAnimation();

	}


	private void ShowOldBuffAnimation()
	{
		for (int i = 0; i < buffListParent.childCount; i++)
		{
			var buffListItem = buffListParent.GetChild(i).gameObject;
			
			StartCoroutine(OldBuffAnimation(buffListItem.transform));
			
		}
		
	}
	
	/// <summary>
	/// Resets the item to scale 1, swells it to 1.3 over 4/60 s (at timeScale 1), then returns it
	/// to 1 over 2/60 s.
	/// </summary>
	private IEnumerator OldBuffAnimation( Transform tf)
	{
		float speed = 0.016666668f * Time.timeScale;
		tf.localScale = new Vector3(1f,1f,1f);
		
		tf.DOScale( 1.3f, 4 * speed );


		yield return new WaitForSeconds( 4 * speed );


		tf.DOScale( 1f, 2 * speed );
	}

	private void ShowNewBuffAnimation()
	{
		
		foreach (PDungeonBuf pn in BattleOriginalInfo.GetInstance().newDungeonBuff.Values)
		{
			
			GameObject buffListItem =  GameObject.Instantiate(buffItemTemp) as GameObject;
			buffListItem.transform.parent = buffListParent;
			buffListItem.transform.localScale = Vector3.one;
			
			
			buffListItem.SetActive(true);
			
			buffListItem.GetComponent<ComDungeonBuff>().SetDungeonBuff(pn);

			StartCoroutine(NewBuffAnimation(buffListItem.transform));
			
		}
		BattleOriginalInfo.GetInstance().newDungeonBuff.Clear();
	}

	/// <summary>
	/// At timeScale 1 the item waits 35/60 s, fades in while growing from 0.1 to 1.4 over 7/60 s,
	/// dips to 0.6 over 4/60 s and settles at 1 over 2/60 s.
	/// </summary>
	private IEnumerator NewBuffAnimation( Transform tf)
	{
		float speed = 0.016666668f * Time.timeScale;

		//DelayShow of buff
		yield return new WaitForSeconds(speed * 35);

		// A later SetBuffListUI may destroy the item during the wait; Unity's null check on a
		// destroyed Transform then ends the coroutine.
		if (tf == null)
			yield break;
		
		tf.gameObject.SetActive(true);
		
		tf.localScale = new Vector3(.1f,.1f,.1f);
		// Requires a CanvasGroup on the buff template.
		tf.GetComponent<CanvasGroup>().alpha = 0;
		
		//渐现渐现
		tf.GetComponent<CanvasGroup>().DOFade(1f, speed * 7);
		
		tf.DOScale( 1.4f, speed * 7 );
		

		yield return new WaitForSeconds(speed * 7 );


		tf.DOScale( 0.6f, speed * 4 );


		yield return new WaitForSeconds(speed * 4 );


		tf.DOScale( 1f, speed * 2 );
		
	}

	/// <summary>
	/// True shows the mask opaque and fades it to 0 over 0.5, after which ModifyMaskAlpha
	/// deactivates it; false starts it transparent and fades it to 1, leaving it active.
	/// </summary>
	public void FadeMask( bool bValue)
	{

		Debug.LogError("fadadadaedadad" + bValue);
		if(bValue)
		{
			maskObj.SetActive(true);
			
			maskObj.GetComponent<CanvasGroup>().alpha = 1f;
			
			StartCoroutine(ModifyMaskAlpha(0.5f,0f));
		}
		else
		{
			maskObj.SetActive(true);
			maskObj.GetComponent<CanvasGroup>().alpha = 0f;
			
			StartCoroutine(ModifyMaskAlpha(1f,1f));
		}
	}

	private IEnumerator ModifyMaskAlpha(float time, float endValue)
	{

		// One step is applied per frame and the step count is time × 30, so the length is counted
		// in frames: 0.5 gives 15 steps of −1/15 each, starting from alpha 1.
		int allClip = (int) (time * 30f);

		// The delta is taken from the alpha at start, which is why FadeMask sets alpha before
		// starting this coroutine.
		float delta = (endValue - maskObj.GetComponent<CanvasGroup>().alpha)/allClip;
		
		while (allClip > 0)
		{
			
			Debug.LogError(delta);

			allClip --;


			maskObj.GetComponent<CanvasGroup>().alpha += delta;

			yield return 0;
		}

		// Only the fade to 0 deactivates the mask.
		if(endValue == 0)
		{
			maskObj.SetActive(false);
		}
		
		

	}


}
