/*
 * Validates a level's energy cost, opens the six-man list, then the formation screen, and finally
 * sends the start request that matches the current battle type. GotoSixMan stores the level and
 * difficulty on the shared singleton and copies them into BattleOriginalInfo before the list
 * opens. The list calls back into OnCloseSixManList or OnGotoChooseArmy. The formation screen
 * calls OnSendBattleRequest, which reads BattleType and AttackerFormationList from
 * BattleOriginalInfo. GetMaxSweepTimes is a separate calculation that this class does not call
 * itself.
 */
using Libra.Unity;
using System;
using System.Text;
using legend.battle.logic;
using com.tellaren.legend;
using g.txt;

public class GoIntoBattle : UISixManListController.ISixManListHandler
{
	/// <summary>
	/// Created on first GetInstace call and then reused, so nowLevelID and nowDifficulty keep their
	/// values between calls.
	/// </summary>
	private static GoIntoBattle instance;

	private int nowLevelID;

	/// <summary>
	/// Holds the caller's difficulty; the level table and BattleOriginalInfo receive this value
	/// plus one.
	/// </summary>
	private int nowDifficulty = 1;

	private UISixManListController mSixManListController;

	public static GoIntoBattle GetInstace()
	{
		if (GoIntoBattle.instance == null)
		{
			GoIntoBattle.instance = new GoIntoBattle();
		}
		return GoIntoBattle.instance;
	}

	public void GotoSixMan(int levelId, int difficulty = 1)
	{
		this.nowLevelID = levelId;
		// Both values are stored before the energy check because IsEnoughEnergy reads these fields
		// rather than taking parameters.
		this.nowDifficulty = difficulty;
		if (!this.IsEnoughEnergy())
		{
			LocalizationManager instance = LocalizationManager.GetInstance();
			LegendRoot.GetInstance().PopConfirmDialog(instance.GetString("${UI_WARNING_7}"), null, -1, string.Empty);
			return;
		}
		BattleOriginalInfo.GetInstance().LevelID = this.nowLevelID;
		UnityEngine.Debug.Log("NowLevelID:" + this.nowLevelID);
		// With the default difficulty of 1, the battle is recorded as difficulty 2, the same key
		// IsEnoughEnergy used for the cost lookup.
		BattleOriginalInfo.GetInstance().Diffculty = this.nowDifficulty + 1;
		this.mSixManListController = new UISixManListController(this);
		LegendRoot.GetInstance().ActiveObj(this.mSixManListController);
	}

	private bool IsEnoughEnergy()
	{
        UnityEngine.Debug.LogError("nowLevelID:" + this.nowLevelID + " diff:" + (nowDifficulty + 1));
		int cost = 0;
		// Battle types 1 and 41 use the difficulty-specific level table, while types 2, 3 and 4
		// look up cost by level ID alone. Any other type leaves cost at 0, so the check passes
		// whenever energy is at least 0.
		switch (BattleOriginalInfo.GetInstance().BattleType)
		{
		case 1:
        case 41:
            cost = LevelReader.GetInstance().GetTable(this.nowLevelID, this.nowDifficulty + 1).cost;
			break;
		case 2:
			cost = LevelDailyReader.GetInstance().GetTable(this.nowLevelID).cost;
			break;
		case 3:
			cost = LevelPropReader.GetInstance().GetTable(this.nowLevelID).cost;
			break;
		case 4:
			cost = LevelActivityReader.GetInstance().GetTable(this.nowLevelID).cost;
			break;
		}
		if (EnergyManager.GetEnergy() >= cost)
		{
			return true;
		}
		return false;
	}

	public void SendQuickClearRequest(int levelID, int times)
	{
	}

	public int GetMaxSweepTimes(int levelId)
	{
		// The sweep limits are always read from the difficulty-1 table entry, whatever difficulty
		// the last GotoSixMan call used.
		TXTFactory.TXTlevel levelTable = LevelReader.GetInstance().GetTable(levelId, 1);
		string consume = levelTable.quick_clear_consume;
		string[] parts = consume.Split(new char[]
		{
			':'
		});
		int itemId = 1;
		int itemPerSweep = 1;
		int itemCount = 1;
		// An empty or "0" consume string means no sweep item is needed, so 100 items at 1 per
		// sweep are assumed. Otherwise the string is read as "itemId:perSweep". For example, "5:2"
		// with 7 of item 5 owned gives 3 item-limited sweeps.
		if (consume.Equals(string.Empty) || consume.Equals("0"))
		{
			itemCount = 100;
		}
		else
		{
			itemId = int.Parse(parts[0]);
			itemPerSweep = int.Parse(parts[1]);
			itemCount = GameData.GetInstance().GetItemTotalByTemplateId(itemId);
		}
		int cost = levelTable.cost;
		int energyTimes = EnergyManager.GetEnergy() / cost;
		UnityEngine.Debug.LogError("当前体力最多次数：" + energyTimes);
		int itemTimes = itemCount / itemPerSweep;
		UnityEngine.Debug.LogError("扫荡券最多次数：" + itemTimes);
		int remainTimes = levelTable.quick_clear_times_per_day - GameData.GetInstance().GetAlreadyQuickVictoryTimes(levelId);
		UnityEngine.Debug.LogError("该关卡扫荡剩余次数：" + remainTimes);
		// The result is the smallest of the three limits, capped at 10. For example, with energy
		// 50 and cost 6 (8 times), 3 item times and 4 daily times remaining, the result is 3.
		int maxTimes = (energyTimes >= itemTimes) ? itemTimes : energyTimes;
		maxTimes = (maxTimes >= remainTimes) ? remainTimes : maxTimes;
		maxTimes = ((maxTimes >= 10) ? 10 : maxTimes);
		UnityEngine.Debug.LogError("最终能扫荡最大次数：" + maxTimes);
		return maxTimes;
	}

	public void OnCloseSixManList()
	{
		LegendRoot.GetInstance().CancelObj(this.mSixManListController);
	}

	public void OnGotoChooseArmy(int listIndex)
	{
		this.ShowChooseArmyUI(listIndex);
	}

	public void ShowChooseArmyUI(int listIndex)
	{
		LogicFormationCompiled formation = new LogicFormationCompiled(false);
		formation.sixManListIndex = listIndex;
		// Hooks the formation screen's confirmation back to OnSendBattleRequest, so the request is
		// built here once the army is chosen.
		formation.sendBattleRequestHandle = new LogicFormationCompiled.OnSendBattleRequest(this.OnSendBattleRequest);
		LegendRoot.GetInstance().ActiveObj(formation);
	}

	public void OnSendBattleRequest(int levelID, sbyte[] friendID, int friendPostion)
	{
		// The levelID sent comes from the formation screen, not from nowLevelID. A BattleType
		// outside 1, 41, 2, 3 and 4 sends nothing.
		switch (BattleOriginalInfo.GetInstance().BattleType)
		{
		case 1:
        case 41:
			NetworkManager.GetHandler().SendRequest(new StartBattleRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
			break;
		case 2:
			NetworkManager.GetHandler().SendRequest(new StartDailyLevelRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
			break;
		case 3:
			NetworkManager.GetHandler().SendRequest(new StartPropLevelRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
			break;
		case 4:
			NetworkManager.GetHandler().SendRequest(new StartActivityLevelRequest(levelID, friendID, friendPostion, BattleOriginalInfo.GetInstance().AttackerFormationList));
			break;
		}
	}
}
