/*
 * Drives a gacha-style card draw screen in Unity. The button setters attach outside callbacks to
 * serialized buttons, and EnableDraw1Animation or EnableDraw10Animation hide the menu, clear
 * leftover 3D objects and start a coroutine that plays the reveal. The coroutines animate scene
 * objects found by hierarchy path, spawn prefabs through Util3D, tween them with DOTween, and
 * pause on mouse clicks between steps before showing the draw-again buttons. Awake has to run
 * first: it fills animatorArray (camera Animator at index 0), the ten slot transforms in positions
 * and the turntable reference that later steps index into. The static IsInDrawCardAnimation flag
 * is raised when a draw starts and lowered on the last lines of its coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using legend.battle.logic;
using Libra.Unity.UI;
using DG.Tweening;
using Drarador.Unity.UI;

/// <summary>
/// Abstract base; Awake treats any instance that is not a UIDrawCardCoin as a non-coin draw, which
/// switches the scene lookups to the shorter ____Scene/Box15 path.
/// </summary>
public abstract class UIDrawCardBase : MonoBehaviour
{	
	/// <summary>
	/// Static, so it is shared by every instance; both Enable...Animation methods set it true, and
	/// only the final lines of the draw coroutines set it false, so it stays true the whole time a
	/// reveal is waiting for clicks.
	/// </summary>
	public static bool IsInDrawCardAnimation = false;
	
	/// <summary>
	/// Invoked with the card the player asked to inspect: the stored card after a one-card draw, or
	/// the card at the turntable's current slot after a ten-card draw (see Watch).
	/// </summary>
	public CheckDrawCardData onCheckCardData;
	public delegate void CheckDrawCardData(DrawCardData cardData);

	/// <summary>
	/// Set true when a draw is being set up; the ten-card paths set it false once the results are
	/// on screen.
	/// </summary>
	protected bool initDraw = true;
	protected int currentCameraPosID = 0;
	/// <summary>
	/// Counts how far StartToPlayDraw10AnimationOld has advanced: each of its wait loops runs while
	/// this equals the current slot number and moves it on once the clip's normalizedTime passes 1.
	/// </summary>
	protected int currentZhuanpangPosID = 0;
	/// <summary>
	/// Index into animatorArray of the turntable Animator, found by object name in Awake; it stays
	/// 0, the camera Animator, if no turntable Animator is found.
	/// </summary>
	protected int zhuanpangIndex = 0;
	/// <summary>
	/// Set once StartToPlayDraw10AnimationOld reaches a quarter of the camera clip, so its burst
	/// prefab is spawned at most once per draw.
	/// </summary>
	protected bool boom = false;
	/// <summary>
	/// Cleared in Awake when this instance is not a UIDrawCardCoin; it selects which set of scene
	/// objects the animations reset and play.
	/// </summary>
	protected bool coinDraw = true;
	/// <summary>
	/// True during a ten-card draw; the Draw1Info button and BackFromCardDataDetail branch on it,
	/// and CreateCharacterObj passes its negation to the name label.
	/// </summary>
	protected bool tenDraw = false;

	public GameObject charObj;
	public GameObject char2D;
	public GameObject shuijingEffect;
	public GameObject img2DParent;
	/// <summary>
	/// Stones and card backs of a ten-card draw, kept in card order so stoneList[i] belongs to
	/// cardDataList[i]; DestroyStones empties it.
	/// </summary>
	protected List<GameObject> stoneList = new List<GameObject>();
	public GameObject tapStart = null;

	/// <summary>
	/// Starts as an empty lambda, so it can be invoked without a null check.
	/// </summary>
	public UnityEngine.Events.UnityAction<GachaPlayData> onTapPlay = (GachaPlayData _) => {};

	[UnityEngine.SerializeField] Button m_BtnSkip;
	[UnityEngine.SerializeField] protected Button m_BtnEsc;
	[UnityEngine.SerializeField] protected Button m_BtnBack;
	[UnityEngine.SerializeField] Button m_BtnDraw1Info;
	[UnityEngine.SerializeField] Button m_BtnDraw1CardAgain;
	[UnityEngine.SerializeField] Button m_BtnDraw1Card;
	[UnityEngine.SerializeField] Button m_BtnDraw10Card;
	[UnityEngine.SerializeField] Button m_BtnDraw10CardAgain;
    /// <summary>
    /// 3D objects spawned for revealed cards; Init3DData destroys and clears them before the next
    /// draw.
    /// </summary>
    protected List<GameObject> characterObjList = new List<GameObject> ();
    /// <summary>
    /// Filled in Awake: index 0 is the main camera's Animator, then the shitouren Animator if that
    /// object exists, then every Animator under ____Scene.
    /// </summary>
    protected List<Animator> animatorArray = new List<Animator> ();
    /// <summary>
    /// Ten slot transforms named 0 to 9 on the turntable; the ten-card coroutines put card i at
    /// positions[i], so a draw can hold at most ten cards.
    /// </summary>
    protected Transform[] positions;
    /// <summary>
    /// Camera transform captured in Awake and restored by EnableFirstUI and the ten-card
    /// coroutines.
    /// </summary>
    protected Vector3 cameraInitPos;
    protected Quaternion cameraInitRotation;

    /// <summary>
    /// Write-only: each assignment adds the action to both the first-draw and the draw-again
    /// button, and earlier listeners stay attached, so assigning twice makes one click run both
    /// actions.
    /// </summary>
    public UnityEngine.Events.UnityAction onDraw1Card
    {
        set
        {
            m_BtnDraw1Card.onClick.AddListener(value);
            m_BtnDraw1CardAgain.onClick.AddListener(value);
        }
    }

    /// <summary>
    /// Same as onDraw1Card for the two ten-card buttons; listeners pile up on each assignment.
    /// </summary>
    public UnityEngine.Events.UnityAction onDraw10Card
    {
        set
        {
            m_BtnDraw10Card.onClick.AddListener(value);
            m_BtnDraw10CardAgain.onClick.AddListener(value);
        }
    }

    public UnityEngine.Events.UnityAction onTapEsc
    {
        set
        {
            m_BtnEsc.onClick.AddListener(value);
        }
    }

    /// <summary>
    /// Only adds a listener to the skip button; the coroutines react to skipping only through the
    /// skip field, which Skip sets.
    /// </summary>
    public UnityEngine.Events.UnityAction onTapSkip
    {
        set
        {
            m_BtnSkip.onClick.AddListener(value);
        }
    }

    public UnityEngine.Events.UnityAction onTapAgain
    {
        set
        {
            // Takes the Button component from the m_ComPlayAgain object, so that object needs one.
            m_ComPlayAgain.GetComponent<Button>().onClick.AddListener(value);
        }
    }

    public UnityEngine.Events.UnityAction onTapBackToFirstUI
    {
        set
        {
            m_BtnBack.onClick.AddListener(value);
        }
    }

    /// <summary>
    /// Reads from the play-again component, which DisableUI keeps active.
    /// </summary>
    public GachaPlayData GetCurrentPlayData()
    {
        return m_ComPlayAgain.GetPlayData();
    }
	
    private DrawCardData m_CheckedCardData;
    /// <summary>
    /// Order matters: DisableUI and Init3DData remove the menu and the previous reveal before the
    /// coroutine starts spawning; the coroutine runs synchronously up to its first yield, then the
    /// camera Animator's back flag is cleared.
    /// </summary>
    public void EnableDraw1Animation (DrawCardData cardData)
	{
		DisableUI ();
		IsInDrawCardAnimation = true;
        m_CheckedCardData = cardData;
		Init3DData ();
        StartCoroutine (StartToPlayDraw1Animation (cardData));
        this.animatorArray [0].SetBool ("back", false);
    }

    /// <summary>
    /// The list is shared by reference with m_cardDataList and shuffled in place by the coroutine,
    /// so Watch indexes the shuffled order; m_CheckedCardData is taken before the coroutine's first
    /// yield and therefore holds the element at index 0 before the shuffle.
    /// </summary>
    public void EnableDraw10Animation (List<DrawCardData> cardDataList)
	{
		DisableUI ();
		IsInDrawCardAnimation = true;
        m_CheckedCardData = cardDataList[0];
        m_cardDataList = cardDataList;
		Init3DData ();
        StartCoroutine (StartToPlayDraw10Animation (cardDataList));
        this.animatorArray [0].SetBool ("back", false);
	}
	
	/// 卡池选择界面
	IEnumerator Back()
	{
		// The 0.1 second delay makes the flag change land after EnableFirstUI has already reset
		// the camera transform and the animators in the same call.
		yield return new WaitForSeconds(0.1f);
		Camera.main.GetComponent<Animator>().SetBool("xin", false);
	}


	/// <summary>
	/// Brings the screen back to its first menu: restores the saved camera, shows the escape and
	/// draw buttons, resets the draw counters and every Animator in animatorArray to play=false at
	/// speed 1, and removes or resets the scene effects a draw leaves behind.
	/// </summary>
	public virtual void EnableFirstUI ()
	{
		StartCoroutine(this.Back());
		Init3DData();
		this.DisableUI ();
		// Set directly because the draw animations move the camera; the camera Animator is reset
		// to cameraPos 0 further down.
		Camera.main.transform.position = cameraInitPos;
		Camera.main.transform.rotation = cameraInitRotation;
		if (m_BtnEsc != null)
		{
			m_BtnEsc.gameObject.SetActive (true);
		}
		
		m_BtnSkip.gameObject.SetActive (false);
		if (m_BtnDraw1Card != null)
        {
            m_BtnDraw1Card.gameObject.SetActive (true);
        }
        if (m_BtnDraw10Card != null)
        {
            m_BtnDraw10Card.gameObject.SetActive (true);
        }
		
		currentCameraPosID = 0;
        currentZhuanpangPosID = 0;
        this.initDraw = true;
		
		this.boom = false;
		
        this.animatorArray [0].SetInteger ("cameraPos", 0);

        foreach (Animator anim in this.animatorArray) {
            anim.SetBool ("play", false);
			anim.speed = 1;
        }
		
		if(coinDraw)
		{
			// A Box15 found here replaces the serialized shuijingEffect; the other objects are
			// used without a null check, so the coin scene has to contain every one of these
			// paths.
			GameObject temp = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/Box15");
			if(temp != null)
			{
				shuijingEffect = temp;
			}
			shuijingEffect.SetActive(true);
			shuijingEffect.GetComponent<Animator>().SetBool("play", false);
			temp = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/Cylinder05");
			temp.GetComponent<Animator>().SetBool("play", false);
			temp = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/Cylinder06");
			temp.GetComponent<Animator>().SetBool("play", false);
			temp = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/Object06");
			temp.GetComponent<Animator>().SetBool("play", false);
			temp = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/polySurface16");
			temp.GetComponent<Animator>().SetBool("play", false);
			temp = GameObject.Find("heipian");
			temp.GetComponent<Animator>().SetBool("play", false);
		}
		else
		{
            // Non-coin scenes only reset Box15.
            GameObject temp = GameObject.Find("____Scene/Box15");
			if (temp != null) {
                shuijingEffect = temp;
            }
			shuijingEffect.SetActive(true);
			shuijingEffect.GetComponent<Animator>().SetBool("play", false);
		}
		
		// The reference is cached because the ten-card coroutines deactivate this object, and
		// GameObject.Find only returns active objects.
		if(centerLightEffectObj == null)
		{
			centerLightEffectObj = GameObject.Find("GameObject");
		}
		
		// Set to null after destroying so a later call does not destroy it again.
		if(zhousiEffectObj != null)
		{
			Destroy(zhousiEffectObj);
			zhousiEffectObj = null;
		}
		
		// Re-enables the four objects looked up in Awake, skipping any path that was not found.
		for(int i = 0; i < 4; ++i)
		{
			if(tianshiParticles[i] != null)
			{
				tianshiParticles[i].SetActive(true);
			}
		}
		
		if(centerLightEffectObj != null)
		{
			centerLightEffectObj.SetActive(true);
		}
		
		// Removes the objects named wuyun and shandian, the names StartToPlayDraw10AnimationOld
		// gives the prefabs it creates.
		if(coinDraw)
		{
			GameObject shandian = GameObject.Find("shandian");
			if(shandian != null)
			{
				Destroy(shandian);
			}
			
			GameObject wuyun = GameObject.Find("wuyun");
			if(wuyun != null)
			{
				Destroy(wuyun);
			}
		}
	}

	/// <summary>
	/// Shown at the end of a one-card draw; the info button then hands the stored card to
	/// onCheckCardData.
	/// </summary>
	public virtual void EnableDraw1AgainUI ()
	{
		m_BtnBack.gameObject.SetActive (true);
		m_ComPlayAgain.gameObject.SetActive (true);

		if (m_BtnDraw1Info != null)
        {
            m_BtnDraw1Info.gameObject.SetActive (true);
        }
        if (m_BtnDraw1CardAgain != null)
		{
			m_BtnDraw1CardAgain.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Shown after a ten-card draw and when returning from a card detail; it also hides the 2D
	/// portrait and destroys the stones and card backs left on the turntable slots.
	/// </summary>
	public virtual void EnableDraw10AgainUI ()
	{
		img2DParent.SetActive (false);
		this.m_BtnBack.gameObject.SetActive (true);

		if (m_BtnDraw1Info != null)
        {
            m_BtnDraw1Info.gameObject.SetActive (true);
        }
        if (m_BtnDraw10CardAgain != null)
        {
            m_BtnDraw10CardAgain.gameObject.SetActive (true);
        }

        this.DestroyStones ();
    }
	
	/// <summary>
	/// Hides every draw, info, escape and back button while keeping m_ComPlayAgain active; the
	/// optional buttons are null-checked but m_BtnBack is not, so it has to be assigned.
	/// </summary>
	public virtual void DisableUI()
	{
        this.m_ComPlayAgain.gameObject.SetActive (true);

        if (m_BtnDraw1Info != null)
        {
            m_BtnDraw1Info.gameObject.SetActive (false);
        }
        if (m_BtnDraw1CardAgain != null)
        {
            m_BtnDraw1CardAgain.gameObject.SetActive (false);
        }
        if (m_BtnDraw1Card != null)
        {
            m_BtnDraw1Card.gameObject.SetActive (false);
        }
        if (m_BtnDraw10Card != null)
        {
            m_BtnDraw10Card.gameObject.SetActive (false);
        }
        if (m_BtnDraw10CardAgain != null)
        {
            m_BtnDraw10CardAgain.gameObject.SetActive (false);
        }
		if (m_BtnEsc != null)
        {
            m_BtnEsc.gameObject.SetActive (false);
        }
        m_BtnBack.gameObject.SetActive (false);
    }

    /// <summary>
    /// DestroyImmediate removes the objects within this call, so a following GameObject.Find or
    /// child scan will not see them; the list is cleared afterwards because it now holds destroyed
    /// references.
    /// </summary>
    private void Init3DData ()
    {
        foreach (GameObject gameObj in this.characterObjList) {
            if (gameObj != null) {
                DestroyImmediate (gameObj);
            }
        }
        this.characterObjList.Clear ();
		
		if (char2D != null) {
            DestroyImmediate (char2D);
        }
		
        this.img2DParent.SetActive (false);
    }

	/// <summary>
	/// Walks the children of the object named pos from last to first, because DestroyImmediate
	/// removes a child at once and shifts the indices of those after it; createItemObj gives its
	/// labels the name NameLabel.
	/// </summary>
	public void ClearNameLabel()
	{
		GameObject pos = GameObject.Find("pos");
		int potCnt = pos.transform.childCount;
		
		if(potCnt > 0)
		{
			for(int i = potCnt - 1; i >= 0; --i)
			{				
				GameObject tmpObj = pos.transform.GetChild(i).gameObject;
				if(tmpObj.name == "NameLabel")
				{
					DestroyImmediate(tmpObj);
				}
			}
		}
	}

    /// <summary>
    /// One-card reveal: a rarity-picked shexian effect, the scene animation, then either a stone
    /// that breaks into a 2D character portrait or a card back that turns into an item model, each
    /// held until a mouse click.
    /// </summary>
    IEnumerator StartToPlayDraw1Animation (DrawCardData cardData)
    {	
		shuijingEffect.SetActive(true);
		AudioManager.GetInstance().PlaySound("Audio/UISFX/ME1");
		
		tenDraw = false;
        this.animatorArray [0].SetBool ("xin", false);
        GameObject obj = null;
		GameObject shexian = null;
		GameObject startPos = GameObject.Find("pos");
		// rare stays 0 when the card has neither character nor item data, which takes every rare
		// <= 3 branch below.
		int rare = 0;
		if(cardData.charData!=null){
			rare = (int)cardData.charData.rare;
		}else{
			if(cardData.itemData!=null){
				rare = (int)cardData.itemData.rare;
			}
		}
		// rare up to 3 uses the plain shexian prefab, 4 and above the bianse prefab, and 5 and
		// above also sets that Animator's jin flag.
		if (rare <= 3)
		{
			shexian = Util3D.CreatePrefabGameObject("VFX_effect/zhaohuan02_new_shexian", string.Empty);
		}
		else if (rare >= 4)
		{
			shexian = Util3D.CreatePrefabGameObject("VFX_effect/zhaohuan02_new_shexian_bianse", string.Empty);
		}
		
		if(rare >= 5)
		{
			shexian.GetComponent<Animator>().SetBool("jin", true);
		}
		
		ClearNameLabel();
		GameObject shuijing = null;
		if(coinDraw)
		{
			// Box15's play flag is set false, held for 0.1 seconds, then set true, so its Animator
			// sees the flag go from false to true even if it was left true by an earlier draw.
			shuijing = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/Box15");
			shuijing.GetComponent<Animator>().SetBool("play", false);
			
			yield return new WaitForSeconds(0.1f);
			
			shuijing.GetComponent<Animator>().SetBool("play", true);
			shuijing = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/Cylinder05");
			shuijing.GetComponent<Animator>().SetBool("play", true);
			shuijing = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/Cylinder06");
			shuijing.GetComponent<Animator>().SetBool("play", true);
			shuijing = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/Object06");
			shuijing.GetComponent<Animator>().SetBool("play", true);
			shuijing = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/polySurface16");
			shuijing.GetComponent<Animator>().SetBool("play", true);
			
			// After these lookups shuijing refers to heipian in the coin path and to Box15
			// otherwise; the zhaohuan02_new_shuijing prefab below is parented to it only in the
			// coin path.
			shuijing = GameObject.Find("heipian");
			shuijing.GetComponent<Animator>().SetBool("play", true);
		}
		else
		{
			shuijing = GameObject.Find("____Scene/Box15");
			shuijing.GetComponent<Animator>().SetBool("play", false);
			yield return new WaitForSeconds(0.1f);
			shuijing.GetComponent<Animator>().SetBool("play", true);
		}
		
		// Extra pause by rarity before the next effect: none for 3 and below, 0.8 seconds for 4,
		// 2.7 seconds for 5 and above.
		if(rare <= 3)
		{
		}
		else if(rare == 4)
		{
			yield return new WaitForSeconds(0.8f);
		}
		else if(rare == 5)
		{
			yield return new WaitForSeconds(2.7f);
		} else {
			yield return new WaitForSeconds(2.7f);
		}
		
		obj = Util3D.CreatePrefabGameObject("VFX_effect/zhaohuan02_new_shuijing", string.Empty);
		if (coinDraw)
		{
			obj.transform.parent = shuijing.transform;
		}
		
		yield return new WaitForSeconds(1.5f);
		
		Util3D.CreatePrefabGameObject("VFX_effect/UI/shuijingpaichu", string.Empty);
		
		yield return new WaitForSeconds(1f);
		
		shuijingEffect.SetActive(false);
		

		// The shexian effect is removed only after the extra pause plus 1.5 and 1 seconds, just
		// before the card object appears.
		DestroyImmediate(shexian);
		GameObject stone = null;
		GameObject cardBackObj = null;

			// Characters get a stone prefab chosen by rarity (lan up to 3, zi at 4, jing at 5 and
			// above) two units above pos; items get a face-down card from createItemObj, with
			// label sort order -1 below rarity 5 and 0 otherwise.
			if (cardData.charData!=null) {
				rare = (int)cardData.charData.rare;
				if(rare <= 3)
				{
					stone = Util3D.CreatePrefabGameObject("VFX_effect/shuijing_lan", string.Empty);
				}
				else if(rare == 4)
				{
					stone = Util3D.CreatePrefabGameObject("VFX_effect/shuijing_zi", string.Empty);
				}
				else if(rare == 5)
				{
					stone = Util3D.CreatePrefabGameObject("VFX_effect/shuijing_jing", string.Empty);
				}
				else
				{
					stone = Util3D.CreatePrefabGameObject("VFX_effect/shuijing_jing", string.Empty);
				}
				stone.transform.position = startPos.transform.position+Vector3.up*2;
			} else if (cardData.itemData!=null) {
				rare = (int)cardData.itemData.rare;
				
				int sortLayer = 0;
				if(rare < 5)
				{
					sortLayer = -1;
				}
				
				cardBackObj = createItemObj(cardData.itemData,true, sortLayer);
				cardBackObj.transform.position = startPos.transform.position;
				cardBackObj.transform.rotation = Quaternion.Euler(0,30,0);
			}
		
		yield return new WaitForSeconds(1f);
		
			//Draw characters

			if (cardData.charData!=null)
			{
				rare = (int)cardData.charData.rare;

				// The stone rises to 4.5 units above pos while shrinking to half size, then is
				// thrown to a point 5 units in front of the camera; shakes and lieping effects
				// stack by rarity, so rare 5 passes both the >= 4 and >= 5 blocks and waits 1 +
				// 1.2 + 1.3 seconds after the first impact.
				stone.transform.DOMove(startPos.transform.position + Vector3.up*4.5f, 0.5f);
				stone.transform.DOScale(0.5f, 0.5f);
				yield return new WaitForSeconds(0.7f);

				stone.transform.rotation = Quaternion.Euler(30,30,30);
				stone.transform.DOMove( Camera.main.transform.TransformPoint(Vector3.forward*5), 0.2f);
				stone.transform.DOScale(0.2f, 0.2f);
				yield return new WaitForSeconds(0.2f);

				Util3D.CreatePrefabGameObject("VFX_effect/UI/lieping_1-3", string.Empty);
				AudioManager.GetInstance().PlaySound ("Audio/ME29");
				CameraShakeScript.GetInstance().shakeCamera(0.5f);

				yield return new WaitForSeconds(1f);
				if(rare >= 4)
				{
					CameraShakeScript.GetInstance().shakeCamera(0.7f);
					Util3D.CreatePrefabGameObject("VFX_effect/UI/lieping_4", string.Empty);

					stone.transform.DOScale(0.3f, 0.1f);
					AudioManager.GetInstance().PlaySound ("Audio/ME29");
					yield return new WaitForSeconds(1.2f);
				}
				if(rare >= 5)
				{
					CameraShakeScript.GetInstance().shakeCamera(0.8f);
					Util3D.CreatePrefabGameObject("VFX_effect/UI/lieping_5-6", string.Empty);

					stone.transform.DOScale(0.4f, 0.1f);
					AudioManager.GetInstance().PlaySound ("Audio/ME29");

					yield return new WaitForSeconds(1.3f);
				}
				Destroy(stone);

				UIDrawChar2DImg uiucImg = img2DParent.GetComponent<UIDrawChar2DImg>();
				uiucImg.SetData(cardData.charData);

				// The portrait prefab path ends with the characterId, so each character needs a
				// matching HandBookChar2D_ prefab.
				char2D = Util3D.CreatePrefabGameObject("HandBookChar2D/HandBookChar2D_" + cardData.charData.characterId, string.Empty);
				char2D.transform.parent = img2DParent.transform;
				char2D.transform.localScale = Vector3.one*1.5f;
				char2D.transform.localPosition = Vector3.zero;
			
				GameObject stars = Util3D.CreatePrefabGameObject("VFX_effect/UI/UI_start", string.Empty);
				stars.transform.parent = img2DParent.transform;
				stars.transform.localPosition = new Vector3(120.75f, -1114.75f, -50.75f);
				stars.transform.localRotation = Quaternion.Euler(0, 180, 0);
                stars.transform.localScale = Vector3.one*87.5f;

                // The star prefab has five children UI_start_lv1 to UI_start_lv5; star i is shown
                // when i < rare, so rare 3 lights three and rare 6 lights all five.
                GameObject[] starArray = new GameObject[5];
				for(int i = 0;i<5;++i)
				{
					starArray[i] = stars.transform.Find("UI_start_lv" + (i+1)).gameObject;
				}
				
				for(int i = 0;i<5;++i)
				{
					starArray[i].SetActive(i < rare);
				}

				GameObject juse = null;
				// Rarity picks the frame effect and sound: LV1-3 with E4, LV4 with E34, LV5 with
				// E52, and LV6 with E52 for anything above 5.
				if(rare <= 3)
				{
					juse = Util3D.CreatePrefabGameObject("VFX_effect/UI/JuSe_LV1-3", string.Empty);
					AudioManager.GetInstance().PlaySound("Audio/E4");
				}
				else if(rare == 4)
				{
					juse = Util3D.CreatePrefabGameObject("VFX_effect/UI/JuSe_LV4", string.Empty);
					AudioManager.GetInstance().PlaySound("Audio/E34");
				}
				else if(rare == 5)
				{
					juse = Util3D.CreatePrefabGameObject("VFX_effect/UI/JuSe_LV5", string.Empty);
					AudioManager.GetInstance().PlaySound("Audio/E52");
				}
				else
				{
					juse = Util3D.CreatePrefabGameObject("VFX_effect/UI/JuSe_LV6", string.Empty);
					AudioManager.GetInstance().PlaySound("Audio/E52");
				}
				
				juse.transform.parent = img2DParent.transform;
				juse.transform.localPosition = Vector3.zero;
				juse.transform.localScale = Vector3.one;

				img2DParent.SetActive(true);

				// Moving char2D and then juse to the front of the sibling list leaves juse at
				// index 0 and char2D at index 1, ahead of the stars; the portrait grows to 2.5 and
				// then settles at 1.75.
				char2D.transform.SetAsFirstSibling();
				juse.transform.SetAsFirstSibling();
				char2D.transform.DOScale(2.5f, 0.6f);
				yield return new WaitForSeconds(0.6f);
				char2D.transform.DOScale(1.75f, 0.3f);
				
				// Polls once per frame until the mouse button goes down; the 2D objects are
				// destroyed at once, then the loop waits until the fade panel reports its fade-out
				// finished.
				while(true)
				{
					if(Input.GetMouseButtonDown(0))
					{
						DestroyImmediate(char2D);
						DestroyImmediate(juse);
						DestroyImmediate(stars);

						img2DParent.SetActive(false);
						
						// wait for fade out
                        while(!fade.IsFadeOutFinish()) {
                            yield return 0;
                        }
						break;
					}
					yield return 0;
				}
			}
		//Draw items
			else
			{
				// The face-down item waits for a click before it is turned.
				while(true)
				{
					if(Input.GetMouseButtonDown(0))
					{
						break;
					}
					yield return 0;
				}

				GameObject itemObj = null;

				// The effect component moves from the card back to the new face-up object: the
				// card back turns to 170 degrees, the item appears after 0.3 seconds, and the card
				// back is then destroyed.
				itemObj = createItemObj(cardData.itemData,false, 0);
				if(itemObj != null)
				{
					itemObj.SetActive(false);
					
					Destroy(cardBackObj.GetComponent<CharacterDrawCardEffectScript>());
					
					cardBackObj.transform.DORotate(new Vector3(0, 170, 0), 0.5f);
					yield return new WaitForSeconds(0.3f);
					itemObj.SetActive(true);
					itemObj.transform.DOScale(4.0f, 0.6f);
					
					Destroy(cardBackObj);
					cdceScript = itemObj.AddComponent<CharacterDrawCardEffectScript>();
					
					
					// Five effect names in a fixed order; the component gets the item's rarity
					// alongside them.
					string[] effectNames = new string[]
					{
						"UI/zhuangbei_xiyoudu_bai",
						"UI/zhuangbei_xiyoudu_lvse",
						"UI/zhuangbei_xiyoudu_lan",
						"UI/zhuangbei_xiyoudu_zi",
						"UI/zhuangbei_xiyoudu_cheng"
					};
					
					cdceScript.SetEffectName(effectNames);
			        cdceScript.SetEffectHeight(3.0f);
			        cdceScript.tendraws = false;
			        cdceScript.delayTime = 0;
					cdceScript.rare = (int)cardData.itemData.rare;
                    // positionTrans is the pos object here, the same anchor the card back was
                    // placed on.
                    cdceScript.positionTrans = GameObject.Find("pos").transform; 
					cdceScript.pos = cdceScript.positionTrans.position + Vector3.one*1;
			        cdceScript.delayTime = 0;

					cdceScript.upPos = Vector3.up*1;
			        Debug.Log("add char");
					itemObj.transform.rotation = Quaternion.Euler(0, 30, 0);
					itemObj.transform.DOScale(1.2f, 0.5f);
				}
				
				yield return new WaitForSeconds(1.3f);
				
				while(true)
				{
					if(Input.GetMouseButtonDown(0))
					{
						
						DestroyImmediate(itemObj);
						
						img2DParent.SetActive(false);
						
						break;
					}
					yield return 0;
				}
				
			}
			
			// A short pause before the again buttons appear and the static flag is lowered.
			yield return new WaitForSeconds(0.5f);
        
        EnableDraw1AgainUI();
		IsInDrawCardAnimation = false;
    }
	
    /// <summary>
    /// Plays ME3 two seconds after it is started; StartToPlayDraw10AnimationOld starts it alongside
    /// creating the shandian effect.
    /// </summary>
    protected IEnumerator PlayShanDianSound ()
    {
        yield return new WaitForSeconds(2f);
        AudioManager.GetInstance().PlaySound ("Audio/UISFX/ME3");
        Debug.Log("play shandian sound.");
    }

    /// <summary>
    /// Entries already destroyed are skipped by the null check, since Unity reports destroyed
    /// objects as null; the list is then cleared.
    /// </summary>
    protected void DestroyStones ()
    {
        foreach (GameObject obj in this.stoneList) {
            if (obj != null) {
                DestroyImmediate (obj);
            }
        }
        this.stoneList.Clear ();
    }
    
    /// <summary>
    /// Ten-card reveal: wait for a tap on a prompt, shuffle the cards, play a turntable intro
    /// scaled by the best character rarity, lay one stone or card back per card on the turntable
    /// slots, then reveal them one click at a time before showing every result in a dialog.
    /// </summary>
    IEnumerator StartToPlayDraw10Animation(List<DrawCardData> cardDataList)
    {
        yield return new WaitForSeconds(0.3f);
        GameObject tapObj = null;
        if (cardDataList [0].charData != null) {
            tapObj = Util3D.CreatePrefabGameObject ("VFX_effect/UI/yinglinzhaohuan", string.Empty);
        } else {
            tapObj = Util3D.CreatePrefabGameObject ("VFX_effect/UI/zhuangbeizhaohuan", string.Empty);
        }
        
        // Waits for a mouse release rather than a press, then removes the prompt.
        while(true)
        {
            if(Input.GetMouseButtonUp(0))
            {
                break;
            }
            yield return 0;
        }
        Destroy (tapObj);
        
        this.shuijingEffect.SetActive(true);
        this.ClearNameLabel();

		// The drag script is pointed at the turntable and dragging is switched off so the Animator
		// drives it during the sequence; currentPos is reset so Watch starts from slot 0.
		gameObject.GetComponent<DragZhuangPanScript>().target = zhuanpanObj.transform;

		AudioManager.GetInstance().PlaySound("Audio/UISFX/ME1");
		EnableDragZhuanPan(false);
		gameObject.GetComponent<DragZhuangPanScript>().currentPos = 0;
		tenDraw = true;
		
		// In-place shuffle, but i < max-1 is checked against a max that shrinks each pass: with 10
		// cards it runs five times (i = 0 to 4), moving a random pick from indices 0..9, 0..8,
		// 0..7, 0..6 and 0..5 into slots 9, 8, 7, 6 and 5.
		int max = cardDataList.Count;			//随机出卡片
		int maxRare = 0;
		int rare = 1;
		
		for(int i = 0; i < max-1; ++i)
		{
			int rnd = UnityEngine.Random.Range(0, max);
			DrawCardData temp = cardDataList[rnd];
			
			cardDataList[rnd] = cardDataList[max-1];
			cardDataList[max-1] = temp;
			
			--max;
		}
		
		// maxRare looks only at characters, so a batch of only items keeps 0 and gets the rare <=
		// 3 intro.
		foreach(DrawCardData data in cardDataList)
		{
            if(data.charData!=null && (int)data.charData.rare > maxRare)
			{
				maxRare = (int)data.charData.rare;
			}
		}

        // skip is cleared here, so a skip from a previous draw does not carry over.
        this.started = false;
        this.skip = false;

        Camera.main.transform.position = this.cameraInitPos;
        Camera.main.transform.rotation = this.cameraInitRotation;
        this.m_BtnSkip.gameObject.SetActive (true);
		if(centerLightEffectObj == null)
		{
			centerLightEffectObj = GameObject.Find("GameObject");
		}
		
		if(centerLightEffectObj != null)
		{
			centerLightEffectObj.SetActive(false);
		}
		
        currentCameraPosID = 0;
        currentZhuanpangPosID = 0;
        this.initDraw = true;

		this.boom = false;

		GameObject shuijing = null;
		// Scene Animators are reset to play=false; this coroutine does not set them true again.
		if(coinDraw)
		{
			shuijing = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/Box15");
			shuijing.GetComponent<Animator>().SetBool("play", false);
			shuijing = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/Cylinder05");
			shuijing.GetComponent<Animator>().SetBool("play", false);
			shuijing = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/Cylinder06");
			shuijing.GetComponent<Animator>().SetBool("play", false);
			shuijing = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/Object06");
			shuijing.GetComponent<Animator>().SetBool("play", false);
			shuijing = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/polySurface16");
			shuijing.GetComponent<Animator>().SetBool("play", false);
			
			shuijing = GameObject.Find("heipian");
			shuijing.GetComponent<Animator>().SetBool("play", false);
		}
		else
		{
			shuijing = GameObject.Find("____Scene/Box15");
			shuijing.GetComponent<Animator>().SetBool("play", false);
		}
		
		shuijingEffect.SetActive(false);
        
        GameObject shexian = null;
        // Same shexian choice as the one-card path, but driven by the best rarity in the batch.
        if (maxRare <= 3)
        {
            shexian = Util3D.CreatePrefabGameObject("VFX_effect/zhaohuan02_new_shexian", string.Empty);
        }
        else
        {
            shexian = Util3D.CreatePrefabGameObject("VFX_effect/zhaohuan02_new_shexian_bianse", string.Empty);
        }
        
        if (maxRare >= 5)
        {
            shexian.GetComponent<Animator>().SetBool("jin", true);
            Debug.LogError("Jin");
        }
        GameObject obj = Util3D.CreatePrefabGameObject("VFX_effect/zhaohuan02_new_shuijingbao02", string.Empty);
        obj = Util3D.CreatePrefabGameObject("VFX_effect/zhaohuan02_new_shuijing", string.Empty);

        // Intro length by maxRare: 1.5 seconds up to 3; at 4 and 5 the turntable's pos parameter
        // steps from 1 to 10 twice at 0.1 seconds a step (2 seconds), then waits 0.6 or 2.5
        // seconds; above 5 it waits 1.2 seconds.
        if (maxRare <= 3)
        {
           
			yield return new WaitForSeconds(1.5f);

        }
        else if (maxRare == 4)
        {
            for (int j = 0; j < 2; j++)
            {
                for (int i = 1; i <= 10; i++)
                {
                    this.animatorArray[zhuanpangIndex].SetInteger ("pos", i);
                    yield return new WaitForSeconds(0.1f);
                }
            }
			yield return new WaitForSeconds(0.6f);
        }
        else if (maxRare == 5)
        {
            for (int j = 0; j < 2; j++)
            {
                for (int i = 1; i <= 10; i++)
                {
                    this.animatorArray[zhuanpangIndex].SetInteger ("pos", i);
                    yield return new WaitForSeconds(0.1f);
                }
            }
            Debug.LogError("5 star 3.0f");
            yield return new WaitForSeconds(2.5f);
        }
        else
        {
            yield return new WaitForSeconds(1.2f);
        }
        
        DestroyImmediate(shexian);
        
        // index counts placed cards, so every card, character or item, takes the next slot in
        // positions and the next entry of stoneList; more than ten cards would run past the ten
        // slots.
        int index = 0;
        // Stones and card backs start at the object named zhaohuan02_new_shuijing_loop and fly out
        // to their slots over one second.
        GameObject startPos = GameObject.Find("zhaohuan02_new_shuijing_loop");
        this.DestroyStones ();

        Util3D.CreatePrefabGameObject ("VFX_effect/UI/shuijingpaichu", string.Empty);
        
        yield return new WaitForSeconds (1.5f);

        foreach (DrawCardData data in cardDataList)
        {		
            if (data.charData != null)
			{
				rare = (int)(data.charData).rare;
				GameObject stone = null;
				if(rare <= 3)
				{
					stone = Util3D.CreatePrefabGameObject("VFX_effect/shuijing_lan", string.Empty);
				}
				else if(rare == 4)
				{
					stone = Util3D.CreatePrefabGameObject("VFX_effect/shuijing_zi", string.Empty);
				}
				else if(rare == 5)
				{
					stone = Util3D.CreatePrefabGameObject("VFX_effect/shuijing_jing", string.Empty);
				}
				else
				{
					stone = Util3D.CreatePrefabGameObject("VFX_effect/shuijing_jing", string.Empty);
				}
				// The world position is set before parenting, so the stone starts at startPos; the
				// tween then carries it to two units above its slot.
				stone.transform.position = startPos.transform.position;
				stone.transform.parent = this.positions[index];
				this.stoneList.Add(stone);

				stone.transform.DOMove(this.positions [index].position + Vector3.up * 2f, 1.0f);

				index++;
			} else if (data.itemData != null) {
                GameObject cardBackObj = null;

                rare = (int)data.itemData.rare;
                int sortLayer = 0;
                
                // Card backs use sort order 0 here and their name label updates over 2 seconds
                // with no offset; the effect component's pos and upPos put the card 4.2 units
                // above its slot, the same target as the tween.
                cardBackObj = createItemObj(data.itemData,true, sortLayer);

                cardBackObj.GetComponentInChildren<ItemNameLabel>().updatePosTime = 2f;
                cardBackObj.GetComponentInChildren<ItemNameLabel>().upPos = Vector3.zero;
                
                cardBackObj.transform.position = startPos.transform.position;
                cardBackObj.transform.localScale = cardBackObj.transform.localScale*1.2f;
                
                cdceScript = cardBackObj.AddComponent<CharacterDrawCardEffectScript>();
                cdceScript.startPos = startPos.transform.position;
                cdceScript.SetEffectName(null);
                cdceScript.tendraws = true;
                cdceScript.delayTime = 2f;
                cdceScript.isPlaySound = false;
                cdceScript.rare = (int)data.itemData.rare;
				cdceScript.pos = this.positions[index].position + Vector3.up*4.2f;

				cdceScript.upPos = Vector3.up*4.2f;
                cdceScript.positionTrans = this.positions[index];

				cardBackObj.transform.DOMove(this.positions [index].position + Vector3.up*4.2f, 1.0f);
                cardBackObj.transform.parent = this.positions[index];
                this.stoneList.Add(cardBackObj);

                // A shadow is hung 1.7 units below each card back.
                GameObject shadow = Util3D.CreatePrefabGameObject("Util/Shadow", string.Empty);
                shadow.transform.parent = cardBackObj.transform;
                shadow.transform.localPosition = Vector3.up*-1.7f;

                index++;
            }
        }
        
        // Every card is laid out before the first reveal waits for a mouse release.
        while(true)
        {
            if(Input.GetMouseButtonUp(0))
            {
                break;
            }
            yield return 0;
        }
        
        // index is reset so stoneList[index] and positions[index] line up with each card again; a
        // skip ends the loop before the next card, leaving the rest unrevealed.
        index = 0;
        foreach (DrawCardData data in cardDataList)
        {
            if (this.skip) 
			{
                break;
            }
			
            if (data.charData != null)
			{
				rare = (int)data.charData.rare;

				// Same stone flight and rarity-stacked shakes as the one-card path, but the stone
				// rises only one unit above the start object.
				stoneList[index].transform.DOMove(startPos.transform.position + Vector3.up*1, 0.5f);
				stoneList[index].transform.DOScale( 0.5f, 0.5f);
				yield return new WaitForSeconds(0.7f);

				stoneList[index].transform.rotation = Quaternion.Euler(30,30,30);
				stoneList[index].transform.DOMove( Camera.main.transform.TransformPoint(Vector3.forward*5), 0.2f);
				stoneList[index].transform.DOScale(0.2f, 0.2f);
				yield return new WaitForSeconds(0.2f);

				Util3D.CreatePrefabGameObject("VFX_effect/UI/lieping_1-3", string.Empty);
				AudioManager.GetInstance().PlaySound ("Audio/ME29");
				CameraShakeScript.GetInstance().shakeCamera(0.5f);

				yield return new WaitForSeconds(1f);
				
				
				if(rare >= 4)
				{
					CameraShakeScript.GetInstance().shakeCamera(0.7f);
					Util3D.CreatePrefabGameObject("VFX_effect/UI/lieping_4", string.Empty);
					
					stoneList[index].transform.DOScale(0.3f, 0.1f);
					AudioManager.GetInstance().PlaySound ("Audio/ME29");
					yield return new WaitForSeconds(1.2f);
				}
				
				if(rare >= 5)
				{
					CameraShakeScript.GetInstance().shakeCamera(0.8f);
					Util3D.CreatePrefabGameObject("VFX_effect/UI/lieping_5-6", string.Empty);
					
					stoneList[index].transform.DOScale(0.4f, 0.1f);
					AudioManager.GetInstance().PlaySound ("Audio/ME29");
					
					yield return new WaitForSeconds(1.3f);
				}
				
				
				Destroy(stoneList[index]);

				UIDrawChar2DImg uiucImg = img2DParent.GetComponent<UIDrawChar2DImg>();
				uiucImg.SetData(data.charData);

				char2D = Util3D.CreatePrefabGameObject("HandBookChar2D/HandBookChar2D_" + data.charData.characterId, string.Empty);
				char2D.transform.parent = img2DParent.transform;
				char2D.transform.localScale = Vector3.one*1.5f;
				char2D.transform.localPosition = Vector3.zero;
				
				GameObject stars = Util3D.CreatePrefabGameObject("VFX_effect/UI/UI_start", string.Empty);
				stars.transform.parent = img2DParent.transform;
				stars.transform.localPosition = new Vector3(120.75f, -1114.75f, -50.75f);
				stars.transform.localRotation = Quaternion.Euler(0, 180, 0);
                stars.transform.localScale = Vector3.one*87.5f;

                GameObject[] starArray = new GameObject[5];
                
                for(int i = 0;i<5;++i)
				{
					starArray[i] = stars.transform.Find("UI_start_lv" + (i+1)).gameObject;
				}
				
				for(int i = 0;i<5;++i)
				{
					starArray[i].SetActive(i < rare);
				}

				GameObject juse = null;
				if(rare <= 3)
				{
					juse = Util3D.CreatePrefabGameObject("VFX_effect/UI/JuSe_LV1-3", string.Empty);
					AudioManager.GetInstance().PlaySound("Audio/E4");
				}
				else if(rare == 4)
				{
					juse = Util3D.CreatePrefabGameObject("VFX_effect/UI/JuSe_LV4", string.Empty);
					AudioManager.GetInstance().PlaySound("Audio/E34");
				}
				else if(rare == 5)
				{
					juse = Util3D.CreatePrefabGameObject("VFX_effect/UI/JuSe_LV5", string.Empty);
					AudioManager.GetInstance().PlaySound("Audio/E52");
				}
				else
				{
					juse = Util3D.CreatePrefabGameObject("VFX_effect/UI/JuSe_LV6", string.Empty);
					AudioManager.GetInstance().PlaySound("Audio/E52");
				}
				
				juse.transform.parent = img2DParent.transform;
				juse.transform.localPosition = Vector3.zero;
				juse.transform.localScale = Vector3.one;

				// Ten-card reveals add a suishi effect: lieping_1-3 for rare up to 3, lieping_4
				// for 4, lieping_5-6 above that.
				GameObject suishi = null;
				if(rare <= 3)
				{
					suishi = Util3D.CreatePrefabGameObject("VFX_effect/UI/lieping_1-3_suishi", string.Empty);
				}
				else if(rare == 4)
				{
					suishi = Util3D.CreatePrefabGameObject("VFX_effect/UI/lieping_4_suishi", string.Empty);
				}
				else
				{
					suishi = Util3D.CreatePrefabGameObject("VFX_effect/UI/lieping_5-6_suishi", string.Empty);
				}
				suishi.transform.parent = img2DParent.transform;
				suishi.transform.localPosition = Vector3.zero;
				suishi.transform.localScale = Vector3.one;

				img2DParent.SetActive(true);
				uiucImg.Refresh();
				char2D.transform.SetAsFirstSibling();
				juse.transform.SetAsFirstSibling();
				char2D.transform.DOScale(2.5f, 0.6f);
				yield return new WaitForSeconds(0.6f);
				char2D.transform.DOScale(1.75f, 0.3f);
				
				while(true)
				{
					if(Input.GetMouseButtonDown(0))
					{
						DestroyImmediate(char2D);
						DestroyImmediate(juse);
						DestroyImmediate(stars);
						DestroyImmediate(suishi);

						img2DParent.SetActive(false);

						// After a click the turntable's pos is set to index + 1 at double speed,
						// so it turns to the next slot while the fade finishes.
						this.animatorArray [zhuanpangIndex].SetInteger ("pos", index + 1);
						this.animatorArray [zhuanpangIndex].speed = 2;
						
						// wait for fade out
                        while(!fade.IsFadeOutFinish()) {
                            yield return 0;
                        }
						
						break;
					}
					yield return 0;
				}

            
            } else {
				yield return new WaitForSeconds(0.6f);


                GameObject itemObj = null;

                // Items here use a smaller label text scale of 0.5 and get their own shadow just
                // below the model.
                itemObj = createItemObj(data.itemData,false, 0, 0.5f);
				itemObj.transform.DOScale(4.0f, 0.6f);


				GameObject shadow = Util3D.CreatePrefabGameObject("Util/Shadow", string.Empty);
                shadow.transform.parent = itemObj.transform;
				shadow.transform.localPosition = Vector3.up*-0.2f;

				// The new item stays hidden while its card back turns; it goes into
				// characterObjList so Init3DData removes it at the end, and the card back is
				// destroyed half a second after the item is shown.
				itemObj.SetActive(false);
                if (itemObj != null) {
					Destroy(stoneList[index].GetComponent<CharacterDrawCardEffectScript>());


					stoneList[index].transform.DORotate(new Vector3(0, 170, 0), 0.5f);
					yield return new WaitForSeconds(0.3f);

					cdceScript = itemObj.AddComponent<CharacterDrawCardEffectScript>();
					
					
					string[] effectNames = new string[]
					{
						"UI/zhuangbei_xiyoudu_bai",
						"UI/zhuangbei_xiyoudu_lvse",
						"UI/zhuangbei_xiyoudu_lan",
						"UI/zhuangbei_xiyoudu_zi",
						"UI/zhuangbei_xiyoudu_cheng"
					};
					
					cdceScript.SetEffectName(effectNames);
			        cdceScript.SetEffectHeight(3.0f);
			        cdceScript.tendraws = true;
			        cdceScript.delayTime = 0;
					cdceScript.rare = (int)data.itemData.rare;
					cdceScript.pos = this.positions[index].position + Vector3.one*1;
			        
					cdceScript.upPos = Vector3.up*1;
			        itemObj.transform.parent = this.positions[index];
			        cdceScript.positionTrans = this.positions[index];
			        this.characterObjList.Add(itemObj);
			        Debug.Log("add char");

					itemObj.SetActive(true);
					yield return new WaitForSeconds(0.5f);

					Destroy(stoneList[index]);
                }

				
				yield return new WaitForSeconds(0.5f);
				itemObj.transform.DOScale(3.2f, 0.5f);

				// A click turns the turntable to the next slot; the item itself stays on its slot.
				while(true)
				{
					if(Input.GetMouseButtonDown(0))
					{
						this.animatorArray [zhuanpangIndex].SetInteger ("pos", index + 1);
						this.animatorArray [zhuanpangIndex].speed = 2;
						break;
					}
					yield return 0;
				}
            }
            // Advanced in both branches so each card keeps its own slot.
            index++;
        }
        
        yield return new WaitForSeconds(0.1f);

		this.m_BtnSkip.gameObject.SetActive (false);
		// Init3DData clears the revealed items and portrait before the summary dialog; the stones
		// left on the slots are removed by EnableDraw10AgainUI, and dragging is switched back on
		// afterwards.
		Init3DData ();
		// The dialog text comes from the localization key UI_CHA_60 and it shows one icon per
		// card.
		LegendRoot.GetInstance ().PopConfirmIconDialog (LocalizationManager.GetInstance ().GetString ("${UI_CHA_60}"), string.Empty, BuildCharIcons (cardDataList));
		this.initDraw = false;
		this.EnableDraw10AgainUI ();
		this.EnableDragZhuanPan (true);

		IsInDrawCardAnimation = false;
	}

	/// <summary>
	/// One icon per card in list order, character icons for character data and item icons for item
	/// data; cards with neither are skipped, so the result can be shorter than the input.
	/// </summary>
	protected List<IconView> BuildCharIcons (List<DrawCardData> cardDataList)
	{
		List<IconView> charIcons = new List<IconView> ();
		foreach (DrawCardData data in cardDataList)
		{		
			if (data.charData != null)
			{
				charIcons.Add (LegendCharIcon.Create (data.charData, false));
			}
			else if(data.itemData != null)
			{
                charIcons.Add (LegendItemIcon.Create (data.itemData, false));
            }
		}
		return charIcons;
	}
	
	/// <summary>
	/// Turntable-driven ten-card sequence: the camera and turntable Animators are stepped slot by
	/// slot, each step waiting for a release or skip before a 3D character or item is spawned on
	/// the slot and the clip runs to its end.
	/// </summary>
	IEnumerator StartToPlayDraw10AnimationOld(List<DrawCardData> cardDataList)
    {
        this.shuijingEffect.SetActive(true);
        this.ClearNameLabel();

		gameObject.GetComponent<DragZhuangPanScript>().target = zhuanpanObj.transform;
		
		AudioManager.GetInstance().PlaySound("Audio/UISFX/ME1");
		EnableDragZhuanPan(false);
		gameObject.GetComponent<DragZhuangPanScript>().currentPos = 0;
		tenDraw = true;
		
		// Same in-place shuffle as StartToPlayDraw10Animation, with the same five passes for ten
		// cards.
		int max = cardDataList.Count;			//随机出卡片
		
		for(int i = 0; i < max-1; ++i)
		{
			int rnd = UnityEngine.Random.Range(0, max);
			DrawCardData temp = cardDataList[rnd];
			
			cardDataList[rnd] = cardDataList[max-1];
			cardDataList[max-1] = temp;
			
			--max;
		}

        this.started = false;
        this.skip = false;

        Camera.main.transform.position = this.cameraInitPos;
        Camera.main.transform.rotation = this.cameraInitRotation;
        this.m_BtnSkip.gameObject.SetActive (true);
		if(centerLightEffectObj == null)
		{
			centerLightEffectObj = GameObject.Find("GameObject");
		}
		
		if(centerLightEffectObj != null)
		{
			centerLightEffectObj.SetActive(false);
		}
		
        currentCameraPosID = 0;
        currentZhuanpangPosID = 0;
        this.initDraw = true;


        this.animatorArray [0].SetInteger ("cameraPos", 0);
        
        this.boom = false;
       
        foreach (Animator anim in this.animatorArray) {
            anim.SetBool ("play", false);
        }
		GameObject shuijing = null;
		if(coinDraw)
		{
			shuijing = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/Box15");
			shuijing.GetComponent<Animator>().SetBool("play", false);
			shuijing = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/Cylinder05");
			shuijing.GetComponent<Animator>().SetBool("play", false);
			shuijing = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/Cylinder06");
			shuijing.GetComponent<Animator>().SetBool("play", false);
			shuijing = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/Object06");
			shuijing.GetComponent<Animator>().SetBool("play", false);
			shuijing = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/polySurface16");
			shuijing.GetComponent<Animator>().SetBool("play", false);
			
			shuijing = GameObject.Find("heipian");
			shuijing.GetComponent<Animator>().SetBool("play", false);
		}
		else
		{
			shuijing = GameObject.Find("____Scene/Box15");
			shuijing.GetComponent<Animator>().SetBool("play", false);
		}
		
		shuijingEffect.SetActive(false);
        this.animatorArray [0].SetBool ("xin", false);


		GameObject shandian = null;
		GameObject wuyun = null;
		
		
		ShitourenDestroyEffectScript sdeScript = null;
		
        GameObject obj = Util3D.CreatePrefabGameObject("VFX_effect/zhaohuan02_new_shexian", string.Empty);
        obj = Util3D.CreatePrefabGameObject("VFX_effect/zhaohuan02_new_shuijingbao02", string.Empty);
        obj = Util3D.CreatePrefabGameObject("VFX_effect/zhaohuan02_new_shuijing", string.Empty);
		
        // In the coin scene the shitouren effect is reset, any wuyun and shandian objects are
        // destroyed and new ones created under those names so EnableFirstUI can find them later,
        // and the object stored in xiaoshi starts playing.
        if(coinDraw)
        {
			StartCoroutine(PlayShanDianSound());
			
			sdeScript = GameObject.Find("shitouren").GetComponentInChildren<ShitourenDestroyEffectScript>();
			sdeScript.SetOriginal();
			
			shandian = GameObject.Find("shandian");
			
			if(shandian != null)
			{
				Destroy(shandian);
			}
			
			wuyun = GameObject.Find("wuyun");
			
			if(wuyun != null)
			{
				Destroy(wuyun);
			}
			
            shuijing = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/Box15");
			// The zhaohuan02_new_shuijing instance is parented under Box15, and Box15 is
			// deactivated after its play flag is cleared.
			obj.transform.parent = shuijing.transform;

            shuijing.GetComponent<Animator>().SetBool("play", false);
			shuijing.SetActive(false);
            yield return new WaitForSeconds(0.1f);
            shuijing.GetComponent<Animator>().SetBool("play", true);
			
			shuijing = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/Cylinder05");
			shuijing.GetComponent<Animator>().SetBool("play", true);
			shuijing = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/Cylinder06");
			shuijing.GetComponent<Animator>().SetBool("play", true);
			shuijing = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/Object06");
			shuijing.GetComponent<Animator>().SetBool("play", true);
			shuijing = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new_fix/polySurface16");
			shuijing.GetComponent<Animator>().SetBool("play", true);
			
			shuijing = GameObject.Find("heipian");
			shuijing.GetComponent<Animator>().SetBool("play", true);
			
			wuyun = Util3D.CreatePrefabGameObject("VFX_effect/zhaohuan02_new_wuyun", string.Empty);
			wuyun.name = "wuyun";
			shandian = Util3D.CreatePrefabGameObject("VFX_effect/zhaohuan02_new_shandian", string.Empty);
			shandian.name = "shandian";
			
			xiaoshi = GameObject.Find("____Scene/polySurface1468");
			
			xiaoshi.GetComponent<Animator>().SetBool("play", true);
			
			
		}
		else
		{
			shuijing = GameObject.Find("____Scene/Box15");
			shuijing.GetComponent<Animator>().SetBool("play", false);
			yield return new WaitForSeconds(0.1f);
			shuijing.GetComponent<Animator>().SetBool("play", true);
		}
		
        // Every Animator in animatorArray starts at speed 1; the first card is spawned 0.1 seconds
        // later.
        foreach (Animator anim in this.animatorArray) {
            anim.SetBool ("play", true);
			anim.speed = 1;
        }
      
        yield return new WaitForSeconds(0.1f);
       
        AnimatorStateInfo animatorSate = this.animatorArray [0].GetCurrentAnimatorStateInfo (0);
        Debug.Log (animatorSate.normalizedTime);
        GameObject characterObj = null;
        // Slot 0 gets the first card at once; characters use a 3D battle model, items a label
        // object with text scale 0.8, and delayTime 4.5 applies because currentCameraPosID is
        // still 0 here.
        if (cardDataList [0].charData != null) {
            characterObj = CreateCharacterObj (cardDataList [0].charData, true);
        } else {
            characterObj = createItemObj (cardDataList [0].itemData, false, 0, 0.8f);
        }
        
        if (characterObj != null) {
            cdceScript = characterObj.AddComponent<CharacterDrawCardEffectScript>();
			cdceScript.tendraws = true;

			if(cardDataList[0].charData!=null){
				cdceScript.rare = (int)cardDataList[0].charData.rare;
			}
			if(cardDataList[0].itemData!=null){
				cdceScript.rare = (int)cardDataList[0].itemData.rare;
			}

				
				
			cdceScript.pos = positions[0].position;
	        characterObj.transform.parent = positions[0];
	        cdceScript.positionTrans = positions[0];
	        if (currentCameraPosID == 0) {
	            cdceScript.delayTime = 4.5f;
	        }
	        this.characterObjList.Add (characterObj);
	        Debug.Log ("add char");
		}


        yield return 0;

        this.animatorArray [0].speed = 1;
        float t = Time.time;
        
        // Runs until the camera clip passes normalizedTime 1: a release or skip raises every
        // Animator to speed 20 once (the speed == 1 check stops repeats) and speeds up the card
        // effect, and the burst prefab is spawned when the clip first reaches 0.25, except in
        // Level_zhaohuan2_new.
        while (currentZhuanpangPosID == 0) {
            AnimatorStateInfo animatorStateInfo0 = this.animatorArray [0].GetCurrentAnimatorStateInfo (0);
            if (animatorStateInfo0.normalizedTime <= 1) {
                if (Input.GetMouseButtonUp (0) || this.skip) {
                    if (this.animatorArray [0].speed == 1) {
                        this.animatorArray [0].speed = 20;
                        foreach (Animator anim in this.animatorArray) {
                            anim.speed = 20;
                        }
                    }
					if(cdceScript != null) {
                        cdceScript.SpeedUp ();
                    }
                }
                
                if (!this.boom) {
                    AnimatorStateInfo animatorState0;
                    animatorState0 = this.animatorArray [0].GetCurrentAnimatorStateInfo (0);
					if (animatorState0.normalizedTime >= 0.25f) {
                        this.boom = true;
                        if (Application.loadedLevelName == "Level_zhaohuan2_new") {


                        } else {
                            GameObject boomObj = Util3D.CreatePrefabGameObject ("VFX_effect/ZhaoHuan01_New_Boom", string.Empty);
                        }
                    }
                }
                yield return 0;
            } else {
                this.animatorArray[0].speed = 1;
                currentZhuanpangPosID = 1;
            }
        }
        AnimatorStateInfo animatorStateInfo;
        
        // For each remaining card the turntable is set to slot i and frozen at speed 0; a release
        // starts it at speed 2 and a skip at 20, either of which ends the wait loop.
        for (int i = 1; i < cardDataList.Count; i++) {
            this.animatorArray [zhuanpangIndex].SetInteger ("pos", i);
            
            this.animatorArray [zhuanpangIndex].speed = 0;

            while (this.animatorArray [zhuanpangIndex].speed == 0) {
                if (Input.GetMouseButtonUp (0) && this.animatorArray [zhuanpangIndex].speed == 0) {
                    
                    this.animatorArray [zhuanpangIndex].speed = 2;

                }
                if (this.skip) {
                    this.animatorArray [zhuanpangIndex].speed = 20;
                }
                
                yield return 0;
            }
            
            if (!this.skip) {
                yield return new WaitForSeconds(0.1f);
            }

            if (cardDataList [i].charData != null) {
                characterObj = CreateCharacterObj (cardDataList [i].charData, true);
            } else {
                characterObj = createItemObj (cardDataList [i].itemData, false, 0, 0.8f);
            }

			if(characterObj == null)
			{
				continue;
			}
			
            cdceScript = characterObj.AddComponent<CharacterDrawCardEffectScript>();
			cdceScript.tendraws = true;
			
			if(cardDataList[i].charData != null){
				cdceScript.rare = (int) cardDataList[i].charData.rare;
			}
			
			if(cardDataList[i].itemData != null){
				cdceScript.rare = (int) cardDataList[i].itemData.rare;
			}
			
			
			cdceScript.pos = positions[i].position;
			cdceScript.positionTrans = positions[i];
			// Cards after the first use a 0.8 second effect delay instead of 4.5.
			cdceScript.delayTime = 0.8f;
			
            characterObjList.Add (characterObj);
            Util3D.CreatePrefabGameObject ("VFX_effect/ZhaoHuan02_New_xinhaodan", string.Empty);
            this.animatorArray [zhuanpangIndex].speed = 2;
            t = Time.time;
            
            // Waits until the turntable clip passes its end, then sets currentZhuanpangPosID to i
            // + 1, which ends this loop; a release at speed 2 or a skip raises the speed to 20 and
            // speeds up the card effect.
            while (this.currentZhuanpangPosID == i) {
                animatorStateInfo = this.animatorArray [zhuanpangIndex].GetCurrentAnimatorStateInfo (0);
                if (animatorStateInfo.normalizedTime <= 1) {
                    if (Input.GetMouseButtonUp (0) && this.animatorArray [zhuanpangIndex].speed == 2) {
                        this.animatorArray [zhuanpangIndex].speed = 20;
                        if (cdceScript != null) {
                            cdceScript.SpeedUp ();
                        }
                    }
                    if (this.skip) {
                        this.animatorArray [zhuanpangIndex].speed = 20;

                        if (cdceScript != null) {
                            cdceScript.SpeedUp ();
						}
                    }
                    yield return 0;
                } else {
                    currentZhuanpangPosID = i + 1;
                    if (!this.skip) {
                        yield return new WaitForSeconds(0.1f);
                    }
                }
            }
        }
        
        // pos 10 is the final turn after the last card; the turntable and camera stay frozen until
        // a release or skip.
        this.animatorArray [zhuanpangIndex].SetInteger ("pos", 10);
        this.animatorArray [zhuanpangIndex].speed = 0;
        
        this.animatorArray [0].speed = 0;
        while (this.animatorArray [zhuanpangIndex].speed == 0) {
            if (Input.GetMouseButtonUp (0) && this.animatorArray [zhuanpangIndex].speed == 0) {

                this.animatorArray [zhuanpangIndex].speed = 2;
            }
            if (this.skip) {
                this.animatorArray [zhuanpangIndex].speed = 20;
            }
            
            yield return 0;
        }
        
        this.m_BtnSkip.gameObject.SetActive (false);

        // sdeScript and xiaoshi are set only in the coin path above, matching this guard.
        if(coinDraw)
        {
			sdeScript.SetDestroy();
			xiaoshi.GetComponent<Animator>().SetBool("play", false);
        }

        this.animatorArray [0].SetInteger ("cameraPos", 10);

        this.animatorArray [0].speed = 1;
        this.animatorArray [0].SetBool ("play", false);
        
        if (!this.skip) {
            yield return new WaitForSeconds(0.1f);
        }



        // Waits for both the camera and turntable clips to pass normalizedTime 1, or stops at once
        // on skip.
        while (true) {
            animatorSate = this.animatorArray [0].GetCurrentAnimatorStateInfo (0);
            if (animatorSate.normalizedTime > 1 && this.animatorArray [zhuanpangIndex].GetCurrentAnimatorStateInfo (0).normalizedTime > 1) {
                break;
            }

            if (this.skip) {
                break;
            }
            
            yield return 0;
        }
        
        yield return new WaitForSeconds(0.2f);
        this.initDraw = false;
        
        this.EnableDraw10AgainUI();
        this.EnableDragZhuanPan (true);
        IsInDrawCardAnimation = false;
    }

    protected bool skip = false;
    /// <summary>
    /// Only sets the flag and hides the button; the ten-card coroutines see it on their next frame,
    /// and the one-card reveal does not read it.
    /// </summary>
    public void Skip ()
    {
        this.skip = true;
        m_BtnSkip.gameObject.SetActive (false);
    }

    /// <summary>
    /// Builds a 3D model through CharacterFactory3D from the characterId cast to CharacterType,
    /// scaled by 1.5 and turned 30 degrees, with label flags set to the negation of tenDraw;
    /// returns null when the factory returns null.
    /// </summary>
    private GameObject CreateCharacterObj (CharacterData characterData, bool attachObj)
    {
		GameObject characterObj = CharacterFactory3D.GetInstance().CreateCharacterBattleObject((CharacterType)characterData.characterId);
		if (characterObj != null) {
			characterObj.transform.localScale = 1.5f*Vector3.one;
			characterObj.transform.Rotate(Vector3.up, 30);
			CharacterNameLabel.CreateDrawCardLabel (characterData, characterObj.transform, !tenDraw, !tenDraw);
		}
        return characterObj;
    }
    
    /// <summary>
    /// Returns a new empty GameObject in every case; only with non-null itemData is it scaled to 2
    /// and given an ItemNameLabel with the given sort order and text scale, named NameLabel so
    /// ClearNameLabel can find it.
    /// </summary>
    private GameObject createItemObj (BaseTxtItemData itemData, bool isBack, int sortLayer, float textScale = 0.8f)
    {
        GameObject itemObj = new GameObject();
        GameObject textObj = null;
		if (itemData != null) {
            itemObj.transform.localScale = Vector3.one*2;
            textObj = Util3D.CreatePrefabGameObject("UI/ItemNameLabel",string.Empty);

            textObj.GetComponent<Canvas>().sortingOrder = sortLayer;

            ItemNameLabel inl = textObj.GetComponent<ItemNameLabel>();
            inl.textScale = textScale;
            inl.SetData (itemData, itemObj.transform, isBack);
            textObj.name = "NameLabel";
        }
        return itemObj;
    }
    
    /// <summary>
    /// The drag Image and the turntable Animator are switched in opposite directions, so dragging
    /// is on only while the turntable Animator is off.
    /// </summary>
    public void EnableDragZhuanPan (bool bEnable)
    {
        if (bEnable) {
            dragImage.enabled = true;
            this.zhuanpanObj.GetComponent<Animator> ().enabled = false;
        } else {
            dragImage.enabled = false;
            this.zhuanpanObj.GetComponent<Animator> ().enabled = true;
        }
    }

    /// <summary>
    /// The Image on this object, found in Awake and switched by EnableDragZhuanPan.
    /// </summary>
    protected Image dragImage;
    protected GameObject zhuanpanObj;
    protected List<DrawCardData> m_cardDataList;
	[UnityEngine.SerializeField] protected ComGachaPlay m_ComPlayAgain;
	/// <summary>
	/// Polled by the character reveal loops, which wait for IsFadeOutFinish before moving on.
	/// </summary>
	[UnityEngine.SerializeField] FadePanel fade;
    protected GameObject centerLightEffectObj;
	protected GameObject zhousiEffectObj;
	protected CharacterDrawCardEffectScript cdceScript;
	/// <summary>
	/// Four scene objects found by path in Awake; EnableFirstUI re-enables the ones that were
	/// found.
	/// </summary>
	protected GameObject[] tianshiParticles = new GameObject[4];
	/// <summary>
	/// Set from the scene in StartToPlayDraw10AnimationOld; the info button and
	/// BackFromCardDataDetail set its watch flag only when it is non-null.
	/// </summary>
	public GameObject xiaoshi;


	protected bool started = false;

    /// <summary>
    /// Collects the scene references every later method depends on: the Animators, the ten slots,
    /// the turntable, the camera start pose and the four tianshi objects, and wires the info
    /// button.
    /// </summary>
    public virtual void Awake()
    {
		// The as-cast yields null for any subclass other than UIDrawCardCoin, which clears
		// coinDraw.
		if(this as UIDrawCardCoin == null)
		{
			coinDraw = false;
		}
        dragImage = this.gameObject.GetComponent<Image>();
        this.DisableUI();
        GameObject sceneAll = GameObject.Find("____Scene");
        Animator[] animators = sceneAll.transform.GetComponentsInChildren<Animator>();
        
        // The camera Animator goes first because much of the code addresses it as
        // animatorArray[0].
        this.animatorArray.Add(Camera.main.GetComponent<Animator>());

        GameObject shitourenObj = GameObject.Find("shitouren");

		if(shitourenObj != null)
		{
        	this.animatorArray.Add(GameObject.Find("shitouren").GetComponent<Animator>());
		}

        foreach (Animator anim in animators) {
            this.animatorArray.Add (anim);
        }

        // The last Animator whose object carries either turntable name wins.
        for (int i = 0; i < this.animatorArray.Count; i++) {
			if(this.animatorArray[i].name == "Level_zhaohuanzhen_02_new_zhuanpan" ||this.animatorArray[i].name == "Level_zhaohuanzhen_01_new_zhuanpan")
			{
				zhuanpangIndex = i;
			}
        }
        this.cameraInitPos = Camera.main.transform.position;
        this.cameraInitRotation = Camera.main.transform.rotation;

        // Slot transforms come from the 02 turntable in Level_zhaohuan2_new and from the 01
        // turntable in every other level; each of the ten paths has to exist, since .transform is
        // read on the Find result.
        this.positions = new Transform[10];
        for (int i = 0; i < 10; i++) {

            if (Application.loadedLevelName == "Level_zhaohuan2_new") {
                this.positions [i] = GameObject.Find ("____Scene/Level_zhaohuanzhen_02_new_zhuanpan/positions_1/" + i).transform;
            } else {
                this.positions [i] = GameObject.Find ("____Scene/Level_zhaohuanzhen_01_new_zhuanpan/positions_1/" + i).transform;
            }
        }

        if (Application.loadedLevelName == "Level_zhaohuan2_new") {
            zhuanpanObj = GameObject.Find ("____Scene/Level_zhaohuanzhen_02_new_zhuanpan");
        } else {
            zhuanpanObj = GameObject.Find ("____Scene/Level_zhaohuanzhen_01_new_zhuanpan");
        }

		// Dragging starts disabled, so the turntable Animator is in control until a ten-card draw
		// ends.
		gameObject.GetComponent<DragZhuangPanScript>().target = zhuanpanObj.transform;
		EnableDragZhuanPan(false);
		
		tianshiParticles[0] = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new/polySurface54");
		tianshiParticles[1] = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new/polySurface49");
		tianshiParticles[2] = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new/polySurface52");
		tianshiParticles[3] = GameObject.Find("____Scene/Level_zhaohuanzhen_02_new/polySurface50");

        if (m_BtnDraw1Info != null)
		{
			// In a ten-card draw the info button opens the card at the turntable's current slot
			// through Watch and sets the camera's watch flag; in a one-card draw it passes the
			// stored card to onCheckCardData and sets the camera's move flag.
			m_BtnDraw1Info.onClick.AddListener(() => {
				if(tenDraw){
					StartCoroutine(Watch());
					animatorArray[0].SetBool ("watch", true);
                    if (this.xiaoshi != null) {
                        this.xiaoshi.GetComponent<Animator>().SetBool("watch", true);
                    }
				} else {
                    if (this.onCheckCardData != null && this.m_CheckedCardData != null) {
                        this.onCheckCardData (this.m_CheckedCardData);
                    }
                    this.animatorArray [0].SetBool ("move", true);
                }
            }
            );
		}
    }

    /// <summary>
    /// Hides the UI, waits half a second, then reads the drag script's currentPos as an index into
    /// m_cardDataList, so currentPos has to stay within the list's range.
    /// </summary>
    protected IEnumerator Watch()
    {
        DisableUI();
        yield return new WaitForSeconds(0.5f);
        int pos = gameObject.GetComponent<DragZhuangPanScript>().currentPos;
        this.m_CheckedCardData = m_cardDataList[pos];
        if (this.onCheckCardData != null && this.m_CheckedCardData != null) {
            this.onCheckCardData (this.m_CheckedCardData);
        }
    }

    /// <summary>
    /// Only the ten-card case is restored here; after a one-card draw this method reshows nothing.
    /// </summary>
    public void BackFromCardDataDetail()
    {
        if (this.tenDraw) {
            if (this.xiaoshi != null) {
                this.xiaoshi.GetComponent<Animator>().SetBool("watch", false);
            }
            this.EnableDraw10AgainUI();
        }
    }
}
