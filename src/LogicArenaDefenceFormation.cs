/*
 * Edits the arena defence formation, which is the player's battle formation with ftype 2. The six
 * member ids and the leader come from GameData into formationID, where 0 marks an empty slot, and
 * leaderIndex points at the leader's slot. The UI callbacks swap slots, open a LogicCharacterList
 * for one slot, place or remove characters and pick a leader, and GameData.originalInFormationChar
 * is kept in step. Closing or confirming sends a SaveFormationRequest; its reply updates GameData
 * and closes the screen.
 */
using UnityEngine;


using System.Collections.Generic;

using Libra;

using Libra.Unity;

using Libra.Unity.UI;

using com.tellaren.legend.net.protocol;

using protocol = com.tellaren.legend.net.protocol;

using g.txt;

using legend.battle.logic;



public class LogicArenaDefenceFormation : LIBUnityUIObj<UIArenaDefenceFormation>

{	

	/// <summary>
	/// The ftype 2 formation found by GetFormationData. SendSaveFormationRequest takes its id, and
	/// SetLeader writes the leader into it.
	/// </summary>
	private protocol.PBattleFormation arenaDefenceFormation;

	private int leaderID;

	private int leaderIndex = 0;

	/// <summary>
	/// The slot being edited, set by OpenCharacterList. It is set to -1 once an edit finishes,
	/// which makes OnSelectCharacter ignore later selections.
	/// </summary>
	private int clickedIndex;

	private LogicCharacterList logicCharacterList;

	private int[] formationID = new int[6];//6人阵型的角色id的集合；

		

	public LogicArenaDefenceFormation()

		: base()

	{

		

	}

		

	protected override void OnCreate()

	{

		base.OnCreate();

		// Runs before SetForamtionData so the UI receives the loaded ids and leader slot.
		GetFormationData ();

		SetPrefab("UI/Arena/UIArenaDefenceFormation");

		UIScript.isGridIsNull = IsGridIsNull;

		UIScript.onExchangeChar = OnExchangeChar;

		UIScript.onEsc = OnEsc;

		UIScript.onConfirm = OnEsc;

		UIScript.SetForamtionData (formationID, leaderIndex);

		UIScript.openCharacterList = OpenCharacterList;

		UIScript.showLeaderSelectTips = ShowLeaderSelectTips;

		UIScript.setLeader = SetLeader;

		GameData.GetInstance().SetDataToTempInFormationChars();

		// Saving is handled by OnSaveFormation; OnDestroy cancels this receiver.
		NetworkManager.GetHandler().RegisterResponseReceiver(1011, OnSaveFormation);

	}	

		

	protected override void OnDestroy()

	{

		base.OnDestroy();

		GameData.GetInstance().SetDataToTempInFormationChars();



		NetworkManager.GetHandler().CancelResponseReceiver(1011, OnSaveFormation);

	}

		

	/// <summary>
	/// A slot is empty when its id is 0.
	/// </summary>
	private bool IsGridIsNull(int index)

	{

		if (formationID [index] == 0) {

			return true;

		} 

		return false;

	}

		

	/// <summary>
	/// Opens the character picker for one slot, passing the id now in it (0 if empty). Before
	/// opening, tempInFormationChars is reset to a copy of originalInFormationChar.
	/// </summary>
	public void OpenCharacterList(int index)

	{

		Debug.Log (" index " + index);

			

		clickedIndex = index;

		logicCharacterList = new LogicCharacterList (GameData.GetInstance().Player.character, formationID [clickedIndex]);

		logicCharacterList.onSelectCharacter = OnSelectCharacter;

		logicCharacterList.onEixtFormation = OnCharacterExitFormation;

		GameData.GetInstance().tempInFormationChars.Clear();

		for(int i = 0; i < GameData.GetInstance().originalInFormationChar.Count; i++)

		{

			GameData.GetInstance().tempInFormationChars.Add(GameData.GetInstance().originalInFormationChar[i]);

		}

		LegendRoot.GetInstance().ActiveObj(logicCharacterList);

	}

		

	/// <summary>
	/// Clears the edited slot unless it holds the only remaining member, in which case a warning is
	/// shown and nothing changes. If the leader leaves, the first occupied slot becomes leader.
	/// </summary>
	public void OnCharacterExitFormation()

