/*
 * Places 3D characters on stone bases, each with a floating name label, and lets the player drag
 * one character onto another base to swap their slots. RefreshFormation and RefreshOneCharacter
 * load actors into the parallel per-slot arrays m_Actors, m_ActorsName and m_FrObjName. Each
 * frame, Update raycasts against the character, stone-base and ground layers that Awake sets up.
 * It moves a dragged actor, swaps the slot arrays, and reports taps and swaps through the three
 * callback delegates. SetActorNameUIParentTransform must be called before any label is built, and
 * the static tutorial flags limit input to fixed slots.
 */
using UnityEngine;
using System.Collections;
using legend.battle.logic;
using Libra.Unity;
using com.tellaren.legend.net.protocol;
using g.txt;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using SimpleFramework;

public class FormationScript : MonoBehaviour
{
	/// <summary>
	/// Callback shape for taps; it receives a slot index, or -1 from onCheckStoneBase when the tap
	/// missed every stone base.
	/// </summary>
	public delegate void CheckIndex(int index);
	/// <summary>
	/// Callback shape for a swap: first the slot the dragged actor came from, then the slot it was
	/// dropped on. Both slot arrays are already swapped when it fires.
	/// </summary>
	public delegate void ChangeFormation(int indexTouch,int indexSwitched);

	[SerializeField]
	private Camera 			m_Camera;
	/// <summary>
	/// Slot positions in slot order; actor i is placed at element i, so the length of this array
	/// limits how many slots a refresh may load.
	/// </summary>
	[SerializeField]
	private Transform[] 	m_StoneBases;
	/// <summary>
	/// Per-base tip effect, shown by StoneSetActive and hidden by StoneSetInactive.
	/// </summary>
	[SerializeField]
	private GameObject[]    m_ChangeCharTipsEffect;
	/// <summary>
	/// Per-base effect that is restarted whenever an actor is placed on or moved to that base.
	/// </summary>
	[SerializeField]
	private GameObject[]    m_firstShowCharEffec;
	[SerializeField]
	private Transform 		m_StoneParent;
	/// <summary>
	/// Each of these masks should hold a single layer; Awake turns it into a layer number for
	/// tagging objects, while raycasts use the mask itself.
	/// </summary>
	[SerializeField]
	private LayerMask 		m_WhatIsCharacter;
	[SerializeField]
	private LayerMask 		m_WhatIsStoneBase;
	[SerializeField]
	private LayerMask 		m_WhatIsStoneGround;

	/// <summary>
	/// These start as empty lambdas so Update can invoke them without a null check, as long as no
	/// caller assigns null.
	/// </summary>
	public CheckIndex       onCheckCharacter   =  (int index) => { };
	public CheckIndex       onCheckStoneBase   =  (int index) => { };
	public ChangeFormation  onChangeFormation  =  (int a, int b) => { };

	[SerializeField]
	private GameObject[] m_StoneBaseObj;

	[SerializeField]
	private GameObject[] m_StoneBaseDecorationObj;

	public Shader stoneDisableShader;

	/// <summary>
	/// Loaded actor per slot; an element stays null for an empty slot, and a full refresh replaces
	/// the whole array.
	/// </summary>
	private Actor3D[] m_Actors = new Actor3D[0];
	/// <summary>
	/// Per-slot bundle path built from the character id, recorded only in packaging mode so the
	/// bundle can be unloaded when its slot is refreshed or cleared.
	/// </summary>
	private string[] m_FrObjName = new string[6];
	
	private GameObject m_NamePrefab;
	private GameObject m_SixNamePrefab;
	/// <summary>
	/// Name label objects, parallel to m_Actors and swapped together with it.
	/// </summary>
	private GameObject[] m_ActorsName;
	private Transform nameParentTransform;

	/// <summary>
	/// -1 means no actor is held; Awake sets it, and each release that ends a drag resets it.
	/// </summary>
	private int m_TransSelectedTargetIndex;//0,1,2,3
	
	private int m_LayerCharacter;
	private int m_LayerStoneBase;
	private int m_LayerStoneGround;
	
