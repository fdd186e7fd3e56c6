/*
 * Fills one formation character card from a CharacterData: frame, portrait, race and attack-type
 * labels with icons, level text, rarity stars, ability icon and head image. SetData can be called
 * again to repaint the card for another character.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

public class ComFormationCharacter : MonoBehaviour {

	public delegate void OneParamFunc(CharacterData  charData);

	private CharacterData mCharacterData;
	[SerializeField]
	private Image characterFrameImg;
	[SerializeField]
	private Image characterImg;
	[SerializeField]
	private Image posImg;
	[SerializeField]
	private Text posTxt;
	[SerializeField]
	private ComLabel comRace;
	[SerializeField]
	private Image raceImg;
	[SerializeField]
	private ComLabel comAttackType;
	[SerializeField]
	private Image attackTypeImg;
	[SerializeField]
	private Text lvTxt;
	[SerializeField]
	private GameObject[] starObjs;
	[SerializeField]
	private Image abilityTypeImg;
	[SerializeField]
	private Image characterHeadImg;
	public OneParamFunc onCharacter3DBtn;

	public void SetData(CharacterData charData){
		// The long-press tip on the frame is attached only while the DrawCard tutorial is not
		// running, so a tutorial draw cannot open character tips.
		if (!TutorialManagerHelper.IsTutorialRunning (TutorialType.DrawCard)) {
			ComLongTouchScript.Setup (characterFrameImg.gameObject, delegate {
				LegendRoot.GetInstance().ActiveObj(new LogicTipsCharacter(charData));
			});
		}
		mCharacterData=charData;
		Libra.Unity.UI.PNGs.SetImage(characterFrameImg,charData.formationCharacterFrameSpriteName,true);
		Libra.Unity.UI.PNGs.SetImage(characterImg,charData.formationCharacterSpriteName,true);
		comRace.SetLabel(charData.raceTxt);
		Libra.Unity.UI.PNGs.SetImage(raceImg,charData.raceSpriteName,true);
		comAttackType.SetLabel(charData.atkTypeTxt);
		Libra.Unity.UI.PNGs.SetImage(attackTypeImg,charData.atkTypeSpriteName,true);
		lvTxt.text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}")+charData.lv;
		// Stars are lit by index against rarity: with rare 3 and five star objects, stars 0 to 2
		// turn on and 3 to 4 off. Every star is set, so a reused card drops stale stars.
		for(int i=0;i<starObjs.Length;++i){
			if(i<(int)charData.rare){
				starObjs[i].SetActive(true);
			}else{
				starObjs[i].SetActive(false);
			}
		}
		Libra.Unity.UI.PNGs.SetImage(abilityTypeImg,charData.abilityTypeSpriteNameLargeSize,true);
		Libra.Unity.UI.PNGs.SetImage(characterHeadImg,"chuzheng_" + charData.characterId,true);
		
	}


}
