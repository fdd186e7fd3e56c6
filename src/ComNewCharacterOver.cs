/*
 * Fills the detail panel for a newly obtained character from a CharacterData and the table row
 * found by its characterId. It shows the name, the level against the max level, the rarity stars,
 * the localized brief text, seven stats, and up to four active and three passive skill widgets.
 * Each element is written only when its Text or widget is assigned. UINewCharacterLayer calls
 * ShowCharacterData first, then drives the reveal through StarAnimation and the public
 * GameObjects. SkillEvent reads the same stored character to build a skill panel whose height
 * grows with its text.
 */
using System.Collections;
using System.Collections.Generic;
using g.txt;

using DG.Tweening;
using Libra.Unity.UI;
using legend.battle.logic;
using UnityEngine;
using UnityEngine.UI;

public class ComNewCharacterOver : BaseUGUI
{
	/// <summary>
	/// Set by ShowCharacterData and read again by SkillEvent, so SkillEvent needs a character to
	/// have been shown first.
	/// </summary>
	CharacterData character;
	public ComStar starList;
	public Text nameText;
	public Text lvText;
	public Text briefText;

	public Text hpText;
	public Text mpText;
	public Text attackText;
	public Text defenceText;
	public Text intellectText;
	public Text resistanceText;
	public Text speedText;

	public ComSkill a_Skill1;
	public ComSkill a_Skill2;
	public ComSkill a_Skill3;
	public ComSkill a_Skill4;
	public ComSkill p_Skill1;
	public ComSkill p_Skill2;
	public ComSkill p_Skill3;
	/// <summary>
	/// Shown only when the first passive skill is missing; the second and third passive slots just
	/// hide themselves.
	/// </summary>
	public Text noSkillText;

	public GameObject infoFrame;
	public GameObject briefTitleObj;
	public GameObject propertyObj;
	public GameObject activeSkillObj;
	public GameObject passiveSkillObj;

	/// <summary>
	/// Resized by SkillEvent, which also looks up a child named "line" under it.
	/// </summary>
	public GameObject skillPanel;
	public Text skillInfoText, skillRemarkInfoText;
	public GameObject divideLine;
	// Use this for initialization
	void Start () {
	}



	/// <summary>
	/// Plays a sound, stores the character, then writes each assigned element; cInfo is used only
	/// for the brief text, through its comment key.
	/// </summary>
	public void ShowCharacterData (CharacterData pCharacter)
	{
        AudioManager.GetInstance().PlaySound("Audio/UISFX/ME28");

		character = pCharacter;

		TXTFactory.TXTcharacter cInfo = CharacterReader.GetInstance().GetTable(pCharacter.characterId);
        

        if (nameText != null)
		{
			nameText.text = character.name;
		}

		if (lvText != null) 
		{
            // Localized prefix, then the current level, then the max level wrapped in a rich-text
            // color tag, e.g. prefix + "12 / " + colored "60".
            lvText.text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}") + character.lv + " / "
                + "<color=#acf68fff>" + character.maxlv + "</color>"; ;
		}

		if (starList != null)
		{
			starList.Set (character.rare);
		}

		if (briefText != null) 
		{
			briefText.text = LocalizationManager.GetInstance().GetString(cInfo.comment);
		}

		if (hpText != null) 
		{
			hpText.text = character.maxhp + "";
		}

		if (mpText != null)
		{
			mpText.text = character.maxmp + "";
		}

		if (attackText != null)
		{
			attackText.text = character.str + "";
		}

		if (defenceText != null)
		{
			defenceText.text = character.def + "";
		}
		
		if (intellectText != null)
		{
			intellectText.text = character.inte + "";
		}
		
		if (resistanceText != null)
		{
			resistanceText.text = character.res + "";
		}
		
		if (speedText != null)
		{
			speedText.text = character.spd + "";
		}

		// An active slot whose skill is null keeps whatever the prefab shows; unlike the passive
		// slots, it is not hidden.
		if (a_Skill1 != null && character.activeSkill1 != null)
		{
			a_Skill1.Set (character.activeSkill1);
		}
		if (a_Skill2 != null && character.activeSkill2 != null)
		{
			a_Skill2.Set (character.activeSkill2);
		}
		if (a_Skill3 != null && character.activeSkill3 != null)
		{
			a_Skill3.Set (character.activeSkill3);
		}
		if (a_Skill4 != null && character.activeSkill4 != null)
		{
			a_Skill4.Set (character.activeSkill4);
		}