	/// <summary>
	/// Screen position at press; a release within 10 pixels of it counts as a tap rather than a
	/// drag.
	/// </summary>
	private Vector3 m_InputDownPos;
	/// <summary>
	/// Offset from the grabbed actor's pivot to the point the ray hit, kept so the actor does not
	/// jump under the pointer while dragged.
	/// </summary>
	private Vector3 hitAndCharDelta;
	/// <summary>
	/// Pointer position last seen while the button is held; an unchanged position ends Update early
	/// for that frame.
	/// </summary>
	private Vector3 lastPoint;

    /// <summary>
    /// When false, Update still moves the name labels but ignores all input.
    /// </summary>
    public bool IsCouldClicked;

    public bool closing = false;
    //拖动检查 滚轮模式查看人物的时候 让人物不可拖动
    public bool isMoveActive = true;

	
	/// <summary>
	/// Static, so every instance shares them; Update checks block, then select stone, tap character
	/// and change formation, and the first flag that is set decides how input is handled.
	/// </summary>
	public static bool EnableTutorialBlock = false;
	public static bool EnableTutorialSelectStone = false;
	public static bool EnableTutorialChangeFormation = false;
	public static bool EnableTutorialTapCharacter = false;


	/// <summary>
	/// True while a refresh coroutine runs, false once it has finished.
	/// </summary>
	public bool isCharLoading = true;

	public void SetActorNameUIParentTransform(Transform tf)
	{
		nameParentTransform = tf;
	}

	public void ActiveM_Camera(bool isActive)
	{
		m_Camera.gameObject.SetActive(isActive);
	}
	
	/// <summary>
	/// Turns network character data into character types and loads them with no six-man slot and no
	/// leader.
	/// </summary>
	public void RefreshFormation(PCharacter[] characters,int[] lvArray)
	{
		CharacterType[] selfArmy = new CharacterType[characters.Length];
		for(int i = 0; i < characters.Length; i++)
		{
			selfArmy[i] = (CharacterType)characters[i].characterId;
		}
		this.StartRefreshFormation(selfArmy,lvArray);
	}

	/// <summary>
	/// Only stops the camera component from rendering; ActiveM_Camera instead deactivates the
	/// camera's whole GameObject.
	/// </summary>
	public void SetSceneActive(bool value){
        Debug.LogError("ssssssssssssssssssssssssssssssssssss");
		m_Camera.GetComponent<Camera>().enabled = value;
	}
	
	/// <summary>
	/// The defaults of -1 mean no six-man label and no leader; the arguments are reordered to match
	/// RefreshFormation's parameters.
	/// </summary>
	public void StartRefreshFormation(CharacterType[] characterTypes ,int[] lvArray,int sixManIndex=-1,int leaderIndex = -1)
	{
		StartCoroutine(RefreshFormation(characterTypes,leaderIndex,sixManIndex,lvArray));
	}
	
	/// <summary>
	/// m_Actors and m_ActorsName must already be sized by a full refresh so that charIndex is in
	/// range.
	/// </summary>
	public void StartRefreshOneCharacter(CharacterType charType,int charIndex,bool isSixMan,int lv, int leaderIndex = -1)
	{
		StartCoroutine(RefreshOneCharacter(charType, charIndex, leaderIndex, isSixMan, lv));
	}
	
	public void SetSixManName(int index)
	{
	}


	/// <summary>
	/// Renderer.materials returns per-renderer material instances, so changing the shader of the
	/// first one greys out only this base. Each renderer is then left with just that one material,
	/// and the base's tip effect is hidden.
	/// </summary>
	public void StoneSetInactive( int index )
	{
		Material[] m = new Material[1];
        m[0] = m_StoneBaseObj[index].GetComponent<Renderer>().materials[0];
		m[0].shader = stoneDisableShader;
        m_StoneBaseObj[index].GetComponent<Renderer>().materials = m;

		Material[] m1 = new Material[1];
        m1[0] = m_StoneBaseDecorationObj[index].GetComponent<Renderer>().materials[0];
		m1[0].shader = stoneDisableShader;
        m_StoneBaseDecorationObj[index].GetComponent<Renderer>().materials = m1;

		m_ChangeCharTipsEffect[index].SetActive(false);
	}
	
	/// <summary>
	/// Sets stoneMaterial and stoneDecorationMaterial as the single material of each renderer and
	/// shows the tip effect again.
	/// </summary>
	public void StoneSetActive( int index )
	{
		Material[] m = new Material[1];
		m[0] = stoneMaterial;
		m_StoneBaseObj[index].GetComponent<Renderer>().materials = m;

		Material[] m1 = new Material[1];
		m1[0] = stoneDecorationMaterial;
		
		m_StoneBaseDecorationObj[index].GetComponent<Renderer>().materials = m1;
		m_ChangeCharTipsEffect[index].SetActive(true);
	}

