/*
 * Shows gem and floor counters for the dungeon battle screen and turns clicks on the entryObj
 * objects into an index passed to the onEntry delegate.
 */
using UnityEngine;
using UnityEngine.UI;
using legend.battle.logic;
using g.formula;
using g.save;
using com.tellaren.legend.net.protocol;
using DG.Tweening;
using Libra.Unity.UI;

public class UIDungeonBattle : BaseUGUI
{
	[SerializeField] private Button m_BtnEsc;
	[SerializeField] private Text scoreText;
	[SerializeField] private Text dungeonCoinText;
	[SerializeField] private Text gameCoinText;
	[SerializeField] private Text floorsText;
	[SerializeField] private GameObject[] entryObj;

	public UnityEngine.Events.UnityAction onExitUI
	{
		set
		{
			m_BtnEsc.onClick.AddListener( value );
		}
	}

	private void Awake()
	{
		// RefreshUI runs only here, so the counters reflect the state when the screen was created.
		RefreshUI();
		AddEvents();
	}

	private void AddEvents() 
	{
		for (int i = 0; i < entryObj.Length; i++) 
		{
			AddBtnDelegateEvent(entryObj[i], OnEntry);
		}
	}

	private void RefreshUI()
	{
		gameCoinText.text = "宝石：" + GameData.GetInstance().gem;
		floorsText.text = BattleOriginalInfo.GetInstance().DungeonCurrent + "/" + BattleOriginalInfo.GetInstance().DungeonMax + "层";
	}

	public UIDungeonBattle.EntryHandle onEntry;

	/// <summary>
	/// Finds the clicked object's position in entryObj and passes that index to onEntry; with
	/// onEntry null a click does nothing, and an object listed twice fires once per match.
	/// </summary>
	private void OnEntry(GameObject obj)
	{
		Debug.Log("click");
		for (int i = 0; i < entryObj.Length; i++) 
		{
			if(entryObj[i] == obj)
			{
				Debug.Log(i);
				if(onEntry != null)
				{
					onEntry(i);
				}
				
			}
		}
	}

	public delegate void EntryHandle(int type);
}