        // This writes the maximum awaken level onto the shared PCharacter before the passive skills
        // are read; the original level is put back once they are shown.
        var originalPlus = character.PCharacter.plus;
        character.PCharacter.plus = (sbyte)CharacterAwakenReader.GetInstance().GetMaxLevel();
		if (p_Skill1 != null)
		{
            if (character.passiveSkill1 != null)
            {
                p_Skill1.Set(character.passiveSkill1);
            }
            else
            {
                // Hides the parent container rather than the widget, so the whole slot disappears;
                // SkillEvent matches clicks against this same parent.
                p_Skill1.transform.parent.gameObject.SetActive(false);
                noSkillText.gameObject.SetActive(true);
            }
		}
		if (p_Skill2 != null)
		{
            if (character.passiveSkill2 != null)
            {
                p_Skill2.Set(character.passiveSkill2);
            }
            else
            {
                p_Skill2.transform.parent.gameObject.SetActive(false);
            }
		}
		if (p_Skill3 != null)
		{
            if (character.passiveSkill3 != null)
            {
                p_Skill3.Set(character.passiveSkill3);
            }
            else
            {
                p_Skill3.transform.parent.gameObject.SetActive(false);
            }		
		}
		character.PCharacter.plus = originalPlus;
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Lets a caller yield on the star list's own coroutine, started on this component; starList
	/// must be assigned.
	/// </summary>
	public IEnumerator StarAnimation ()
	{

		yield return StartCoroutine(starList.StarAnimation());
	
	}

	/// <summary>
	/// Shows the panel and matches obj against each skill widget's parent to choose the
	/// descriptions. A later match overwrites an earlier one, and only active skills give a second
	/// description.
	/// </summary>
	void SkillEvent (GameObject obj)
	{
		skillPanel.gameObject.SetActive (true);

		string desc1ID = string.Empty;
		string desc2ID = string.Empty;

		if (a_Skill1.transform.parent.gameObject == obj)
		{
			desc1ID = character.activeSkill1.GetSkillDesc1 ();
			desc2ID = character.activeSkill1.GetSkillDesc2 ();
		}
		if (a_Skill2.transform.parent.gameObject == obj)
		{
			desc1ID = character.activeSkill2.GetSkillDesc1 ();
			desc2ID = character.activeSkill2.GetSkillDesc2 ();
		}
		if (a_Skill3.transform.parent.gameObject == obj)
		{
			desc1ID = character.activeSkill3.GetSkillDesc1 ();
			desc2ID = character.activeSkill3.GetSkillDesc2 ();
		}
		if (a_Skill4.transform.parent.gameObject == obj)
		{
			desc1ID = character.activeSkill4.GetSkillDesc1 ();
			desc2ID = character.activeSkill4.GetSkillDesc2 ();
		}
		if (p_Skill1.transform.parent.gameObject == obj)
		{
			desc1ID = character.passiveSkill1.GetSkillDesc ();
		}
		if (p_Skill2.transform.parent.gameObject == obj)
		{
			desc1ID = character.passiveSkill2.GetSkillDesc ();
		}
		if (p_Skill3.transform.parent.gameObject == obj)
		{
			desc1ID = character.passiveSkill3.GetSkillDesc ();
		}

		skillInfoText.text = desc1ID;
		// The color is reset because the two-description branch below tints the text and the panel
		// is reused between clicks.
		skillInfoText.color = new Color (1f, 1f, 1f, 1f);
		RectTransform tr = skillPanel.GetComponent<RectTransform> ();
		// Height is the text height plus fixed padding, e.g. a preferredHeight of 100 gives 146.
		tr.sizeDelta = new Vector2 (tr.sizeDelta.x, skillInfoText.preferredHeight + 46);

		// With two descriptions, the first moves to skillRemarkInfoText and desc2ID takes
		// skillInfoText. The panel then stacks desc2 + 46, the line at that y, 12 more, the remark
		// at the new y, then the remark height + 26. Example: desc2 80 and remark 50 give 126,
		// 138, then 214.
		if (desc2ID != string.Empty)
		{
			skillInfoText.color = new Color (186/255f, 132f/255f, 254/255f, 1f);
			skillRemarkInfoText.text = skillInfoText.text;
			skillInfoText.text = desc2ID;
			tr.sizeDelta = new Vector2 (tr.sizeDelta.x, skillInfoText.preferredHeight + 46);

			Transform line = tr.FindChild ("line");
			line.gameObject.SetActive (true);
			line.localPosition = new Vector3 (0, tr.sizeDelta.y, 0);

			tr.sizeDelta = new Vector2 (tr.sizeDelta.x, tr.sizeDelta.y + 12);
			
			skillRemarkInfoText.gameObject.SetActive (true);
			skillRemarkInfoText.transform.localPosition = new Vector3 (0, tr.sizeDelta.y, 0);

			tr.sizeDelta = new Vector2 (tr.sizeDelta.x, tr.sizeDelta.y + skillRemarkInfoText.preferredHeight + 26);
		}
		else
		{
			// A single description hides the remark and divider left visible by an earlier
			// two-description click.
			skillRemarkInfoText.gameObject.SetActive (false);
			tr.FindChild ("line").gameObject.SetActive (false);
		}

	}
}
