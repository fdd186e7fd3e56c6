/*
 * Plays the animated result screen after a dungeon battle. Start picks win or loss visuals, fills
 * the party slots and starts the music, then runs AnimationStart, which chains the title, score
 * board, icon and score coroutines. Each one waits for a multiple of speedUnit. On a win, the
 * slots show the player's formation from the battle's dungeon characters. On a loss, they show the
 * enemies, and HP and MP bars are built or reused on each slot. The score and coin values come
 * from the controller, so SetController has to run first. A tap is accepted only after the
 * sequence finishes, and it sends control back to the controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Libra.Unity;
using Libra.Unity.UI;
using legend.battle.logic;
using g.formula;
using DG.Tweening;

public class UISettlementDungeon : BaseUGUI {
	public GameObject titleBG;
	public GameObject titleTntImg;
	public GameObject scoreBoard;
	public GameObject allScoreParent;
	public Image allScoreIcon;
	public Text allScoreText;
	public Text allScoreCountText;
	public Image dungeonCoinImg;
	public Text dungeonCoinText;
	public GameObject battleScoreParent;
	public GameObject settlementLayer;
	public GameObject victoryScoreParent;
	public GameObject baseScore;
	public GameObject turnNumScore;
	public GameObject deadNumScore;
	public Text baseScoteTxt;
	public Text turnNumScoreTxt;
	public Text deadNumScoreTxt;
	public GameObject tipsObj;

	private bool isAnimationing = false;
	public bool isVictory = false;
	private UISettlementDungeonController mController;

	public ComIcon[] charObjs;
	public Text titleText;
	public Image titleLeft;
	public Image titleRight;
	private GameObject hpPrefab;
	private Material deadMaterial;

	/// <summary>
	/// Base time step for every animation here; all durations are multiples of it. For example,
	/// speedUnit * 3 is about 0.1 seconds of scaled time.
	/// </summary>
	private float speedUnit = 0.033333335f;

	// Use this for initialization
	void Start () {
		deadMaterial = Resources.Load(ConstantData.UsedShaderFolder+"DefaultGrey") as Material;
		// This raises the global time scale, which speeds up every tween and WaitForSeconds in
		// this view by 1.4.
		Time.timeScale = 1.4f;
		hpPrefab = ResourcesLoad.LoadAsset ("UI/Dungeon/DungeonHpBar");
		AudioManager.GetInstance ().StopMusic ();
		float delayTime = 0;

		// A win fills the slots with the player's party. A loss recolours the title and fills them
		// with enemies. The clip length returned by PlayMusicSingle becomes the delay for
		// LoopBattleOverMusic.
		if (isVictory) {
			titleText.text = LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_BATTLE_WIN_7}");
			SetCharacters ();
			delayTime = AudioManager.GetInstance ().PlayMusicSingle ("Audio/battle_success");
		} else {
			titleText.text = LocalizationManager.GetInstance ().GetString ("${LOC_DUNGEON_UI_BATTLE_WIN_9}");
			titleText.color = new Color (255f/ 255f, 93f / 255f, 61f / 255f);
			PNGs.SetImage (titleLeft, "title_flowerred", false);
			PNGs.SetImage (titleRight, "title_flowerred", false);
			SetEnemies ();
			delayTime = AudioManager.GetInstance ().PlayMusicSingle ("Audio/battle_fail");
		}
        // For battle type 30, the coin and score icons are replaced by item icons whose IDs come
        // from formulas.
        if (BattleOriginalInfo.GetInstance().BattleType == 30)
        {
            PNGs.SetImage(dungeonCoinImg, ItemReader.GetInstance().GetTable(GFormula.runIntFormula(ConstantData.Frm_Dungeon_Activty_Trevi_Coin_ID)).icon + "", true);
            PNGs.SetImage(allScoreIcon, ItemReader.GetInstance().GetTable(GFormula.runIntFormula(ConstantData.Frm_Dungeon_Activty_Shop_Coin_ID)).icon + "", true);
        }
		// The two coroutines run side by side: one drives the visuals and the other only stops the
		// music.
		StartCoroutine (AnimationStart());
		StartCoroutine (LoopBattleOverMusic (delayTime));
	}

	public void SetEnemies()
	{
		List<com.tellaren.legend.net.protocol.PDungeonEnemy> enemy = new List<com.tellaren.legend.net.protocol.PDungeonEnemy> ();
		// Battle type 31 reads the dungeon's enemy list, and every other type reads the dungeon
		// event's list.
		if (BattleOriginalInfo.GetInstance ().BattleType == 31) {
			enemy = GameData.GetInstance ().Player.playerFight.dungeon.dungeonEnemyList;
		} else {
			enemy = GameData.GetInstance ().Player.playerFight.dungeonEvent.dungeonEnemyList;
		}
		foreach (var item in enemy) {
			com.tellaren.legend.net.protocol.PCharacter ch = new com.tellaren.legend.net.protocol.PCharacter ();
			ch.lv = item.lv;
			ch.characterId = item.id;
			ch.plus = item.plusLv;
			ch.equipment1 = item.equipment1;
			ch.equipment2 = item.equipment2;
			ch.equipment3 = item.equipment3;
			ch.equipment4 = item.equipment4;

            IconView icon = LegendCharIcon.Create(new CharacterData(item.id, item.lv, CharacterOwnership.Self), false);
            // The enemy's position field picks the slot, so slots follow positions and not list
            // order.
            charObjs[item.position].GetComponentInChildren<ComIcon>().SetupIcon(icon);


            // HP and MP arrive in units of 1/10000. For example, 2500 becomes 0.25, which gives a
            // red bar.
            SetHpPct (charObjs [item.position].gameObject, item.hpPct * 1.0f / 10000f, item.mpPct * 1.0f / 10000f);
		}
	}

	public void SetCharacters ()
	{
		com.tellaren.legend.net.protocol.PBattleFormation battleData = new com.tellaren.legend.net.protocol.PBattleFormation ();
		// When dungeonType is 1, this takes the first formation of type 1; otherwise it takes the
		// first of type 6.
		for (int i = 0; i < GameData.GetInstance ().Player.playerFight.battleFormation.Count; i++) {
            if (mController.dungeonType == 1)
            {
                if (GameData.GetInstance().Player.playerFight.battleFormation[i].ftype == 1)
                {
                    battleData = GameData.GetInstance().Player.playerFight.battleFormation[i];
                    break;
                }
            }
            else if (GameData.GetInstance().Player.playerFight.battleFormation[i].ftype == 6)
            {
                battleData = GameData.GetInstance().Player.playerFight.battleFormation[i];
                break;
            }
		}

		List<com.tellaren.legend.net.protocol.PDungeonCharacter> dchList = new List<com.tellaren.legend.net.protocol.PDungeonCharacter> ();
		// Non-zero members are added in order, so slots are packed. For example, if member0 is 0,
		// member1 goes into slot 0.
		if (battleData.member0 != 0)
			dchList.Add (SearchDungeonCharById(battleData.member0));
		if (battleData.member1 != 0)
			dchList.Add (SearchDungeonCharById(battleData.member1));
		if (battleData.member2 != 0)
			dchList.Add (SearchDungeonCharById(battleData.member2));
		if (battleData.member3 != 0)
			dchList.Add (SearchDungeonCharById(battleData.member3));
		if (battleData.member4 != 0)
			dchList.Add (SearchDungeonCharById(battleData.member4));
		if (battleData.member5 != 0)
			dchList.Add (SearchDungeonCharById(battleData.member5));

		for(int i = 0; i < dchList.Count; i++)
		{
			int charid = GameData.GetInstance().GetCharacterByID(dchList[i].id).characterId;

			// The icon data is looked up through GetCharacterByID with the dungeon character's id.
			charObjs [i].SetupIcon(DungeonCharIcon.Create(new CharacterData(GameData.GetInstance().GetCharacterByID(dchList[i].id), CharacterOwnership.Self), false));

			SetHpPct (charObjs [i].gameObject, dchList [i].hpPct * 1.0f / 10000f, dchList [i].mpPct * 1.0f / 10000f);
		}


	}

	/// <summary>
	/// Gives obj a single HP bar child, sets its HP and MP fill, and marks the icon dead when
	/// percent is exactly 0.
	/// </summary>
	private void SetHpPct(GameObject obj, float percent, float mpPct)
	{
		Transform hpTransform = obj.transform.FindChild ("DungeonHpBar(Clone)(Clone)");

		// A bar is cloned only when no child of that name exists, so repeated calls reuse it. The
		// lookup is repeated below to pick up a newly made child.
		if (hpTransform == null) {
			GameObject hp = ResourcesLoad.CloneAsset (hpPrefab);
			hp.transform.parent = obj.transform;
			(hp.transform as RectTransform).anchoredPosition = new Vector2 (0, -62);
			hp.transform.localScale = new Vector3 (1.1f,1.1f,1.1f);
		}

		hpTransform = obj.transform.FindChild ("DungeonHpBar(Clone)(Clone)");
		// Above 0.25 or negative uses the normal sprite, and above 0 up to 0.25 uses the red one
		// (0.1 is red). At exactly 0 the sprite is left unchanged.
		if (percent > 0.25f || percent < 0) 
		{
			hpTransform.GetChild (0).GetComponent<Image> ().sprite = PNGs.LoadSprite ("bloodbar_hp");
		} else if (percent > 0f && percent <= 0.25f) 
		{
			hpTransform.GetChild (0).GetComponent<Image> ().sprite = PNGs.LoadSprite ("bloodbar_hpred");
		}

		// A negative percent shows a full bar.
		if (percent >= 0f)
			hpTransform.GetChild (0).GetComponent<Image> ().fillAmount = percent;
		else
			hpTransform.GetChild (0).GetComponent<Image> ().fillAmount = 1;
		hpTransform.GetChild (1).GetComponent<Image> ().fillAmount = mpPct;

		Transform deadTransform = obj.transform.FindChild ("DeadImg");
		// Only exactly 0 counts as dead: the avatar is greyed and DeadImg is created or shown
		// again. Any other value hides an existing DeadImg by setting its alpha to zero.
		if (percent == 0f) {

			StartCoroutine(IconGreyed(obj.transform));

			if (deadTransform == null) {
				GameObject dead = new GameObject ("DeadImg");
				dead.transform.SetParent (obj.transform);
				RectTransform rectTransform = dead.AddComponent<RectTransform> ();
				rectTransform.anchoredPosition = Vector2.zero;
				rectTransform.sizeDelta = new Vector2 (72, 49);
				rectTransform.localScale = Vector3.one;
				dead.AddComponent<Image> ();
				PNGs.SetImage (dead.GetComponent<Image> (), "character_dead", true);
				dead.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
			} else {
				PNGs.SetImage (deadTransform.gameObject.GetComponent<Image> (), "character_dead", true);
				deadTransform.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
			}

		} else {
			if (deadTransform != null)
				deadTransform.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
		}
	}

	/// <summary>
	/// Polls every 0.05 seconds until the Avatar child exists, because the icon may still be
	/// building, then applies the grey material.
	/// </summary>
	IEnumerator IconGreyed(Transform obj)
	{
		while (obj.FindChild ("Avatar") == null) {
			yield return new WaitForSeconds (0.05f);
		}
		Transform avatarTF = obj.FindChild ("Avatar");
		avatarTF.gameObject.GetComponent<Image> ().material = deadMaterial;
	}
	IEnumerator IconNormaled(Transform obj)
	{
		while (ComIcon.IsBuildIconFinish == false) {
			yield return 0;
		}
		Transform avatarTF = obj.FindChild ("Avatar");
		avatarTF.gameObject.GetComponent<Image> ().material = hpPrefab.GetComponent<Image> ().material;
	}

	/// <summary>
	/// Linear search over the battle's dungeon characters; it returns null when no id matches.
	/// </summary>
	private com.tellaren.legend.net.protocol.PDungeonCharacter SearchDungeonCharById(int id)
	{
		com.tellaren.legend.net.protocol.PDungeonCharacter result = null;
		foreach(var dch in BattleOriginalInfo.GetInstance().DungeonCharacters.Values())
		{
			if (dch.id == id) {
				result = dch;
				break;
			}
		}
		return result;
	}

	IEnumerator LoopBattleOverMusic(float delayTime)
	{
		// WaitForSeconds uses scaled time, so multiplying by Time.timeScale makes the wait equal
		// delayTime in real seconds. For example, 2 becomes 2.8 scaled seconds.
		yield return new WaitForSeconds (delayTime * Time.timeScale);
		AudioManager.GetInstance ().StopMusic ();
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Must run before Start, which reads the dungeon type, coin count and score from mController.
	/// </summary>
	public void SetController(UISettlementDungeonController controller)
	{
		mController = controller;
	}

	/// <summary>
	/// Runs the whole sequence in order: title, score board, icons, then on a win the total and
	/// bonus scores, and finally the tips. The tap handler is added only at the end, so the screen
	/// can't be left while it plays.
	/// </summary>
	IEnumerator AnimationStart()
	{
		if (!isVictory) {
			victoryScoreParent.SetActive (false);
			titleBG.GetComponent<Image> ().sprite = PNGs.LoadSprite ("failure_bg");
			titleTntImg.GetComponent<Image> ().sprite = PNGs.LoadSprite ("failure_tnt");
			(battleScoreParent.transform as RectTransform).anchoredPosition = new Vector2 (220f, 0);
		}
		titleTntImg.GetComponent<Image> ().SetNativeSize ();
		yield return StartCoroutine (TitleMoveAndScale ());

		// Icons are hidden here so CharListAnimation can fade them in one by one.
		for (int i = 0; i < charObjs.Length; i++)
			charObjs[i].GetComponent<CanvasGroup> ().alpha = 0f;

		if (isVictory) {
			allScoreText.text = LocalizationManager.GetInstance ().GetString ("${LOC_DUNGEON_UI_BATTLE_WIN_8}");
			turnNumScoreTxt.text = "+" + BattleOriginalInfo.GetInstance().d_TurnNumRate + "%";
			deadNumScoreTxt.text = "+" + BattleOriginalInfo.GetInstance().d_DeadNumRate + "%";
		} else {
			allScoreText.text = LocalizationManager.GetInstance ().GetString ("${LOC_DUNGEON_UI_BATTLE_WIN_10}");
			allScoreText.DOFade (1f, speedUnit * 3);
			allScoreText.rectTransform.anchoredPosition = new Vector2 (0f, allScoreCountText.rectTransform.anchoredPosition.y);
		}

		yield return StartCoroutine (ScoreBoardAnimation ());

		yield return new WaitForSeconds (speedUnit * 3);
		yield return StartCoroutine (CharListAnimation ());
		// Each score coroutine is started without waiting and given 35 units. AllScoreAnimation
		// waits 29 units in total and VictoryScoreAnimation waits 27, so each ends before the next
		// step starts.
		if (isVictory) {
			StartCoroutine (AllScoreAnimation ());
			yield return new WaitForSeconds (speedUnit * 35);
			StartCoroutine (VictoryScoreAnimation ());
			yield return new WaitForSeconds (speedUnit * 35);
		} 

		yield return new WaitForSeconds (speedUnit * 6);
		StartCoroutine (TipsAnimation ());
		AddBtnDelegateEvent (settlementLayer, OnSettlementLayer);
	}

	IEnumerator TitleMoveAndScale()
	{
		titleBG.SetActive (true);
		titleBG.transform.localScale = Vector3.one;
		(scoreBoard.transform as RectTransform).anchoredPosition = new Vector2 (0f, 0f);
		// The title shrinks to 0.7 and rises 191 over 10 units (4 * 5 / 2). After 12.5 units its
		// anchored position is snapped to (0, 161).
		titleBG.transform.DOScale (0.7f, speedUnit * 4 * 5 / 2);
		titleBG.transform.DOLocalMoveY (191f, speedUnit * 4 * 5 / 2).SetRelative ();
		yield return new WaitForSeconds (speedUnit * 5 * 5 / 2);
		(titleBG.transform as RectTransform).anchoredPosition = new Vector2 (0f, 161f);
		yield return new WaitForSeconds (speedUnit);
	}

	IEnumerator ScoreBoardAnimation()
	{
		scoreBoard.SetActive (true);
		(scoreBoard.transform as RectTransform).anchoredPosition = new Vector2 (0f, -200);
		// The board starts at 3/14 of its height, 200 below centre, then grows to full height
		// while moving up 154 over 3 units.
		scoreBoard.transform.localScale = new Vector3 (1f, 3f / 14f, 1f);
		scoreBoard.transform.DOScaleY (1f, speedUnit * 3);
		scoreBoard.transform.DOLocalMoveY (154f, speedUnit * 3).SetRelative ();
		yield return new WaitForSeconds (speedUnit * 3);
	}

	IEnumerator CharListAnimation()
	{
		// Icons are staggered 4 units apart: each fades in while growing to 1.5, and its shrink
		// back to 1 overlaps the start of the next icon.
		for (int i = 0; i < charObjs.Length; i++) {
			charObjs[i].GetComponent<CanvasGroup> ().DOFade (1f, 4 * speedUnit);
			charObjs [i].transform.DOScale (1.5f, speedUnit * 4);
			yield return new WaitForSeconds (speedUnit * 4);
			charObjs [i].transform.DOScale (1f, speedUnit * 2);
		}
	}


	IEnumerator AllScoreAnimation()
	{

		allScoreText.text = LocalizationManager.GetInstance ().GetString ("${LOC_DUNGEON_UI_BATTLE_WIN_2}");
		allScoreText.DOFade (1f, speedUnit * 3);

		dungeonCoinText.text = mController.coinNum + "";
		dungeonCoinText.DOFade (1f, speedUnit * 3);
		dungeonCoinImg.DOFade (1f, speedUnit * 3);
		allScoreParent.transform.DOScale (1.2f, speedUnit * 3);
		yield return new WaitForSeconds (speedUnit * 4);
		// Setting the scale to 1.2, then 0.75, then 1 in quick steps gives a bounce.
		allScoreParent.transform.localScale = new Vector3 (0.75f, 0.75f);
		yield return new WaitForSeconds (speedUnit);
		allScoreParent.transform.localScale = Vector3.one;
		yield return new WaitForSeconds (speedUnit * 9);

		allScoreIcon.DOFade (1f, speedUnit * 3);
		allScoreIcon.transform.DOScale (1.2f, speedUnit * 3);
		yield return new WaitForSeconds (speedUnit * 4);
		allScoreIcon.transform.localScale = Vector3.one;
		yield return new WaitForSeconds (speedUnit);
		allScoreIcon.transform.localScale = new Vector3 (0.75f, 0.75f);

		// The count rolls in its own coroutine while this one keeps waiting.
		StartCoroutine (NumRolling (allScoreCountText, mController.allScore));
		yield return new WaitForSeconds (speedUnit * 5);

		yield return new WaitForSeconds (speedUnit * 5);
	}

	IEnumerator VictoryScoreAnimation()
	{
		baseScore.transform.DOScale (1.2f, speedUnit * 3);
		ScoreFade (baseScore);
		yield return new WaitForSeconds (speedUnit * 3);
		baseScore.transform.localScale = new Vector3 (0.75f,0.75f,1f);
		yield return new WaitForSeconds (speedUnit);
		baseScore.transform.localScale = new Vector3 (1f,1f,1f);
		yield return new WaitForSeconds (speedUnit * 5);

		ScoreFade (turnNumScore);
		turnNumScore.transform.DOScale (1.2f, speedUnit * 3);
		yield return new WaitForSeconds (speedUnit * 3);
		turnNumScore.transform.localScale = new Vector3 (0.75f,0.75f,1f);
		yield return new WaitForSeconds (speedUnit);
		turnNumScore.transform.localScale = new Vector3 (1f,1f,1f);
		yield return new WaitForSeconds (speedUnit * 5);

		ScoreFade (deadNumScore);
		deadNumScore.transform.DOScale (1.2f, speedUnit * 3);
		yield return new WaitForSeconds (speedUnit * 3);
		deadNumScore.transform.localScale = new Vector3 (0.75f,0.75f,1f);
		yield return new WaitForSeconds (speedUnit);
		deadNumScore.transform.localScale = new Vector3 (1f,1f,1f);
		yield return new WaitForSeconds (speedUnit * 5);
	}

	void ScoreFade(GameObject obj)
	{
		foreach(var t in obj.GetComponentsInChildren<Text>()){
			t.DOFade (1f, speedUnit * 3);
		}
		obj.GetComponent<Image> ().DOFade (1f, speedUnit * 3);
	}

	/// <summary>
	/// Shows five rough in-between values, each offset by num/100, before the final one. For
	/// example, 600 shows 94, 206, 306, 394, 494, then 600. Values under 6 are shown at once.
	/// </summary>
	IEnumerator NumRolling(Text numTxt, int num)
	{
		if (num < 6) {
			numTxt.text = num + "";
		} else {
			numTxt.text = (num / 6 - num / 100) + "";
			yield return new WaitForSeconds (speedUnit * 3);
			numTxt.text = (num * 2 / 6 + num / 100) + "";
			yield return new WaitForSeconds (speedUnit * 3);
			numTxt.text = (num * 3 / 6 + num / 100) + "";
			yield return new WaitForSeconds (speedUnit * 2);
			numTxt.text = (num * 4 / 6 - num / 100) + "";
			yield return new WaitForSeconds (speedUnit * 2);
			numTxt.text = (num * 5 / 6 - num / 100) + "";
			yield return new WaitForSeconds (speedUnit * 2);
			numTxt.text = num + "";
		}

	}

	/// <summary>
	/// Waits one frame after activation, then starts fades that yo-yo without end, since
	/// SetLoops(-1) repeats forever.
	/// </summary>
	IEnumerator TipsAnimation()
	{
		tipsObj.SetActive (true);
		yield return 0;
		tipsObj.GetComponent<Image> ().DOFade (1f, 1.5f).SetEase (Ease.OutSine).SetLoops (-1, LoopType.Yoyo);
		tipsObj.GetComponentInChildren<Text> ().DOFade (0.5f, 1.5f).SetEase (Ease.OutSine).SetLoops (-1, LoopType.Yoyo);
	}

	/// <summary>
	/// A tap hands control to the controller, which closes this screen.
	/// </summary>
	private void OnSettlementLayer(GameObject obj)
	{
		mController.TransportToCity ();
	}
}