	public Material stoneMaterial;
	public Material stoneDecorationMaterial;
	
	/// <summary>
	/// Replaces the whole team. Existing actors, labels and bundles are released first, then the
	/// slots are loaded one frame apart. characterTypes must be no longer than m_StoneBases and
	/// m_firstShowCharEffec, and characterLv, when given, at least as long; a null characterLv
	/// shows level 0.
	/// </summary>
	public IEnumerator RefreshFormation(CharacterType[] characterTypes,int leaderIndex,int sixManIndex,int[] characterLv = null)
	{
		isCharLoading = true;
		if(m_Actors!=null)
		{
			foreach(var actor in m_Actors)
			{
				if(actor!=null)
				{
					actor.DestroyGameObject();
				}
			}
		}
		if(m_ActorsName!=null)
		{
			for( int i=0 ; i<m_ActorsName.Length ; i++ )
			{
				if(m_ActorsName[i] != null)
				{
					ResourcesLoad.UnloadAsset( m_ActorsName[i] );
				}
			}
		}

		// Bundle names are recorded only in packaging mode, so only then are the bundles unloaded
		// before new ones load.
		if(AppConst.UsePackaging && m_FrObjName != null){
			for(int i=0;i<m_FrObjName.Length;i++){
				if(m_FrObjName[i] != null){
					AssetBundleUtil.UnloadBundle(m_FrObjName[i]);
					m_FrObjName[i] = null;
				}
			}
		}
		// 加载模型


		m_FrObjName = new string[characterTypes.Length];
		// The arrays are recreated at the new length, so entries from a longer previous team are
		// dropped and every slot starts as null.
		m_Actors = new Actor3D[characterTypes.Length];
		
		m_ActorsName = new GameObject[characterTypes.Length];

		for(int i=0;i<characterTypes.Length;i++)
		{
			// Waits a frame before each slot, spreading the loading over several frames.
			yield return 1;
			Actor3D actor;
			if(!AppConst.UsePackaging){
				actor = CharacterFactory3D.GetInstance().CreateCharacter(characterTypes[i],0);
			}else{
				// In packaging mode an empty slot is skipped entirely, leaving its actor, label
				// and bundle name null. Outside packaging mode the factory is asked for
				// CharacterType.None like any other type.
				if(characterTypes[i] ==  CharacterType.None)
					continue;
				
				actor = new Actor3D();

				// Waits until the factory coroutine has filled in the actor before positioning it.
				yield return StartCoroutine(CharacterFactory3D.GetInstance().CreateCharacter(characterTypes[i],actor));
				m_FrObjName[i] = "Resources/Char/" + ((int)characterTypes[i]).ToString();
			}
			if(actor != null)
			{
				actor.SetPosition(m_StoneBases[i].position);
				// The collider lets character raycasts find this actor. Its centre is raised to
				// height 2 when the Shadow child sits at 0.1 or higher, otherwise to height 1.
				var collider=actor.GetTransform().gameObject.AddComponent<SphereCollider>();
				var trans=actor.GetTransform().FindChild("Shadow");
				collider.radius=1.35f;
				if(trans.localPosition.y<0.1){
					collider.center=new Vector3(0,1,0);
				}else{
					collider.center=new Vector3(0,2,0);
				}
				// The layer must match m_WhatIsCharacter, or taps and drags miss the actor.
				actor.GetTransform().gameObject.layer = m_LayerCharacter;
				// Switching the effect off first restarts it even when it was already active.
				m_firstShowCharEffec[i].SetActive(false);
				m_firstShowCharEffec[i].SetActive(true);
			}
			m_Actors[i] = actor;


			if(m_Actors[i]!=null)
			{
				bool isSixMan = false;
				if(sixManIndex == i)
				{
					isSixMan = true;
				}

				if(characterLv != null){
					BuildName(i,characterTypes[i],characterLv[i],isSixMan);
				}
				else{
					BuildName(i,characterTypes[i],0,isSixMan);
				}
				
			}
			
		}

		// The leader is marked only after every slot has its label, since SetLeader reads all of
		// them.
		if(leaderIndex != -1)
		{
			SetLeader(leaderIndex);
		}
		isCharLoading = false;
	}
	
