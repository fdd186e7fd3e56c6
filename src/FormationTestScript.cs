/*
 * On Start, loads a fixed army of five characters and one empty slot into the FormationScript on
 * the same GameObject with no levels, so the labels show level 0, then logs taps and swaps.
 */
using UnityEngine;
using legend.battle.logic;

public class FormationTestScript : MonoBehaviour {

	private FormationScript m_FormationScript;

	protected CharacterType[] m_SelfArmy = new CharacterType[6]{ CharacterType.Athena5, CharacterType.Wintini3, CharacterType.Lilith4, CharacterType.DoubleDog,CharacterType.Fearn4, CharacterType.None};

	// Use this for initialization
	void Start () {
		m_FormationScript = GetComponent<FormationScript>();

		m_FormationScript.StartRefreshFormation(m_SelfArmy,null);

		m_FormationScript.onCheckCharacter = new FormationScript.CheckIndex(Click1);
		m_FormationScript.onChangeFormation = new FormationScript.ChangeFormation(Switch);


	}



	private void Click1(int characterType){
        Debug.Log(characterType);
	}

	private void Switch(int c1,int c2){
        Debug.Log("123");
	}


}
