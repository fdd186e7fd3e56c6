/*
 * Shows the fiend boss screen: name and level, health bar, spent challenge icons, refresh and
 * recovery countdowns, skill descriptions, a 3D model and the drop list. Init fills everything
 * from a FiendData and stores it, and from then on Update redraws both countdowns each frame.
 * Callers hook buttons through write-only properties that add listeners, so assigning one twice
 * leaves both handlers attached. The two skill panels start hidden, and the Open methods keep at
 * most one of them visible.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using legend.util;
using Libra.Unity.UI;
using legend;
using static g.txt.TXTFactory;
using legend.battle.logic;

public class UIFiend : Libra.Unity.UI.BaseUGUI {
	
	[SerializeField]
	private Button escBtn;
	[SerializeField]
	private Button openFiendShopBtn;
	[SerializeField]
	private Button startBattle;
	[SerializeField]
	private Button Btn_skillDesc;
	[SerializeField]
	private Button openPassiveSkillPanel;
	[SerializeField]
	private Button openActiveSkillPanel;
	[SerializeField]
	private Button[] cancelSkillPanel;
	[SerializeField]
	private Text fiendName;
	[SerializeField]
	private Text fiendBlood;
	[SerializeField]
	private Text remainTime;
	[SerializeField]
	private Text recoveryTime;
	[SerializeField]
	private Image Img_Bg;
	[SerializeField]
	private Image Img_BloodBg;
	[SerializeField]
	private Image Img_BloodBar;
	[SerializeField]

	private Image[] Img_ChallengeNum;
	[SerializeField]
	private GameObject passiveSkillDesc;
	[SerializeField]
	private GameObject activeSkillDesc;
	[SerializeField]
	private GameObject Panel_ActiveSkill;
	[SerializeField]
	private GameObject Panel_PassiveSkill;
	[SerializeField]
	private ComCharacter3D m_ComCharacter3D;
	/// <summary>
	/// Grey material for spent challenge icons, built in Init from the "UI/Default Grey" shader.
	/// </summary>
	private Material m_GreyMaterial;
	private FiendData m_FiendData;
	[SerializeField]
	private ComIconLayoutGroup m_Layout;
	public UnityEngine.Events.UnityAction onEsc{
		set{
			escBtn.onClick.AddListener(value);
		}
	}
	
	public UnityEngine.Events.UnityAction onTapFiendShop{
		set{
			openFiendShopBtn.onClick.AddListener(value);
		}
	}
	public UnityEngine.Events.UnityAction onTapStartBattle{
		set{
			startBattle.onClick.AddListener(value);
		}
	}

	public UnityEngine.Events.UnityAction onTapPassiveSkill{
		set{
			openPassiveSkillPanel.onClick.AddListener(value);
		}
	}

	public UnityEngine.Events.UnityAction onTapActiveSkill{
		set{
			openActiveSkillPanel.onClick.AddListener(value);
		}
	}

	public UnityEngine.Events.UnityAction onTapSkillDesc{
		set{
			Btn_skillDesc.onClick.AddListener(value);
		}
	}

	/// <summary>
	/// One handler closes both skill panels, so it is attached to the first two cancel buttons.
	/// </summary>
	public UnityEngine.Events.UnityAction onTapCancelSkillPanel{
		set{
			cancelSkillPanel[0].onClick.AddListener(value);
			cancelSkillPanel[1].onClick.AddListener(value);
		}
	}

	void Update(){
		// Before Init there is no data, so the countdown texts are left untouched.
		if (m_FiendData != null) {
			remainTime.text = LocalizationManager.GetInstance().GetString("${LOC_EVILBOSS_1}") + m_FiendData.fiendRefreshCountDownData.remainingTimeStrContainsDay;
			UpdateRevTime();
		}
	}
	public void Init(FiendData fiendData){
		m_GreyMaterial = new Material(Shader.Find("UI/Default Grey"));
		m_FiendData = fiendData;
		Libra.Unity.UI.PNGs.SetImage(Img_Bg,fiendData.bgSpriteName,true);
		Libra.Unity.UI.PNGs.SetImage(Img_BloodBg,fiendData.bgBloodBar,true);
		TXTlevelfiend table=legend.battle.logic.LevelFiendReader.GetInstance().GetTable(fiendData.fiendInfo.levelID);
		// Title is the localized level prefix, the fiend level, a space and the name from the
		// level table row for fiendInfo.levelID.
		fiendName.text=LocalizationManager.GetInstance().GetString("${UI_CHA_27}")+fiendData.fiendInfo.fiendLv+" "+table.name;
		// An HP of -1 is shown as full health: the text reads maxhp/maxhp and the bar fills to 1.
		// Otherwise, for 300 of 1200, the text is 300/1200 and the fill 0.25.
		if (fiendData.fiendInfo.fiendHP == -1) {
			fiendBlood.text = fiendData.charData.maxhp + "/" + fiendData.charData.maxhp;
			Img_BloodBar.fillAmount = (float)fiendData.charData.maxhp/ (float)fiendData.charData.maxhp;
		} else {
			fiendBlood.text = fiendData.fiendInfo.fiendHP + "/" + fiendData.charData.maxhp;
			Img_BloodBar.fillAmount = (float)fiendData.fiendInfo.fiendHP/ (float)fiendData.charData.maxhp;
		}

		// Greys the first max-minus-current icons: with maxChallengeNum 5 and currentChallengeNum
		// 3, icons 0 and 1 get the grey material and icons 2 to 4 keep their own.
		for(int i=0;i<fiendData.maxChallengeNum-fiendData.currentChallengeNum;++i){
			Img_ChallengeNum[i].material=m_GreyMaterial;
		}
		SetSkillDesc ();
		m_ComCharacter3D.Set3D(fiendData.charData, 180f, true, string.Empty, false, null);

		// The drop list comes from the same level table row used for the name.
		m_Layout.SetIconData (LegendItemIcon.Create (fiendData.GetDropList(table)));
		m_Layout.Build (true);
	}
	void UpdateRevTime(){
		recoveryTime.text = LocalizationManager.GetInstance().GetString("${LOC_EVILBOSS_5}")+ m_FiendData.challengeNumRevCountDown.remainingTimeStr;   
		// Visibility changes only when it disagrees with the countdown state: hidden once time is
		// up, shown again while the countdown runs.
		if(m_FiendData.challengeNumRevCountDown.isTimeUp && recoveryTime.gameObject.activeSelf){
			recoveryTime.gameObject.SetActive(false);
		}else if(!m_FiendData.challengeNumRevCountDown.isTimeUp && !recoveryTime.gameObject.activeSelf){
			recoveryTime.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Builds [name, description] pairs for the three active and three passive skills and hands
	/// each set to its panel's ArenaRuleLayout. Active skills use GetSkillDesc1, passive ones
	/// GetSkillDesc.
	/// </summary>
	void SetSkillDesc(){
		string[] activeName = new string[3];
		string[] activeDesc = new string[3];
		string[] passiveName = new string[3];
		string[] passiveDesc = new string[3];
		activeName [0] = m_FiendData.charData.activeSkill1.GetSkillName ();
		activeName [1] = m_FiendData.charData.activeSkill2.GetSkillName ();
		activeName [2] = m_FiendData.charData.activeSkill3.GetSkillName ();
		activeDesc [0] = m_FiendData.charData.activeSkill1.GetSkillDesc1 ();
		activeDesc [1] = m_FiendData.charData.activeSkill2.GetSkillDesc1 ();
		activeDesc [2] = m_FiendData.charData.activeSkill3.GetSkillDesc1 ();

		passiveName [0] = m_FiendData.charData.passiveSkill1.GetSkillName ();
		passiveName [1] = m_FiendData.charData.passiveSkill2.GetSkillName ();
		passiveName [2] = m_FiendData.charData.passiveSkill3.GetSkillName ();
		passiveDesc [0] = m_FiendData.charData.passiveSkill1.GetSkillDesc ();
		passiveDesc [1] = m_FiendData.charData.passiveSkill2.GetSkillDesc ();
		passiveDesc [2] = m_FiendData.charData.passiveSkill3.GetSkillDesc ();

		List<string[]> datas = new List<string[]> ();
		for (int i = 0; i < 3; i++) {
			string[] data = new string[2];
			data [0] = activeName [i];
			data[1]=activeDesc[i];
			datas.Add (data);
		}
		activeSkillDesc.GetComponent<ArenaRuleLayout> ().SetChildren (datas);

		datas.Clear ();
		for (int i = 0; i < 3; i++) {
			string[] data = new string[2];
			data [0] = passiveName [i];
			data[1]=passiveDesc[i];
			datas.Add (data);
		}
		passiveSkillDesc.GetComponent<ArenaRuleLayout> ().SetChildren (datas);
		// Both panels start closed after their content is filled.
		Panel_PassiveSkill.SetActive (false);
		Panel_ActiveSkill.SetActive (false);

	}
	/// <summary>
	/// Opening one skill panel closes the other.
	/// </summary>
	public void OpenActiveSkillPanel(){
		Panel_PassiveSkill.SetActive (false);
		Panel_ActiveSkill.SetActive (true);
	}
	public void OpenPassiveSkillPanel(){
		Panel_PassiveSkill.SetActive (true);
		Panel_ActiveSkill.SetActive (false);
	}
	public void OpenCloseSkillPanel(){
		Panel_PassiveSkill.SetActive (false);
		Panel_ActiveSkill.SetActive (false);
	}

}