	/// <summary>
	/// Reloads a single slot with the same steps as RefreshFormation; in packaging mode
	/// CharacterType.None leaves the slot empty.
	/// </summary>
	public IEnumerator RefreshOneCharacter(CharacterType charType,int charIndex , int leaderIndex, bool isSixMan, int lv)
	{
		isCharLoading = true;
		
		if( m_Actors[charIndex]!=null )
		{
			m_Actors[charIndex].DestroyGameObject();
			m_Actors[charIndex] = null;
		}
		
		if( m_ActorsName[charIndex]!=null )
		{
			ResourcesLoad.UnloadAsset( m_ActorsName[charIndex] );
			
			m_ActorsName[charIndex] = null;
		}
		
		// 清除原模型
		if(AppConst.UsePackaging && m_FrObjName[charIndex] != null){
			AssetBundleUtil.UnloadBundle(m_FrObjName[charIndex]);
			m_FrObjName[charIndex] = null;
		}
		
		// 加载模型
		
		Actor3D actor;
		if(!AppConst.UsePackaging){
			actor = CharacterFactory3D.GetInstance().CreateCharacter(charType,0);
		}
		else
		{
			if(charType ==  CharacterType.None)
				actor = null;
			else
			{
				actor = new Actor3D();
				
				yield return StartCoroutine(CharacterFactory3D.GetInstance().CreateCharacter(charType,actor));
				m_FrObjName[charIndex] = "Resources/Char/" + ((int)charType).ToString();
			}
		}
		
		if(actor != null)
		{
			actor.SetPosition(m_StoneBases[charIndex].position);
			
			var collider=actor.GetTransform().gameObject.AddComponent<SphereCollider>();
			var trans=actor.GetTransform().FindChild("Shadow");
			collider.radius=1.35f;
			if(trans.localPosition.y<0.1){
				collider.center=new Vector3(0,1,0);
			}else{
				collider.center=new Vector3(0,2,0);
			}
			actor.GetTransform().gameObject.layer = m_LayerCharacter;
			m_firstShowCharEffec[charIndex].SetActive(false);
			m_firstShowCharEffec[charIndex].SetActive(true);
		}
		
		m_Actors[charIndex] = actor;
		
		if( m_Actors[charIndex]!=null )
		{
			BuildName( charIndex,charType,lv,isSixMan );
		}
		if( leaderIndex != -1 )
		{
			SetLeader( leaderIndex );
		}
		
		isCharLoading = false;
	}

	/// <summary>
	/// Picks the six-man or regular label prefab. Into its Text it writes a localized prefix, the
	/// level, a space, and the localized name from the character table row.
	/// </summary>
	private void BuildName(int i,CharacterType cType,int lv,bool isSixMan=false)
	{
		if(isSixMan == false)
			m_ActorsName[i] = ResourcesLoad.CloneAsset( m_NamePrefab );
		else
			m_ActorsName[i] = ResourcesLoad.CloneAsset( m_SixNamePrefab );
		TXTFactory.TXTcharacter c = CharacterReader.GetInstance().GetTable((int)cType);
		m_ActorsName[i].GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}") + lv + " " + LocalizationManager.GetInstance().GetString(c.name);
		