	{

		if (GetTeamNumOfPeople() == 1 && formationID[clickedIndex] != 0) {



			LegendRoot.GetInstance ().PopConfirmDialog (LocalizationManager.GetInstance().GetString("${UI_WARNING_2}"), null, -1, string.Empty);

			return;

		}

			

		GameData.GetInstance().originalInFormationChar.Remove(formationID[clickedIndex]);

		formationID [clickedIndex] = 0;

		if (leaderIndex == clickedIndex) {

			SetDefaultLeader();

		}

		clickedIndex = -1;

		UIScript.SetForamtionData (formationID, leaderIndex);

		LegendRoot.GetInstance().CancelObj(logicCharacterList);



	}

		

	/// <summary>
	/// Picks the lowest occupied slot; for example, ids {0,0,7,0,3,0} give leaderIndex 2. If every
	/// slot is empty, leaderIndex and leaderID keep their old values.
	/// </summary>
	private void SetDefaultLeader()

	{

		for (int i = 0; i < 6; i++) {

			if(formationID[i] > 0)

			{

				leaderIndex = i;

				leaderID = formationID[i];

				break;

			}

		}

	}

		

	/// <summary>
	/// Three cases. A character already in another slot is swapped with the edited slot. Choosing
	/// the character already in the edited slot removes it, unless it is the last member. A
	/// character not yet placed is refused if another member shares its group; otherwise it
	/// replaces the slot's occupant.
	/// </summary>
	public virtual void OnSelectCharacter(CharacterData charData)

	{

		if (clickedIndex == -1) {

			return;

		}

			

		bool inArmy = false;

		for (int i = 0; i < 6; i++) {



			if (formationID [i] == charData.id) {



				inArmy = true;

				if (i != clickedIndex) {

					// The leader role follows the character, not the slot. If slot 0 (leader, id
					// 5) is edited and id 9 sits in slot 3, then after the swap slot 3 holds 5 and
					// leaderIndex becomes 3.
					if (clickedIndex == leaderIndex || i == leaderIndex) {

						if(leaderIndex == clickedIndex) {

							leaderIndex = i;

						} else {

							leaderIndex = clickedIndex;

						}

					}

					Debug.Log ("i:" + i + " clicked:" + clickedIndex);

					formationID [i] = formationID [clickedIndex];

					formationID [clickedIndex] = charData.id;

				} else {

					if(GetTeamNumOfPeople() == 1)

					{

						LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_2}"), null, -1, string.Empty);

						return;

					}

					GameData.GetInstance().originalInFormationChar.Remove(formationID[clickedIndex]);

					formationID [clickedIndex] = 0;	



					if (clickedIndex == leaderIndex) {

						SetDefaultLeader();

					}

				}

				break;

			}

		}

			

		bool isRepeated = false;

		if (!inArmy) {

			Debug.Log ("not in army");

			isRepeated = IsRepeatedCharacterInFormation(charData);

			if(isRepeated)

			{

				LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_4}"), null, -1, string.Empty);

				Debug.LogError("重复");

				return;

			}

			GameData.GetInstance().originalInFormationChar.Add (charData.id);

			// Removes the previous occupant's id, which is 0 when the slot was empty.
			GameData.GetInstance().originalInFormationChar.Remove(formationID[clickedIndex]);

