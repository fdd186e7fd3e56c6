/*
 * Configures one battle-test position: character, level, plus value, four skill levels and four
 * equipment children. Every choice is written straight into LocalTestApp.testChars[pos]. Init
 * builds the dropdown options and wires their listeners. The character, plus and level handlers
 * rebuild dependent option lists through UpdateCharLvOptions and UpdateSkillLvOptions, which also
 * reset the stored level and skill levels to their maximums. The uiscript reference must be set
 * before Init, because updating the level options also updates that position's button text.
 * ReadDataAndShow writes the current dropdown state, plus a saved level index, back into the
 * shared slot.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using static g.txt.TXTFactory;
using legend.battle.logic;

public class BattleTestConfigItem : MonoBehaviour {
	public Text titlePosText;
	public Dropdown charDropDown;
	public Dropdown lvDropDown;
	public Dropdown plusDropDown;
	public Dropdown[] skillLvDropDown;
	public BattleTestConfigUIScript uiscript;

	public int pos;

	/// <summary>
	/// Filled by Init. Entries stay null until then, which is why SaveSliderDatas checks each one.
	/// </summary>
	public BattleTestEquipItem[] equips =new BattleTestEquipItem[4];

	/// <summary>
	/// Maps a character dropdown index to a character id, and index 0 ("无") maps to -1, meaning no
	/// character. At most 1 + 159 + 5 + 4 = 169 options are added, which fits in 200.
	/// </summary>
	public int[] charTypes = new int[200];
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Listeners are added, not replaced, so each call adds another set. Table lookups that return
	/// null are skipped and ids are stored from the table, so dropdown indices stay dense. For
	/// example, if only ids 3 and 7 exist, options 1 and 2 map to 3 and 7.
	/// </summary>
	public void Init(int i){
		charDropDown.options.Clear ();
		pos = i;
		titlePosText.text = i + "号位置";
		charDropDown.options.Add (new Dropdown.OptionData("无"));
		charTypes[0] = -1;
		for (int j = 0; j < 159; j++) {
			TXTcharacter txtTable = CharacterReader.GetInstance ().GetTable (j);
			if (txtTable != null) {
				charDropDown.options.Add (new Dropdown.OptionData (LocalizationManager.GetInstance().GetString(txtTable.name) + " " + txtTable.rare + "星"));
				charTypes[charDropDown.options.Count -1] = txtTable.id;
			}
		}

		for (int j = 192; j < 197; j++) {
			TXTcharacter txtTable = CharacterReader.GetInstance ().GetTable (j);
			if (txtTable != null) {
				charDropDown.options.Add (new Dropdown.OptionData (LocalizationManager.GetInstance().GetString(txtTable.name) + " " + txtTable.rare + "星"));
				charTypes[charDropDown.options.Count -1] = txtTable.id;
			}
		}

		for (int j = 5007; j < 5011; j++) {
			TXTcharacter txtTable = CharacterReader.GetInstance ().GetTable (j);
			if (txtTable != null) {
				charDropDown.options.Add (new Dropdown.OptionData (LocalizationManager.GetInstance().GetString(txtTable.name) + " " + txtTable.rare + "星"));
				charTypes[charDropDown.options.Count -1] = txtTable.id;
			}
		}

		LocalTestApp.GetInstance().testChars[pos].charType = charTypes[charDropDown.value];
		// This runs before the plus options below are rebuilt, so the level range uses whatever
		// plus index the dropdown already holds.
		UpdateCharLvOptions ();

		plusDropDown.options.Clear ();
		for (int j = 0; j < 5; j++) {
			plusDropDown.options.Add (new Dropdown.OptionData (j.ToString()));
		}
		plusDropDown.captionText.text = plusDropDown.options[plusDropDown.value].text;

		UpdateSkillLvOptions ();

		// Each equipment child is loaded from Resources and stacked down the right side at y =
		// -50, -150, -250 and -350. It gets eType 1 to 4 and itemPos 0 to 3.
		for (int j = 0; j < 4; j++) {
			GameObject temp = Resources.Load ("UI/BattleTestEquip") as GameObject;
			GameObject tempObj = UnityEngine.Object.Instantiate (temp);
			tempObj.gameObject.transform.parent = gameObject.transform;
			tempObj.gameObject.transform.GetComponent<RectTransform> ().localPosition = new Vector3 (250, -100 * j - 50, 0f);

			equips [j] = tempObj.GetComponent<BattleTestEquipItem> ();
			equips [j].eType = j + 1;
			equips [j].itemPos = j;
			equips [j].Init (i);
		}

		charDropDown.onValueChanged.AddListener ((int index) => {
			LocalTestApp.GetInstance().testChars[pos].charType = charTypes[index];
			if(charTypes[index] != -1){
				// Choosing a real character forces plus to 4. This happens before the level list
				// is rebuilt, so the level range includes the full plus bonus.
				plusDropDown.value = 4;
				LocalTestApp.GetInstance().testChars[pos].pChar.plus = 4;
			}
			UpdateCharLvOptions();
			UpdateSkillLvOptions();
		});

		lvDropDown.onValueChanged.AddListener ((int index) => {
			// Dropdown index 0 means level 1.
			LocalTestApp.GetInstance().testChars[pos].pChar.lv = (short)(lvDropDown.value+1);
		});

		plusDropDown.onValueChanged.AddListener ((int index) => {
			LocalTestApp.GetInstance().testChars[pos].pChar.plus = (sbyte)plusDropDown.value;
			UpdateCharLvOptions();
		});

		// Each listener is wired through a method parameter. A C# for-loop variable is shared by
		// every closure, so lambdas made inside this loop would all see j = 4.
		for (int j = 0; j < 4; j++) {
			DoSkillLvChange (j);
		}
	}

	protected void DoSkillLvChange(int j){
		skillLvDropDown[j].onValueChanged.AddListener ((int index) => {
			if(j == 0){
				LocalTestApp.GetInstance().testChars[pos].pChar.skill1Lv = (sbyte)(skillLvDropDown[j].value + 1);
			}else if(j == 1){
				LocalTestApp.GetInstance().testChars[pos].pChar.skill2Lv = (sbyte)(skillLvDropDown[j].value + 1);
			}else if(j == 2){
				LocalTestApp.GetInstance().testChars[pos].pChar.skill3Lv = (sbyte)(skillLvDropDown[j].value + 1);
			}else if(j == 3){
				LocalTestApp.GetInstance().testChars[pos].pChar.skill4Lv = (sbyte)(skillLvDropDown[j].value + 1);
			}
		});
	}

	/// <summary>
	/// Call this after pos is changed from outside, so the title and the equipment children follow
	/// the new position.
	/// </summary>
	public void ResetPositions(){
		titlePosText.text = pos + "号位置";
		for (int j = 0; j < 4; j++) {
			equips [j].pos = pos;
		}
	}

	/// <summary>
	/// Fills levels 1 to maxlv + plus * 5, then selects and stores the top level. For example,
	/// maxlv 60 with plus 4 gives 80 options, value 79 and lv 80. With no character, the list and
	/// caption stay empty and the stored level is left unchanged.
	/// </summary>
	protected void UpdateCharLvOptions(){
		if(LocalTestApp.GetInstance().testChars[pos].charType != -1){
			uiscript.SetPosBtnText (pos,pos+"\r\n" +  LocalizationManager.GetInstance().GetString(CharacterReader.GetInstance ().GetTable (LocalTestApp.GetInstance().testChars[pos].charType).name));
		}else{
			uiscript.SetPosBtnText (pos, pos.ToString ());
		}
		lvDropDown.options.Clear ();
		lvDropDown.captionText.text = string.Empty;

		int max = 0;
		if (LocalTestApp.GetInstance ().testChars [pos].charType != -1) {
			max = CharacterReader.GetInstance ().GetTable (LocalTestApp.GetInstance ().testChars [pos].charType).maxlv + plusDropDown.value * 5;

			for (int j = 0; j < max; j++) {
				lvDropDown.options.Add (new Dropdown.OptionData ((j + 1).ToString ()));
			}
			lvDropDown.value = lvDropDown.options.Count - 1;
			LocalTestApp.GetInstance ().testChars [pos].pChar.lv = (short)(lvDropDown.value + 1);
			lvDropDown.captionText.text = lvDropDown.options [lvDropDown.value].text;
		}
	}

	public void SaveSliderDatas(){
		foreach (var item in equips) {
			if (item != null) {
				item.SaveSliderDatas ();
			}
		}
	}

	/// <summary>
	/// Each of the four skill dropdowns lists levels 1 to skill_max from its skill's level-1 row,
	/// and the highest is selected and stored. A skill id of 0, or a skill_max of 0, leaves that
	/// dropdown empty and its stored level unchanged.
	/// </summary>
	protected void UpdateSkillLvOptions(){
		for (int j = 0; j < 4; j++) {
			skillLvDropDown[j].options.Clear ();
			skillLvDropDown[j].captionText.text = string.Empty;
			if(LocalTestApp.GetInstance().testChars[pos].charType != -1){
				TXTcharacter txtTable = CharacterReader.GetInstance ().GetTable (LocalTestApp.GetInstance().testChars[pos].charType);
				if (txtTable != null) {
					int max = 0;
					string name = string.Empty;
					if (j == 0 && txtTable.skill_1 != 0) {
						max = SkillReader.GetInstance ().GetTable (txtTable.skill_1, 1).skill_max;
						name = SkillReader.GetInstance ().GetTable (txtTable.skill_1, 1).name;
					} else if (j == 1 && txtTable.skill_2 != 0) {
						max = SkillReader.GetInstance ().GetTable (txtTable.skill_2, 1).skill_max;
						name = SkillReader.GetInstance ().GetTable (txtTable.skill_2, 1).name;
					} else if (j == 2 && txtTable.skill_3 != 0) {
						max = SkillReader.GetInstance ().GetTable (txtTable.skill_3, 1).skill_max;
						name = SkillReader.GetInstance ().GetTable (txtTable.skill_3, 1).name;
					}
					else if (j == 3 && txtTable.skill_4 != 0) {
						max = SkillReader.GetInstance ().GetTable (txtTable.skill_4, 1).skill_max;
						name = SkillReader.GetInstance ().GetTable (txtTable.skill_4, 1).name;
					}
					if(max > 0){
						for (int i = 0; i < max; i++) {
							skillLvDropDown[j].options.Add (new Dropdown.OptionData (LocalizationManager.GetInstance().GetString(name) + ":" + (i + 1).ToString ()));
						}
						skillLvDropDown[j].value = skillLvDropDown[j].options.Count - 1;

						if (j == 0) {
							LocalTestApp.GetInstance ().testChars [pos].pChar.skill1Lv = (sbyte)(skillLvDropDown[j].value + 1);
						} else if (j == 1) {
							LocalTestApp.GetInstance ().testChars [pos].pChar.skill2Lv = (sbyte)(skillLvDropDown[j].value + 1);
						}else if (j == 2) {
							LocalTestApp.GetInstance ().testChars [pos].pChar.skill3Lv = (sbyte)(skillLvDropDown[j].value + 1);
						}else if (j == 3) {
							LocalTestApp.GetInstance ().testChars [pos].pChar.skill4Lv = (sbyte)(skillLvDropDown[j].value + 1);
						}

						skillLvDropDown[j].captionText.text = skillLvDropDown[j].options [skillLvDropDown[j].value].text;
					}
				}
			}
		}
	}

	public void ReadDataAndShow(){
		
		LocalTestApp.GetInstance().testChars[pos].charType = charTypes[charDropDown.value];
		// The level comes from the index saved in tempLv, not from the current dropdown, and the
		// stored level is that index + 1.
		lvDropDown.value = LocalTestApp.GetInstance ().tempLv [pos];
		LocalTestApp.GetInstance().testChars[pos].pChar.lv = (short)(lvDropDown.value+1);
		LocalTestApp.GetInstance().testChars[pos].pChar.plus = (sbyte)plusDropDown.value;

		LocalTestApp.GetInstance().testChars[pos].pChar.skill1Lv = (sbyte)(skillLvDropDown[0].value + 1);
		LocalTestApp.GetInstance().testChars[pos].pChar.skill2Lv = (sbyte)(skillLvDropDown[1].value + 1);
		LocalTestApp.GetInstance().testChars[pos].pChar.skill3Lv = (sbyte)(skillLvDropDown[2].value + 1);
		LocalTestApp.GetInstance().testChars[pos].pChar.skill4Lv = (sbyte)(skillLvDropDown[3].value + 1);

		for (int i = 0; i < 4; i++) {
			equips [i].ReadDataAndShow ();
		}

		charDropDown.captionText.text = charDropDown.options [charDropDown.value].text;
		// The level list is empty when no character is chosen, so indexing it unguarded would
		// throw.
		if (lvDropDown.options.Count > 0) {
			lvDropDown.captionText.text = lvDropDown.options [lvDropDown.value].text;
		}
		plusDropDown.captionText.text = plusDropDown.options [plusDropDown.value].text;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