		SetNameUIPosition(i);
	}
	/// <summary>
	/// Places slot i's label 3.6 times the actor's vertical scale above its Shadow child. k is the
	/// smaller of the two screen-to-reference ratios: a 1920x1080 screen with a 1280x720 reference
	/// gives 1.5, so screen point (960, 540) becomes (640, 360) in canvas units. The label parent's
	/// root needs a CanvasScaler.
	/// </summary>
	private void SetNameUIPosition(int i)
	{
		float width = Screen.width / nameParentTransform.root.GetComponent<CanvasScaler>().referenceResolution.x;
		float height = Screen.height / nameParentTransform.root.GetComponent<CanvasScaler>().referenceResolution.y;
		float k = (width < height) ? width : height;
		if( i > m_Actors.Length )
			return;
		Vector3 worldpos = m_Actors[ i ].GetTransform().FindChild("Shadow").position + m_Actors[ i ].GetTransform().localScale.y*3.6f*Vector3.up;
		m_ActorsName[i].transform.SetParent( nameParentTransform );
		Vector3 screenPos =m_Camera.WorldToScreenPoint( worldpos );
		m_ActorsName[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(screenPos.x / k,screenPos.y/k);
		m_ActorsName[i].transform.localScale = Vector3.one;
	}
	
	
	/// <summary>
	/// Hides the leader image on every loaded slot, then shows it on slot index, starting fully
	/// transparent, and plays its entry animation.
	/// </summary>
	public void SetLeader(int index)
	{
		for(int i = 0; i < m_ActorsName.Length; i++)
		{
			if(m_Actors[i] != null)
				m_ActorsName[i].transform.Find("Image").gameObject.SetActive(false);
		}
		if(m_Actors[index] != null)
		{
			var tempImg = m_ActorsName[index].transform.Find("Image").GetComponent<Image>();
			tempImg.color = new Color(tempImg.color.r,tempImg.color.g,tempImg.color.b,0);
			tempImg.gameObject.SetActive(true);
			StartCoroutine( leaderImgAnimation(tempImg) );
		}
	}
	
	/// <summary>
	/// Starts at triple size and, over 0.266 s, fades in while shrinking to half size. It then
	/// grows to 1.5 over 0.133 s and settles at 1 over another 0.133 s.
	/// </summary>
	IEnumerator leaderImgAnimation(Image tempImg)
	{
		
		tempImg.transform.localScale = new Vector3(3,3,1);
		tempImg.DOFade(1 , 0.266f );
		tempImg.transform.DOScale(500f/1000f , 0.266f);
		
		yield return new WaitForSeconds(0.266f);
		
		tempImg.transform.DOScale(1500f/1000f , 0.133f);
		yield return new WaitForSeconds(0.133f);
		tempImg.transform.DOScale(1000f/1000f , 0.133f);
		yield break;
	}
	
	/// <summary>
	/// Sets up the physics that Update relies on: layer numbers from the masks, a collider on each
	/// stone base, and a tilted ground box for drag raycasts.
	/// </summary>
	void Awake()
	{
		closing = false;
		m_NamePrefab = ResourcesLoad.LoadAsset("Formation/FormationNameImage");
		m_SixNamePrefab = ResourcesLoad.LoadAsset("Formation/FormationSixManNameImage");
		IsCouldClicked = true;
		isMoveActive = true;
		
		// 点击用参数
		m_TransSelectedTargetIndex = -1;
		
		// Layer
		m_LayerCharacter = (int)Mathf.Log(m_WhatIsCharacter.value , 2);
		Debug.Log("Character:" + m_WhatIsCharacter.value + " "+ m_LayerCharacter );
		// As with the character layer, log base 2 turns a single-bit mask into its layer number;
		// for example, mask 256 gives layer 8.
		m_LayerStoneBase = (int)Mathf.Log(m_WhatIsStoneBase.value, 2);
		Debug.Log("stoneBase:" + m_WhatIsStoneBase.value + " "+ m_LayerStoneBase );
		m_LayerStoneGround = (int)Mathf.Log(m_WhatIsStoneGround.value, 2);
		Debug.Log("StoneGround:" + m_WhatIsStoneGround.value + " "+ m_LayerStoneGround );
		
		
		// 为碰撞点添加碰撞体
		int stoneBaseCount = 0;
		// The first three bases get spheres; the later ones get taller capsules raised by 1.5
		// units.
		foreach(var stoneBase in m_StoneBases)
		{
			stoneBase.gameObject.layer = m_LayerStoneBase;
			if(stoneBaseCount<3){
				var collider = stoneBase.gameObject.AddComponent<SphereCollider>();
				collider.radius=1.7f;
			}else{
				var collider = stoneBase.gameObject.AddComponent<CapsuleCollider>();
				collider.center=new Vector3(0,1.5f,0);
				collider.radius=1.8f;
				collider.height=6;
			}
			stoneBaseCount++;
		}

		// Invisible box on the ground layer under the stones; only drag raycasts aim at it, so its
		// size and tilt decide where a dragged actor can go.
		var ground=new GameObject();
		ground.transform.SetParent(m_StoneParent);
		ground.name="ground";
		ground.layer=m_LayerStoneGround;
		ground.transform.parent=m_StoneParent;
		ground.transform.localPosition=new Vector3(0,0.79f,0.65f);
		ground.transform.localEulerAngles=new Vector3(40f,10f,355f);
		ground.transform.localScale=Vector3.one;
		var boxcollider=ground.AddComponent<BoxCollider>();
		boxcollider.size=new Vector3(15,1,10);
	}
	
	/// <summary>
	/// Releases the two label prefabs loaded in Awake.
	/// </summary>
	void OnDestroy()
	{
		ResourcesLoad.UnloadAsset( m_NamePrefab );
		ResourcesLoad.UnloadAsset( m_SixNamePrefab );
		
		m_StoneBases = null;
		m_ChangeCharTipsEffect = null;
		m_firstShowCharEffec = null;
		
		m_StoneBaseObj = null;
		m_StoneBaseDecorationObj = null;
	}
	
	/// <summary>
	/// Each frame repositions the labels, then handles input in one of four modes; the tutorial
	/// modes fix which slots are involved and return before the normal handling.
	/// </summary>
	void Update()
	{
		// A pointer over UI takes priority, so clicks on overlaid UI never reach the 3D scene.
		if(EventSystem.current.IsPointerOverGameObject())
		{
			return;
		}

        // フォーメーションが閉じていたら、何もしない
        if (closing || EnableTutorialBlock)
        {
            return;
        }

		// Labels follow the actors every frame, even while input is disabled, so they track drags
		// and return tweens.
		int ii=0;
		foreach(var actor in m_Actors)
		{
			if(actor != null)
			{
				SetNameUIPosition(ii);
			}
			ii++;
		}
		if(IsCouldClicked == false)
			return;
		
		
		if(EnableTutorialSelectStone)
		{
			if( Input.GetMouseButtonDown(0))
			{
				m_InputDownPos = Input.mousePosition;
			}
			if(Input.GetMouseButtonUp(0))
			{
				Vector3 inputUpPos = Input.mousePosition;
				Ray ray = m_Camera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hitInfo;
				// In this tutorial step only base 2 is accepted, and only as a tap.
				int selectFormationBasetIndex = 2;
				if(Physics.Raycast(ray,out hitInfo,100,m_WhatIsStoneBase))
				{
					if(m_StoneBases[selectFormationBasetIndex].Equals(hitInfo.transform) && Vector3.Distance(inputUpPos,m_InputDownPos) <10)
					{
						onCheckStoneBase(selectFormationBasetIndex);
					}
				}
			}
			
			return;	
		}
		
		if(EnableTutorialTapCharacter)
		{
			if(Input.GetMouseButtonDown(0))
			{
				m_InputDownPos = Input.mousePosition;
			}
			
			if(Input.GetMouseButtonUp(0))
			{
				Vector3 inputUpPos = Input.mousePosition;
				Ray ray = m_Camera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hitInfo;
				// Only actor slot 1 counts, and only as a tap.
				int selectActorIndex = 1;
				if(Physics.Raycast(ray,out hitInfo,100,m_WhatIsCharacter) )
				{
					if( m_Actors[selectActorIndex] != null
					   && m_Actors[selectActorIndex].GetTransform().Equals(hitInfo.transform) 
					   && Vector3.Distance(m_InputDownPos,inputUpPos) < 10)
					{
						onCheckCharacter(selectActorIndex);
					}
				}
			}
			return;
		}

		if(EnableTutorialChangeFormation)
		{
			if(Input.GetMouseButtonDown(0))
			{
				Ray ray = m_Camera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hitInfo;
				
				if(Physics.Raycast(ray,out hitInfo,100,m_WhatIsCharacter))
				{
					// Only the actor in slot 2 can be picked up. Dropping it on base 5 swaps, any
					// other base sends it home, and missing every base leaves it where it was
					// dropped.
					int selectActorIndex = 2;
					if(m_Actors[selectActorIndex] != null && m_Actors[selectActorIndex].GetTransform().Equals(hitInfo.transform) )
					{
						m_TransSelectedTargetIndex = selectActorIndex;
						OnSelectActor(m_Actors[selectActorIndex]);
						m_InputDownPos = Input.mousePosition;
						lastPoint = Input.mousePosition;
						hitAndCharDelta = hitInfo.point - m_Actors[m_TransSelectedTargetIndex].GetTransform().position;
					}
				}
			}
			
			if( Input.GetMouseButton(0))
			{
				if(Input.mousePosition == lastPoint)
				{
					return;
				}
				lastPoint = Input.mousePosition;
				if( m_TransSelectedTargetIndex > -1 )
				{
					Ray ray = m_Camera.ScreenPointToRay(Input.mousePosition);
					RaycastHit hitInfo;
					
					if(Physics.Raycast(ray,out hitInfo,1000 , m_WhatIsStoneGround))
					{
						// The ground hit minus the grab offset keeps the actor under the pointer;
						// subtracting the unit ray direction also pulls it one unit toward the
						// camera.
						m_Actors[m_TransSelectedTargetIndex].GetTransform().position = hitInfo.point - hitAndCharDelta - ray.direction;
					}
				}
			}
			
			if(Input.GetMouseButtonUp(0))
			{
				Vector3 inputUpPos = Input.mousePosition;
				if( m_TransSelectedTargetIndex > -1 )
				{
					Ray ray = m_Camera.ScreenPointToRay(inputUpPos);
					RaycastHit hitInfo;
					int changeFormationBasetIndex = 5;
					if(Physics.Raycast(ray,out hitInfo,100,m_WhatIsStoneBase))
					{
						if(m_StoneBases[changeFormationBasetIndex].Equals(hitInfo.transform) )
						{
							//交换
							//从	m_TransSelectedTargetIndex
							//到	changeFormationBasetIndex
							OnActorReturn(m_Actors[m_TransSelectedTargetIndex],changeFormationBasetIndex);
							OnActorReturn(m_Actors[changeFormationBasetIndex],m_TransSelectedTargetIndex);
							
							//变更actor相关的数据
							var actor = m_Actors[m_TransSelectedTargetIndex];
							var actorName = m_ActorsName[m_TransSelectedTargetIndex];
							m_Actors[m_TransSelectedTargetIndex] = m_Actors[changeFormationBasetIndex];
							m_ActorsName[m_TransSelectedTargetIndex] = m_ActorsName[changeFormationBasetIndex];
							m_Actors[changeFormationBasetIndex] = actor;
							m_ActorsName[changeFormationBasetIndex] = actorName;
							if(AppConst.UsePackaging){
								var fName = m_FrObjName[m_TransSelectedTargetIndex];
								m_FrObjName[m_TransSelectedTargetIndex] = m_FrObjName[changeFormationBasetIndex];
								m_FrObjName[changeFormationBasetIndex] = fName;
							}
							// Fires only after the arrays are swapped.
							onChangeFormation(m_TransSelectedTargetIndex,changeFormationBasetIndex);
						}
						else
						{
							//归位
							OnActorReturn(m_Actors[m_TransSelectedTargetIndex],m_TransSelectedTargetIndex);
						}
					}
					
					m_TransSelectedTargetIndex = -1;
				}
				
			}
			return;
		}
		
		// Normal mode: a press picks the actor whose transform was hit, a drag moves it over the
		// ground, and a release swaps it with the slot under the pointer or sends it home.
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = m_Camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitInfo;
			
			if(Physics.Raycast(ray,out hitInfo,100,m_WhatIsCharacter))
			{
				Debug.Log("hit pos:" + hitInfo.point);
				for( int i=0 ; i<m_Actors.Length ; i++ )
				{
					if(m_Actors[i] != null && m_Actors[i].GetTransform().Equals(hitInfo.transform) )
					{
						m_TransSelectedTargetIndex = i;
						OnSelectActor(m_Actors[i]);
						break;
					}
				}
				lastPoint = Input.mousePosition;
				Debug.LogError("char pos:"+m_Actors[m_TransSelectedTargetIndex].GetTransform().position);
				hitAndCharDelta = hitInfo.point - m_Actors[m_TransSelectedTargetIndex].GetTransform().position;
			}
			m_InputDownPos = Input.mousePosition;
		}
		
		// With isMoveActive false the actor stays put, but a release still swaps or returns it.
		if(isMoveActive && Input.GetMouseButton(0))
		{
			if(Input.mousePosition == lastPoint)
			{
				return;
			}
			lastPoint = Input.mousePosition;
			if( m_TransSelectedTargetIndex > -1 )
			{
				Ray ray = m_Camera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hitInfo;
				
				if(Physics.Raycast(ray,out hitInfo,1000 , m_WhatIsStoneGround))
				{
					m_Actors[m_TransSelectedTargetIndex].GetTransform().position = hitInfo.point - hitAndCharDelta - ray.direction;
				}
			}
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			Vector3 inputUpPos = Input.mousePosition;
			Ray ray = m_Camera.ScreenPointToRay(inputUpPos);
			RaycastHit hitInfo;
			// Stays -1 when the release ray hits no stone base.
			int		  targetIndex = -1;
			
			if(Physics.Raycast(ray,out hitInfo,100,m_WhatIsStoneBase))
			{
				for(int j = 0; j < m_StoneBases.Length; j++)
				{
					if(m_StoneBases[j].Equals(hitInfo.transform) )
					{
						targetIndex = j;
						break;
					}
				}
			}
			Debug.Log("m_TransSelectedTargetIndex " + m_TransSelectedTargetIndex);
			Debug.Log("m_InputDownPos " + m_InputDownPos);
			Debug.Log("inputUpPos " + inputUpPos);
			Debug.Log("Vector3.Distance(m_InputDownPos, inputUpPos) " + Vector3.Distance(m_InputDownPos, inputUpPos));
			Debug.Log("onCheckCharacter " + onCheckCharacter);
			if( m_TransSelectedTargetIndex > -1 )
			{
				// Dropping an actor on its own base tweens it home twice and leaves the arrays
				// unchanged, but onChangeFormation still fires with two equal indices.
				if(targetIndex > -1)
				{
					//交换
					//从	m_TransSelectedTargetIndex
					//到	targetIndex
					OnActorReturn(m_Actors[m_TransSelectedTargetIndex],targetIndex);
					// An empty target slot has a null actor, which OnActorReturn ignores, so the
					// swap just moves the dragged actor into the empty slot.
					OnActorReturn(m_Actors[targetIndex],m_TransSelectedTargetIndex);
					
					//变更actor相关的数据
					var actor = m_Actors[m_TransSelectedTargetIndex];
					var actorName = m_ActorsName[m_TransSelectedTargetIndex];
					m_Actors[m_TransSelectedTargetIndex] = m_Actors[targetIndex];
					m_ActorsName[m_TransSelectedTargetIndex] = m_ActorsName[targetIndex];
					m_Actors[targetIndex] = actor;
					m_ActorsName[targetIndex] = actorName;
					if(AppConst.UsePackaging){
						var fName = m_FrObjName[m_TransSelectedTargetIndex];
						m_FrObjName[m_TransSelectedTargetIndex] = m_FrObjName[targetIndex];
						m_FrObjName[targetIndex] = fName;
					}
					onChangeFormation(m_TransSelectedTargetIndex,targetIndex);
				}
				else
				{
					//归位
					OnActorReturn(m_Actors[m_TransSelectedTargetIndex],m_TransSelectedTargetIndex);
				}

				// A short press on an actor is also reported as a character tap, after the swap or
				// return.
				if(Vector3.Distance(m_InputDownPos, inputUpPos) < 10)
				{
					Debug.Log("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx");
					onCheckCharacter(m_TransSelectedTargetIndex);
				}
				
				m_TransSelectedTargetIndex = -1;
				
			}
			else if( Vector3.Distance(inputUpPos,m_InputDownPos) < 10 )
			{
				// A tap on the background reports the base index, or -1 when no base was hit.
				onCheckStoneBase(targetIndex);
			}
			
		}
	}
	
	void OnSelectActor(Actor3D actor)
	{
	}
	
	/// <summary>
	/// Tweens the actor to the base over 0.4 s and restarts that base's effect; a null actor is
	/// ignored and the effect is left alone.
	/// </summary>
	void OnActorReturn(Actor3D actor,int targetIndex)
	{
		if(actor != null)
		{
			actor.GetTransform().DOMove(m_StoneBases[targetIndex].position,0.4f);
			m_firstShowCharEffec[targetIndex].SetActive(false);
			m_firstShowCharEffec[targetIndex].SetActive(true);
		}
	}

	/// <summary>
	/// Unloads every recorded bundle without touching the actors or labels.
	/// </summary>
	public void ClearFormationAssetBundle(){
		if(AppConst.UsePackaging && m_FrObjName != null){
			for(int i=0;i<m_FrObjName.Length;i++){
				if(m_FrObjName[i] != null){
					AssetBundleUtil.UnloadBundle(m_FrObjName[i]);
					m_FrObjName[i] = null;
				}
			}
		}
	}
}
