/*
 * Drives the city formation screen on top of its base formation controller. OnCreate loads the
 * prefab, plays the open animation and listens for the save-formation response 1011, which
 * OnDestroy unregisters. Back saves and marks the screen for exit. Browse copies both original
 * formation lists into the temp list and opens a character list. Picking a character opens a
 * training view that hides the formation scene until it closes. Switching formations saves first,
 * and the save response then either exits or steps the formation index.
 */
using UnityEngine;
using System.Collections;
using Libra.Unity.UI;
using Libra.Unity;

public class LogicFormationCity : UIFormationNewController
{

	GameObject m_Prefab;
	
	LogicCharacterEDU m_LogicCharacterEDU;
	LogicCharacterList m_LogicCharacterList;

	/// <summary>
	/// Set by OnTapBack so the next save response closes the screen instead of switching formation.
	/// </summary>
	bool isNeedEsc = false;
	/// <summary>
	/// Stored until the save response arrives: false steps back, true steps forward.
	/// </summary>
	bool direction;

	#region 事件
	
	public delegate void EscEvent ();
	public EscEvent escEvent;
	#endregion
	

	
	public LogicFormationCity () :base()
	{

	}
	
	protected override void OnCreate()
	{
		base.OnCreate();
		
		isNeedEsc = false;
	
		
		m_Prefab = UIRootScript.AddPrefabComponentTo("UI/Formation/UIFormationCity", UIScript.transform);

		m_Prefab.GetComponent<Animator>().Play("ClosedToOpen");
		
		NetworkManager.GetHandler().RegisterResponseReceiver(1011, OnMsg_SaveFormation);
		
		UIFormationCity openSequenceScript = m_Prefab.GetComponent<UIFormationCity>();
		openSequenceScript.onTapBack = OnTapBack;
		openSequenceScript.onTapBrowse = OnTapBrowse;

        IsShowSaveBtn(false);
	}
	
	protected override void OnDestroy(){
		
		base.OnDestroy();
		
		
		
		NetworkManager.GetHandler().CancelResponseReceiver(1011, OnMsg_SaveFormation);

	}

	protected override void OnGetFocus(){
		base.OnGetFocus();
		
		m_Prefab.GetComponent<Animator>().Play("ClosedToOpen");
	}

	protected override void OnLoseFocus(){
		base.OnLoseFocus();
		
		m_Prefab.GetComponent<Animator>().Play("OpenToClosed");
	}

	protected override void Finish(){

		m_Prefab.GetComponent<Animator>().Play("OpenToClosed");
		base.Finish();
	}
	void OnTapBack(){

		if(!TutorialManagerHelper.IsTutorialRunning(TutorialType.Equipment))
		{
			 ClickSaveFormation();
			isNeedEsc = true;
		}
		
		// With no leader, or during the equipment tutorial, the screen closes at once without
		// waiting for the save response.
		if(BattleOriginalInfo.GetInstance().AttackerFormationList.leader == 0
			|| TutorialManagerHelper.IsTutorialRunning(TutorialType.Equipment))
		{
			
			Finish();
			
			if (escEvent != null) {
				
				escEvent();
			}
            return;
        }
	}

	void OnTapBrowse(){
		GameData.GetInstance().tempInFormationChars.Clear();
		for (int i = 0; i < GameData.GetInstance().originalInFormationChar.Count; i++)
		{
			GameData.GetInstance().tempInFormationChars.Add(GameData.GetInstance().originalInFormationChar[i]);
		}
		for (int i = 0; i < GameData.GetInstance().originalInFormationCharConst.Count; i++)
		{
			GameData.GetInstance().tempInFormationChars.Add(GameData.GetInstance().originalInFormationCharConst[i]);
		}

		m_LogicCharacterList = new LogicCharacterList();
		m_LogicCharacterList.onSelectCharacter = OnSelectCharacterInCity;
		LegendRoot.GetInstance().ActiveObj(m_LogicCharacterList);
	}

	void OnSelectCharacterInCity(CharacterData character){

		m_LogicCharacterEDU = new LogicCharacterEDU(character);
		m_LogicCharacterEDU.onObjDestroy = OnCloseCharacterEDU;
		LegendRoot.GetInstance().ActiveObj(m_LogicCharacterEDU);
		
		LegendRoot.GetInstance().StartCoroutine(AfterEDUCreate());
	}
	IEnumerator AfterEDUCreate(){
		
		// Polls once per frame until the view reports it is created, then hides the formation
		// scene.
		while (!m_LogicCharacterEDU.IsCreate()) {
			yield return 0;
		}
		
		m_FormationScript.SetSceneActive (false);
	}
	void OnCloseCharacterEDU(){
		m_LogicCharacterList.RefreshData();
		m_FormationScript.SetSceneActive (true);
	}
	//点击保存 出战阵容回调
	void OnMsg_SaveFormation (LResponse response){

		if(isNeedEsc)
		{
			Finish();
			if (escEvent != null) {
				escEvent();
			}
		}
		else
		{
			if(m_FormationScript.isCharLoading == true)
			{
				return;
			}

			if(direction == false)
			{
				DefaultArmy --;
			}
			else
			{
				DefaultArmy ++;
			}

			// Wraps into range: with formationNum 3, stepping back from 0 gives -1 and then 2, and
			// stepping forward from 2 gives 3 and then 0.
			if (DefaultArmy < 0)
				DefaultArmy += formationNum;

			DefaultArmy = DefaultArmy % formationNum;

			// Persists the chosen index per player under this key.
			g.save.SaveDataByKeyValue.SetStringWithPid("NowIndexOFFormation", DefaultArmy.ToString());

			SetNowShowFormation();

			Debug.Log("阵容Index:" + DefaultArmy);

			UIScript.ModifyItem(DefaultArmy);
		}

	}

	public	override void OnSwitchFormation(bool direction)
	{
		this.direction = direction;
		ClickSaveFormation();

	}
}