			formationID [clickedIndex] = charData.id;	

		}

		// When only one member remains, that member becomes leader.
		if (GetTeamNumOfPeople() == 1) {

			SetDefaultLeader();

		}

			

		clickedIndex = -1;

		UIScript.SetForamtionData (formationID, leaderIndex);

		LegendRoot.GetInstance().CancelObj(logicCharacterList);

	}
		

	/// <summary>
	/// Compares the group of the picked character with each occupied slot's group from the
	/// character table. Empty or unknown ids and id -1 are skipped, and so is the edited slot,
	/// since it is about to be replaced.
	/// </summary>
	private bool IsRepeatedCharacterInFormation(CharacterData charData)

	{

		for (int i = 0; i < this.formationID.Length; i++) {

			PCharacter pChar = GameData.GetInstance().GetCharacterByID(formationID[i]);

			if(pChar == null)

				continue;

			if(pChar.characterId == -1)	

				continue;

			TXTFactory.TXTcharacter chara = CharacterReader.GetInstance().GetTable(pChar.characterId);

			

			if(charData.group == chara.group)

			{

				if(this.clickedIndex==i)

					continue;

				return true;



			}

		}

		return false;

	}

		

	private int GetTeamNumOfPeople()

	{

		int result = 0;

		for (int i = 0; i < 6; i++) {

			if(formationID[i] != 0)	

			{

				result++;

			}

		}

		return result;

	}



	void ShowLeaderSelectTips ()

	{

		UIScript.SetLeaderSelectTipsActive (formationID);

	}



	/// <summary>
	/// Updates the loaded formation's leader directly as well as leaderIndex. The saved leader is
	/// still taken from formationID[leaderIndex].
	/// </summary>
	void SetLeader (int index)

	{

		this.leaderIndex = index;

		this.arenaDefenceFormation.leader = this.formationID [index];

	}

		

	/// <summary>
	/// Swaps two slots only when both indices are at most 5. The leader index moves with the
	/// swapped character; for example, swapping 1 and 4 with the leader in 1 moves the leader to 4.
	/// </summary>
	void OnExchangeChar (int i, int j)

	{

		int maxIndex = (i <= j) ? j : i;

		int minIndex = (i >= j) ? j : i;

		

		if ((this.leaderIndex == i)) {

			if (j <= 5) {

				this.leaderIndex = j;

			}

		} else if ((this.leaderIndex == j) && (i <= 5)) {

			this.leaderIndex = i;

		}

		if (maxIndex <= 5) {

			int num = this.formationID [maxIndex];

			int num4 = this.formationID [minIndex];

			this.formationID [maxIndex] = num4;

			this.formationID [minIndex] = num;

		}

		UIScript.SetForamtionData (this.formationID, this.leaderIndex);

	}

	

	/// <summary>
	/// Uses the first formation with ftype 2. If there is none, formationID stays all zeros and
	/// leaderIndex stays 0.
	/// </summary>
	public void GetFormationData() {

		//得到地方最初始竞技场的阵型信息，防止修改了阵型却没有保存阵型的情况发生；

		for (int i = 0; i < GameData.GetInstance().Player.playerFight.battleFormation.Count; i ++) {

			if (GameData.GetInstance().Player.playerFight.battleFormation[i].ftype == 2) {

				Debug.Log("存在竞技场阵容！");

				arenaDefenceFormation = new protocol.PBattleFormation ();

				arenaDefenceFormation = GameData.GetInstance().Player.playerFight.battleFormation[i];

				Debug.Log("asdadadadas" + (GameData.GetInstance().Player.playerFight.battleFormation[i]).member0);

				formationID[0] = arenaDefenceFormation.member0;

				formationID[1] = arenaDefenceFormation.member1;

				formationID[2] = arenaDefenceFormation.member2;

				formationID[3] = arenaDefenceFormation.member3;

				formationID[4] = arenaDefenceFormation.member4;

				formationID[5] = arenaDefenceFormation.member5;

				leaderID = arenaDefenceFormation.leader;

				for (int j = 0; j < formationID.Length; j ++) {

					if (formationID[j] == arenaDefenceFormation.leader) {

						leaderIndex = j;

					}

				}

				break;

			}

		}

	}

		

	private void OnEsc()

	{

		SendSaveFormationRequest ();

	}	

		

	/// <summary>
	/// Builds a new formation with the loaded id and ftype 2, the six current slot ids, and the id
	/// in the leader slot as leader.
	/// </summary>
	private void SendSaveFormationRequest()

	{

		PBattleFormation battleFormation = new PBattleFormation ();

		battleFormation.id = arenaDefenceFormation.id;

		battleFormation.member0 = formationID [0];

		battleFormation.member1 = formationID [1];

		battleFormation.member2 = formationID [2];

		battleFormation.member3 = formationID [3];

		battleFormation.member4 = formationID [4];

		battleFormation.member5 = formationID [5];

		battleFormation.leader = formationID[leaderIndex];

		battleFormation.ftype = 2;



		NetworkManager.GetHandler().SendRequest(new SaveFormationRequest(battleFormation));

	}	

	

	/// <summary>
	/// Replaces every stored ftype 2 formation and the player with the server's copies, refreshes
	/// the temporary formation list, then closes the screen.
	/// </summary>
	protected void OnSaveFormation(LResponse response)

	{

		SaveFormationResponse res = response as SaveFormationResponse;

		bool fightFormationChange = false;

		for (int i = 0; i < GameData.GetInstance().Player.playerFight.battleFormation.Count; i ++) {

			if (GameData.GetInstance().Player.playerFight.battleFormation[i].ftype == 2) {

				Debug.Log("obobobobobobob");

				fightFormationChange = true;

				GameData.GetInstance().Player.playerFight.battleFormation[i].Replace2(res.BattleFormation);

				Debug.Log("position 0：" + GameData.GetInstance().Player.playerFight.battleFormation[i].member0);

			}

		}

		GameData.GetInstance().PlayerReplace2(res.player);

		GameData.GetInstance().SetDataToTempInFormationChars();

		Finish ();	

	}

}
