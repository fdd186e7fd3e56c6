/*
 * Runs the reveal screen for a newly obtained character. SetCharacter places the 3D model and
 * fills the ComNewCharacterOver info panel. Start swaps the title image for non-Chinese languages,
 * hides the overlay layer and wires two button handlers. Tapping the model image plays a timed
 * DOTween sequence that slides the info in, pops the name, level and stars, and then unfolds the
 * info frame. Tapping the overlay invokes onEsc.
 */
using System.Collections;
using DG.Tweening;
using legend.battle.logic;
using System.Collections.Generic;
using Libra.Unity.UI;
using Object = UnityEngine.Object;
using UnityEngine;
using g.utils;

using com.tellaren.legend.net.protocol;
using g.txt;
using UnityEngine.UI;

public class UINewCharacterLayer : BaseUGUI
{
	public ComCharacter3D m_ComCharacter3D;
	public delegate void NoParamFunc ();
	public GameObject newCharacterLayer;
	public GameObject newCharModelImg;
	public GameObject gainTips;
	public Image getHeroImg;
	public GameObject newCharInfo;
	/// <summary>
	/// Time unit for the animation is 1/60 s, so 8 * speedUnit is about 0.133 s.
	/// </summary>
	private float speedUnit = 1 / 60f;
	public NoParamFunc onEsc;
	// Use this for initialization
	void Start () {
        string curLanguage = LocalizationManager.GetInstance().currentLanguage;
        switch (curLanguage)
        {
            case "Chinese":
                break;
            default:
                PNGs.SetImage(getHeroImg, "tnt_gethero_jp", true);
                getHeroImg.SetNativeSize();
                break;
        }
		// The overlay starts hidden, so its onEsc handler can only be reached after the model
		// image has been tapped and the sequence has shown it.
		newCharacterLayer.SetActive (false);
		AddBtnDelegateEvent (newCharModelImg, OnNewCharModelImg);
		AddBtnDelegateEvent (newCharacterLayer, OnNewCharacterLayer);
	}

	public void SetCharacter (CharacterData charData)
	{

		m_ComCharacter3D.Set3D (charData, true, "NewCharacter");
		newCharInfo.GetComponent<ComNewCharacterOver> ().ShowCharacterData (charData);
	}

	void OnNewCharModelImg (GameObject obj)
	{
		StartCoroutine (OnNewCharModelImgAnimation ());
	}

	void OnNewCharacterLayer (GameObject obj)
	{
		if (onEsc != null) 
		{
			onEsc ();
		}
		
	}

	/// <summary>
	/// Each WaitForSeconds matches the tween just started, so each step begins as the previous one
	/// ends.
	/// </summary>
	IEnumerator OnNewCharModelImgAnimation ()
	{
		newCharInfo.SetActive (true);
		ComNewCharacterOver comNCO = newCharInfo.GetComponent<ComNewCharacterOver> ();

		newCharacterLayer.SetActive (true);

		gainTips.transform.DOLocalMoveY(160, 8 * speedUnit).SetRelative();
		// Moves the model image left by a quarter of the root canvas width, e.g. a width of 1280
		// gives -320.
		newCharModelImg.transform.DOLocalMoveX (transform.root.GetComponent<RectTransform> ().sizeDelta.x / 4 * (-1), 8 * speedUnit);

		yield return new WaitForSeconds (8 * speedUnit);
		comNCO.nameText.gameObject.SetActive (true);

		comNCO.nameText.DOFade (1,6 * speedUnit);

		// The name pops to 1.5, drops to 0.8, then settles at 1 over 6, 4 and 2 units; the level
		// text repeats the same pattern below.
		comNCO.nameText.transform.DOScale(1.5f, 6 * speedUnit);
		yield return new WaitForSeconds (6 * speedUnit);
		comNCO.nameText.transform.DOScale (0.8f, 4 * speedUnit);

		yield return new WaitForSeconds (4 * speedUnit);
		comNCO.nameText.transform.DOScale (1f, 2 * speedUnit);
		comNCO.lvText.gameObject.SetActive (true);

		comNCO.lvText.transform.DOScale (1.5f, 6 * speedUnit);
		
		comNCO.lvText.DOFade (1, 6 * speedUnit);

		yield return new WaitForSeconds (6 * speedUnit);
		comNCO.lvText.transform.DOScale (0.8f, 4 * speedUnit);
		yield return new WaitForSeconds (4 * speedUnit);
		comNCO.lvText.transform.DOScale (1f, 2 * speedUnit);
		yield return StartCoroutine (comNCO.StarAnimation ());
		comNCO.starList.transform.DOScale (0.9f, 9 * speedUnit);
		yield return new WaitForSeconds (9 * speedUnit);
		comNCO.starList.transform.DOScale (0.45f, 5 * speedUnit);
		yield return new WaitForSeconds (5 * speedUnit);
		comNCO.starList.transform.DOScale (0.65f, 2 * speedUnit);
		// Waits 3 units after a 2-unit tween, which leaves one unit of pause before the frame
		// unfolds.
		yield return new WaitForSeconds (3 * speedUnit);

		// The frame is collapsed to zero height first so DOScaleY unfolds it; its sections appear
		// only after the unfold finishes.
		comNCO.infoFrame.transform.localScale = new Vector3 (1f, 0f, 1f);
		comNCO.infoFrame.transform.DOScaleY (1, 10 * speedUnit);
		yield return new WaitForSeconds (10 * speedUnit);
		comNCO.briefTitleObj.SetActive(true);
		comNCO.propertyObj.SetActive(true);
		comNCO.activeSkillObj.SetActive(true);
		comNCO.passiveSkillObj.SetActive(true);
	}
}
