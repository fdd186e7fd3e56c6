/*
 * Builds a vertically scrolling tree of floor markers for a ladder of levels, shows the prize list
 * and enemy wave of whichever floor is selected, and forwards battle, gold room, key purchase and
 * exit actions to UIInfinityController. Start, which needs SetController to have run first, builds
 * the tree parts, their floor labels, clouds and stones, then centres the view on the player's
 * floor and asks the controller for friend data. SetFriendData later puts friend heads or crystal
 * bases on each floor. Update shows the key recovery countdown and handles drag and fling
 * scrolling with a slower background, ending in AutoSetFloor, which snaps to the nearest floor.
 * treeImgList and the floorIndex and floorBtn values on its points link floor numbers to UI
 * objects, and effectObjs collects the objects that CloseUIInfinityEffect and OpenUIInfinityEffect
 * hide and show.
 */
using System.Collections;
using System.Collections.Generic;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
using com.tellaren.legend.net.protocol;
using g.formula;
using static g.txt.TXTFactory;
using legend.battle.logic;

public class UIInfinity : BaseUGUI
{
	 public Button testBtn;
	 public Text enegyText;
	 public Text ironText;
	 public Text surplusTimesText;
	 public Text currentLevel;
	 public Image sceneImg;
	 public Button battleBtn;
	 public Button escBtn;
	 public GameObject levelsParent;
	 public GameObject[] leafList;
	 public Image[] keyArray;
	 public Text keyTimes;
	 public Text recoveryTimeText;
	 public Button addKeyBtn;
	 public GameObject selfCharIcon;
	 public GameObject crystalObj;

	 /// <summary>
	 /// SetLightPoints clones the first four templates for every tree part except the bottom one,
	 /// so this array needs at least four entries.
	 /// </summary>
	 public GameObject[] lightPoint;
	
	 /// <summary>
	 /// Holds an anchored Y target for levelsParent that puts one floor point into view. Update
	 /// also uses it as the lowest allowed scroll position, and AutoSetFloor reuses it as a scratch
	 /// value for each candidate.
	 /// </summary>
	 private float levelsDeltaY;
	 public GameObject prizeParent;
	 public GameObject enemyParent;
	 public Transform cloudParent;
	 public Transform bgTF;
	 public Text[] enemyLv;
	 public Text enemyBattlePointTxt;
	
	private ComIcon[] prizeInfo=new ComIcon[4];
	private ComIcon[] enemyInfo=new ComIcon[6];
	/// <summary>
	/// There are six prize slots: 0 to 3 hold table items, 4 holds money and 5 holds mithril.
	/// InitPrize refills them from prizePrefab on each call.
	/// </summary>
	private GameObject[] prizes=new GameObject[6];
	/// <summary>
	/// There is one slot per enemy_1 to enemy_6 of a wave. Start and InitEnemy index 0 to 5, so six
	/// objects must be assigned.
	/// </summary>
	public GameObject[] enemys=new GameObject[6];
	 /// <summary>
	 /// Tree parts are listed from the bottom up. Each part's treePoints carry the floor number and
	 /// the clickable object on that floor.
	 /// </summary>
	 private List<TreePartImg> treeImgList = new List<TreePartImg>();
	 private UIInfinityController mController;
	 /// <summary>
	 /// This starts at int.MaxValue so that the first Update never sees the countdown as having
	 /// grown.
	 /// </summary>
	 private int lastSeconds = int.MaxValue;
	 private Vector3 lastPos;
	 private float deltaY;
	 private bool isSmoothMove;
	 /// <summary>
	 /// This is the per-frame slowdown taken off a fling. On release, its sign is set to match the
	 /// fling direction and its size is kept.
	 /// </summary>
	 public float resistanceSpeed = 0.64f;
	 /// <summary>
	 /// Holds the pointer's Y movement for each frame of the current drag. On release, their
	 /// average becomes the fling speed.
	 /// </summary>
	 private List<float> deltaYList = new List<float>();
	 private float smoothMoveSpeed;
	 /// <summary>
	 /// Controls how far the background moves for each unit that levelsParent scrolls. It is set
	 /// once in Start.
	 /// </summary>
	 private float bgRate;
	 /// <summary>
	 /// There are 60 buckets of friends, one per floor, indexed by floor minus one.
	 /// </summary>
	 private List<PFriend>[] friendsInTrees;
	 private  int[] friendNumInTrees;
	 private bool isFriendIconClicked;
	 /// <summary>
	 /// True when the last fling ended while moving toward negative anchored Y. AutoSetFloor then
	 /// searches later tree parts, which have higher floor numbers. False makes it search earlier
	 /// parts.
	 /// </summary>
	 private bool ScrollDirection = true;
	 public float scrollRate = 0.8f;
	 /// <summary>
	 /// Both curves are handed to every TestDragger created in SetFriendHead.
	 /// </summary>
	 public AnimationCurve posCurve;
	 public AnimationCurve scaleCurve;
	
	 /// <summary>
	 /// Light points, crystal effects, the player's head effect and currentLevelEffect are
	 /// collected here so that they can be hidden and shown together.
	 /// </summary>
	 public List<GameObject>effectObjs=new List<GameObject>();
	 public bool isCurrentLevelEffectEnable=true;
	
	 public GameObject ruleBtn;
	 private GameObject enemyPrefab;
	 private GameObject prizePrefab;

	 public GameObject originalPosBtn;
	 private float bgOriginalY;
	 /// <summary>
	 /// Records the tree part and point last chosen by SetTreeCurrentFloor. AutoSetFloor starts its
	 /// search from here.
	 /// </summary>
	 private int currentTreeIndex;
	 private int currentLeafIndex;
	 /// <summary>
	 /// Holds the fling speed at release. If it is zero, the fling had no movement and no snap is
	 /// made.
	 /// </summary>
	 private float originalSmoothSpeed;
	 public GameObject currentLevelEffect;
	
	 public GameObject goldRoomStartBtn;
	 public GameObject goldRoomShowBtn;
	 public Text goldRoomPrizeTxt;
	
	 public GameObject topCloud;
	
	 /// <summary>
	 /// Set by CloseUIInfinityEffect. While true, Update skips all drag and fling handling, but the
	 /// countdown keeps updating.
	 /// </summary>
	 private bool isDontClick = false;
	
	 [SerializeField]private Button helpPageBtn;
	 
	 public NoParamFunction _event;

	/// <summary>
	/// This must be called before Start runs, because Start and almost every handler read
	/// mController.
	/// </summary>
	public void SetController(UIInfinityController controller)
	{
		mController = controller;
	}


	void Start()
	{
		bgOriginalY = (bgTF as RectTransform).anchoredPosition.y;
		prizePrefab= Util3D.CreatePrefabGameObject("UI/Infinity/Prize");
		
		// Each enemy slot is shrunk to 0.7 and given an empty grid icon before InitEnemy fills it.
		for (int i = 0; i < 6; i++) {
			enemys[i].transform.localScale=new Vector3(0.7f,0.7f,0.7f);
			enemys[i].GetComponent<ComIcon>().SetupIcon(new LegendCharGridIcon());
		}
		
		
		// There are 60 floors' worth of friend buckets. SetFriendData resets them and places one
		// marker per bucket.
		friendsInTrees = new List<PFriend>[60];
		friendNumInTrees=new int[60];
		
		AddBtnDelegateEvent(escBtn.gameObject, OnEsc);
		AddBtnDelegateEvent(battleBtn.gameObject, OnBattle);
		AddBtnDelegateEvent(addKeyBtn.gameObject, OnAddKeyBtn);
		AddBtnDelegateEvent(testBtn.gameObject, OnTestBtn);
		AddBtnDelegateEvent(ruleBtn, OnRuleBtn);
		AddBtnDelegateEvent(originalPosBtn, OnOriginalPosBtn);
		AddBtnDownDelegateEvent(originalPosBtn, DownOriginalPosBtn);
		AddBtnDelegateEvent(goldRoomShowBtn, OnGoldRoomShowBtn);
		AddBtnDelegateEvent(goldRoomStartBtn, OnGoldRoomStartBtn);
		// The ratio of background height to levels height is damped by 0.9. For example, heights
		// of 2000 and 4000 give 0.45.
		bgRate = (bgTF as RectTransform).sizeDelta.y / (levelsParent.transform as RectTransform).sizeDelta.y * 0.9f;
		
		// Order matters here. InitPrize needs prizePrefab, loaded above. InitTree must come before
		// SetTreeCurrentFloor and SortTreeParts because both read treeImgList.
		InitPrize(mController.currentFloor);
		InitEnemy(mController.currentFloor);
		RefreshUI(GameData.GetInstance().Player);
		InitTree();
		// The level id modulo 100 is the floor number. For example, id 2015 gives floor 15.
		SetTreeCurrentFloor(mController.currentLevelTable.id % 100);
		SortTreeParts();
		InitCloud();
		InitFloatStone();
		// Friend markers need the tree to exist, because SetFriendData looks up points in
		// treeImgList.
		mController.GetFriendsData();
		
		InitGoldRoom();
		
		helpPageBtn.onClick.AddListener(()=> {
			LogicUIHelpPage logic = new LogicUIHelpPage();
			logic.SetText(LocalizationManager.GetInstance().GetString("${HELP_BUTTON_TOWER}"));
			LegendRoot.GetInstance().ActiveObj(logic);
		});
		
		LegendRoot.GetInstance().PopHelpWithImage(2);
	}

	//将所有树拼图的阴影排在底部
	void SortTreeParts()
	{
		// Each part is moved to the front of the sibling list in turn, so the list ends up
		// reversed and lower parts are drawn over higher ones.
		for (int i = 0; i < treeImgList.Count; i++) {
			treeImgList[i].imgObj.transform.SetAsFirstSibling();
			
		}

		// This is done last so the background is drawn behind every tree part.
		bgTF.SetAsFirstSibling();
	}
	
	//金库
	void InitGoldRoom()
	{
		// The gold room reward comes from the type 2 table row one sequence back. On the first
		// sequence there is no such row, so the start button is hidden.
		if (mController.currentLevelTable.sequence > 1) {
			TXTlevelinfinity table = LevelInfinityReader.GetInstance().GetTableBySeqAndType(mController.currentLevelTable.sequence - 1, 2);
			goldRoomPrizeTxt.text = table.money+"";
		}
		else {
		
			goldRoomStartBtn.SetActive(false);
		}
	}
	
	
	//初始化云
	void InitCloud()
	{
		// Creates 25 clouds with random x positions and random values from 1 to 9 passed to Init.
		for (int i = 0; i < 25; i++) {
			GameObject cloudObj=Util3D.CreatePrefabGameObject("UI/Infinity/cloudTemp");
			// The term (i+1)%11 cycles through bands 1 to 10 and then 0, each a tenth of the
			// background height. For example, i=9 gives band 10, near the top, and i=10 gives band
			// 0. Each cloud is then jittered by up to 100.
			Vector2 pos=new Vector2(Random.Range(-100,UnityEngine.Screen.width-300),((bgTF as RectTransform).sizeDelta.y/10) * ((i+1) % 11) - 100 +Random.Range(-100,100));
			cloudObj.GetComponent<InfinityCloud>().Init(Random.Range(1,10),cloudParent,pos);
		}
	}
	
	//初始化树
	void InitTree()
	{
		int levelCount = 1;
		
		List<TreePartImg.ImgType> imgTypes=new List<TreePartImg.ImgType>();
		// The list is one Bottom part, 15 LowTwoFloor1 parts and two LowTwoFloor2 parts, 18 parts
		// in all.
		imgTypes.Add(TreePartImg.ImgType.Bottom);
		for (int i = 0; i < 15; i++) {
			
			imgTypes.Add(TreePartImg.ImgType.LowTwoFloor1);
		}
		imgTypes.Add(TreePartImg.ImgType.LowTwoFloor2);
		imgTypes.Add(TreePartImg.ImgType.LowTwoFloor2);

		levelCount = 61;
		
		// SetObj receives the previous part's type so that each part can join the one below it.
		// The first part has no predecessor, so it gets its own type twice, and it also gets no
		// light points.
		for (int i = 0; i < imgTypes.Count; i++) {
			
			TreePartImg treePart=new TreePartImg(imgTypes[i]);
			treeImgList.Add(treePart);
			if (i > 0) {
				treeImgList[i].SetObj(levelsParent.transform,treeImgList[i-1].imgType,treeImgList[i].imgType);
				SetLightPoints(treeImgList[i].imgObj);
			}
			else {
				treeImgList[i].SetObj(levelsParent.transform,treeImgList[i].imgType,treeImgList[i].imgType);
			}

		}

		// Floor numbers are given in list order across every point of every part, starting at 1.
		// OnFloor later reads these numbers back.
		int floorIndex = 1;
		for (int i = 0; i < treeImgList.Count; i++) {

			for (int j = 0; j < treeImgList[i].treePoints.Count; j++) {
				GameObject floorTextObj=new GameObject();
				Text floorText=floorTextObj.AddComponent<Text>();
				IconHelper.SetText(floorText);
				// The localized label is formatted with the floor number and placed 60 units below
				// its point.
				floorText.text = LocalizationManager.GetInstance().GetString("${TOWER_ADDTIONAL_DESC_4}",floorIndex);
				floorText.fontSize = 18;
				floorText.color=new Color(255f/255,231f/255,69f/255);
				floorText.alignment=TextAnchor.MiddleCenter;
				floorTextObj.transform.parent = treeImgList[i].imgObj.transform;
				
				(floorTextObj.transform as RectTransform).anchoredPosition = treeImgList[i].treePoints[j].pos -
				                                                             new Vector2(0,60);
				floorTextObj.transform.localScale = Vector3.one;
				floorTextObj.AddComponent<Outline>();
				Shadow shadow=floorTextObj.AddComponent<Shadow>();
				shadow.effectDistance=new Vector2(2,-2);
				treeImgList[i].treePoints[j].floorIndex = floorIndex;
				floorIndex++;
			}
		}
		
		// The top cloud is attached to the second-to-last part, so it scrolls with the tree.
		topCloud.transform.SetParent(treeImgList[treeImgList.Count-2].imgObj.transform);
		topCloud.transform.localPosition = new Vector3(900,120,0);
		// This is added so that closing the effects also hides the current floor marker.
		effectObjs.Add(currentLevelEffect);
		
	}
	
	/// <summary>
	/// Destroys the tree parts, everything under cloudParent (clouds and stones), the scene image
	/// and the background, then drops the references. After this call, nothing that walks
	/// treeImgList or scrolls may run again.
	/// </summary>
	public void ClearSomething()
	{
		for (int i = 0; i < treeImgList.Count; i++) {
			Destroy(treeImgList[i].imgObj);
			treeImgList[i].imgObj = null;
		}
		treeImgList.Clear();
		treeImgList = null;
		
		// Destroy is deferred to the end of the frame, so childCount does not shrink during this
		// loop and every index stays valid.
		for (int i = 0; i < cloudParent.childCount; i++) {
			Destroy(cloudParent.GetChild(i).gameObject);
		}
		cloudParent = null;
		
		Destroy(sceneImg.gameObject);
		sceneImg = null;
		
		Destroy(bgTF.gameObject);
		bgTF = null;
		
		// Asks Unity to release assets that no loaded object still references.
		Resources.UnloadUnusedAssets();
	}
	
	//初始化浮空石头
	void InitFloatStone()
	{
		// Creates 20 stones in five groups of four. Each group's stones get a random value from a
		// different range, and the last Init argument is 0, half or all of cloudParent's child
		// count as read at that call.
		GameObject[] stoneTemps=new GameObject[20];
		for (int i = 0; i < 20; i++) {
			stoneTemps[i]=Util3D.CreatePrefabGameObject("UI/Infinity/stoneTemp");
		}
		
		for (int i = 0; i < 5; i++) {
			stoneTemps[i * 4].GetComponent<InfinityStone>().Init(i, Random.Range(1, 5), cloudParent, 0);
			stoneTemps[i * 4 + 1].GetComponent<InfinityStone>().Init(i, Random.Range(5, 9), cloudParent, 0);
			stoneTemps[i * 4 + 2].GetComponent<InfinityStone>().Init(i, Random.Range(16, 20), cloudParent,
				cloudParent.childCount/2);
			stoneTemps[i * 4 + 3].GetComponent<InfinityStone>().Init(i, Random.Range(21, 23), cloudParent,
				cloudParent.childCount);
		}
	}

	//设置树阶梯的光点
	void SetLightPoints(GameObject obj)
	{
		// Four light points are cloned from the templates, enabled, placed at fixed local
		// positions on the part and registered in effectObjs.
		GameObject point1 = GameObject.Instantiate(lightPoint[0]) as GameObject;
		GameObject point2 = GameObject.Instantiate(lightPoint[1]) as GameObject;
		GameObject point3 = GameObject.Instantiate(lightPoint[2]) as GameObject;
		GameObject point4 = GameObject.Instantiate(lightPoint[3]) as GameObject;
		
		point1.SetActive(true);
		point2.SetActive(true);
		point3.SetActive(true);
		point4.SetActive(true);
		
		point1.transform.parent = obj.transform;
		point2.transform.parent = obj.transform;
		point3.transform.parent = obj.transform;
		point4.transform.parent = obj.transform;
		
		
		point1.transform.localPosition = new Vector3(-117,-94,0);
		point2.transform.localPosition = new Vector3(111,-14,0);
		
		point3.transform.localPosition = new Vector3(-126.5f,65,0);
		point4.transform.localPosition = new Vector3(114.5f,125.5f,0);
		
		point1.transform.localScale = Vector3.one;
		point2.transform.localScale = Vector3.one;
		point3.transform.localScale = Vector3.one;
		point4.transform.localScale = Vector3.one;
		
		effectObjs.Add(point1);
		effectObjs.Add(point2);
		effectObjs.Add(point3);
		effectObjs.Add(point4);
	}


	//设置到当前第几层
	void SetTreeCurrentFloor(int index)
	{
		// Resolves the floor to a part and point, stores them as the current position, and scrolls
		// so that point sits a quarter of the root height above where the first part would be.
		int imgIndex = 0, leafIndex = 0;
		GetTreeAndLeafIndex(index, ref imgIndex, ref leafIndex);
		currentTreeIndex = imgIndex;
		currentLeafIndex = leafIndex;
		
		RectTransform treePartRect=treeImgList[imgIndex].imgObj.transform as RectTransform;
		// Example: with the part at y 800, the point at y 100, the first part at y 0 and a root
		// height of 1080, the offset is -(900) + 270 = -630.
		levelsDeltaY = -(treePartRect.anchoredPosition.y + treeImgList[imgIndex].treePoints[leafIndex].pos.y-
			(treeImgList[0].imgObj.transform as RectTransform).anchoredPosition.y)+(((transform.root as RectTransform).sizeDelta.y)/4f);
		// The offset is in levelsParent's unscaled units, so it is multiplied by its scale and
		// then animated over 5 frames.
		StartCoroutine(AutoScrollDestination(levelsDeltaY*levelsParent.transform.localScale.y,5));
		
		
		currentLevelEffect.transform.parent = treeImgList[imgIndex].imgObj.transform;
		currentLevelEffect.transform.localPosition =
			treeImgList[imgIndex].treePoints[leafIndex].pos;
		currentLevelEffect.transform.localScale=Vector3.one;
		// Turning the effect off and on again re-runs its enable logic at the new spot, but only
		// while effects are not closed.
		if (isCurrentLevelEffectEnable == true) {
			currentLevelEffect.SetActive(false);
			currentLevelEffect.SetActive(true);	
		}
	}

	//计算树层数和所在树左数第几个楼层序号
	void GetTreeAndLeafIndex(int index, ref int imgIndex, ref int leafIndex)
	{
		//数据表总层数
		int levelNum = LevelInfinityReader.GetInstance().GetTableDic().Count;
		
		// The count starts at 1 so that floors are 1-based. Bottom parts add no slots, two-floor
		// types add 2, four-floor types add 4, and the connector types add 6 or 8.
		int allLeafCount = 1;
		//计算树层数和楼层序号
		for (int i = 0; i < treeImgList.Count; i++) {
			// With the list built by InitTree, the count reaches 1+60+4 = 65, so floors 1 to 64
			// resolve. For any other index, imgIndex and leafIndex keep the values passed in.
			switch (treeImgList[i].imgType) {
				case TreePartImg.ImgType.LowTwoFloor2:
				case TreePartImg.ImgType.LowTwoFloor3:
				case TreePartImg.ImgType.MediumTwoFloor1:
				case TreePartImg.ImgType.MediumTwoFloor2:
				case TreePartImg.ImgType.MediumTwoFloor3:
				case TreePartImg.ImgType.HighTwoFloor1:
				case TreePartImg.ImgType.HighTwoFloor2:
				case TreePartImg.ImgType.HighTwoFloor3:
					allLeafCount += 2;
					break;
				case TreePartImg.ImgType.LowTwoFloor1:
				case TreePartImg.ImgType.LowConnect1_2:
				case TreePartImg.ImgType.LowConnect2_3:
				case TreePartImg.ImgType.LowConnect3_1:
				case TreePartImg.ImgType.MediumConnect1_2:
				case TreePartImg.ImgType.MediumConnect2_3:
				case TreePartImg.ImgType.HighTwoFloor1_2:
				case TreePartImg.ImgType.HighTwoFloor2_3:
					allLeafCount += 4;
					break;
				case TreePartImg.ImgType.MediumHighConnect:
					allLeafCount += 6;
					break;
				case TreePartImg.ImgType.LowMediumConnect:
					allLeafCount +=8 ;
					break;
			}
			// The first part whose running total passes the index holds the floor, counted back
			// from its last point. Example: for index 4, part 1 brings the total to 5 and
			// leafIndex = Count-1-0, which is 3 when the part has four points. For index 5, part 2
			// (total 9) gives Count-1-3, which is 0.
			if (allLeafCount > index) {
				imgIndex = i;
				leafIndex = treeImgList[i].treePoints.Count - 1 - (allLeafCount -1 - index);
				break;
			}
		}
	}
	
	//设置角色头像
	void SetHead(int imgIndex, int leafIndex,CharacterData chardata)
	{
		// Places a copy of the self icon at the point, filling child 0 with the character icon,
		// child 1 with the player's name and child 2 with a localized level prefix plus the level.
		GameObject selfHead = GameObject.Instantiate(selfCharIcon) as GameObject;
		RectTransform imgTf=treeImgList[imgIndex].imgObj.transform as RectTransform;
		
		selfHead.SetActive(true);
		selfHead.gameObject.transform.parent=treeImgList[imgIndex].imgObj.transform;
		selfHead.transform.localScale = new Vector3(0.75f,0.75f,0.75f);
		
		
		
		selfHead.transform
			.GetChild(0)
			.GetComponent<ComIcon>()
			.SetupIcon(LegendCircleCharIcon.Create(chardata));
		selfHead.transform
			.GetChild(1)
			.GetComponent<Text>()
			.text=GameData.GetInstance().Player.name;
		
		selfHead.transform
			.GetChild(2)
			.GetComponent<Text>()
			.text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}")+ GameData.GetInstance().Player.lv;
		
		(selfHead.transform as RectTransform).anchoredPosition=treeImgList[imgIndex].treePoints[leafIndex].pos;
	}
	
	//设置好友头像
	void SetFriendHead(int ind,int imgIndex, int leafIndex, List<PFriend> friendList)
	{
		// The player's own floor (ind is 0-based, hence id%100 - 1) gets one extra slot for the
		// player's own head.
		int girdCount = friendList.Count;
		if (ind == mController.currentLevelTable.id % 100 - 1) {
			girdCount++;
		}
		GameObject[] icons=new GameObject[girdCount];

		//作为中心点
		GameObject floorBtnObj=new GameObject();
		// An invisible Image acts as the click target and centre. Storing it as floorBtn is what
		// lets OnFloor match a click back to its floor number.
		floorBtnObj.transform.parent=treeImgList[imgIndex].imgObj.transform;
		Image image= floorBtnObj.AddComponent<Image>();
		image.color=new Color(0,0,0,0);
		(floorBtnObj.transform as RectTransform).localPosition=treeImgList[imgIndex].treePoints[leafIndex].pos;
		treeImgList[imgIndex].treePoints[leafIndex].floorBtn = floorBtnObj;
		floorBtnObj.transform.localScale=Vector3.one;
		AddBtnDelegateEvent(floorBtnObj,OnFloor);
		
		// The player's head, when present, takes slot 0, and friends follow from iconIndex.
		int iconIndex = 0;
		//所在楼层的为自己的头像
		if (ind == mController.currentLevelTable.id % 100 - 1) {
			
			GameObject initHeadObj =
				GameObject.Instantiate(selfCharIcon) as GameObject;
			initHeadObj.gameObject.transform.parent = floorBtnObj.transform;
			initHeadObj.SetActive(true);
			initHeadObj.transform.localScale = new Vector3(1, 1, 1);
				
			// The icon shows the character picked by volunteerId through GetLeaderCharacterId,
			// with long-press details turned off.
			IconView iv = LegendCircleCharIcon.Create(GetLeaderCharacterId());
			(iv as LegendCircleCharIcon).enableLongTouchForDetail = false;
			initHeadObj.transform.GetChild(0).GetComponent<ComIcon>()
				.SetupIcon(iv);
			
			initHeadObj.transform.GetChild(1).GetComponentInChildren<Text>().text =
				GameData.GetInstance().Player.name;
			(initHeadObj.transform as RectTransform).anchoredPosition = Vector3.zero;
			icons[0] = initHeadObj;
			iconIndex++;
			
			// Child 3 of the player's head is registered as an effect, while friends have theirs
			// hidden below.
			effectObjs.Add(initHeadObj.transform.GetChild(3).gameObject);
		}

		for (int i = 0; i < friendList.Count; i++) {
			
			GameObject friendHeadObj=
				GameObject.Instantiate(selfCharIcon) as GameObject;
			friendHeadObj.gameObject.transform.parent=floorBtnObj.transform;
			friendHeadObj.SetActive(true);
			friendHeadObj.transform.localScale=new Vector3(1,1,1);
			
			
			IconView iv = LegendCircleCharIcon.Create(new CharacterData(friendList[i].friendPortrait,1,CharacterOwnership.Self,0,null,false));
			(iv as LegendCircleCharIcon).enableLongTouchForDetail = false;
			friendHeadObj.transform.GetChild(0).GetComponent<ComIcon>()
				.SetupIcon(iv);
			
			friendHeadObj.transform.GetChild(1).GetComponentInChildren<Text>().text =
				friendList[i].friendName;
			friendHeadObj.transform.GetChild(3).gameObject.SetActive(false);
			
			(friendHeadObj.transform as RectTransform).anchoredPosition=Vector3.zero;
			
			// Friends start after the player's slot. Example: with two friends on the player's
			// floor, they go into slots 1 and 2 of a 3-slot array.
			icons[iconIndex + i] = friendHeadObj;
		}
		
		// TestDragger lays out the heads with a width of 60 per icon, using the shared curves.
		// Clicks start disabled and are enabled only while an icon is held.
		TestDragger testDragger= floorBtnObj.AddComponent<TestDragger>();
		testDragger.maxWidth = 60 * girdCount;
		testDragger.postionCurve = posCurve;
		testDragger.scaleCurve = scaleCurve;
		
		testDragger.isFirst = true;
		testDragger.SetData(icons);
		testDragger.couldClicked = false;
		
		// Each head gets press, release and click handlers. The click is forwarded to the centre
		// object, so a head selects its floor.
		for (int i = 0; i < icons.Length; i++) {
			AddBtnDownDelegateEvent(icons[i],DownFriendIcon);
			AddBtnUpDelegateEvent(icons[i],UpFriendIcon);
			AddBtnDelegateEvent(icons[i], OnFriendIcon);
		}
	}
	
	/// <summary>
	/// The press flag makes Update ignore the pointer until release, so dragging through heads does
	/// not also scroll the tree.
	/// </summary>
	public void DownFriendIcon(GameObject obj)
	{
		isFriendIconClicked = true;
		obj.transform.parent.GetComponent<TestDragger>().couldClicked = true;
	}
	
	public void UpFriendIcon(GameObject obj)
	{
		obj.transform.parent.GetComponent<TestDragger>().couldClicked = false;
	}
	
	public void OnFriendIcon(GameObject obj)
	{
		// The head's parent is the floor's centre object, which is the floorBtn that OnFloor
		// searches for.
		OnFloor(obj.transform.parent.gameObject);
	}

	//设置空基地
	void SetBase(int imgIndex, int leafIndex)
	{
		// A floor with no friends and no player gets a crystal, which is itself the floorBtn for
		// that point.
		GameObject baseObj = GameObject.Instantiate(crystalObj) as GameObject;
		
		baseObj.transform.parent = treeImgList[imgIndex].imgObj.transform;
		baseObj.transform.localScale = new Vector3(0.9f, 0.9f, 1);
		
		RectTransform treePointRect=baseObj.transform as RectTransform;
		treePointRect.anchoredPosition =treeImgList[imgIndex].treePoints[leafIndex].pos;
		
		treeImgList[imgIndex].treePoints[leafIndex].floorBtn = baseObj;
		
		
		
		baseObj.SetActive(true);
		AddBtnDelegateEvent(baseObj,OnFloor);
		
		// Child 0 is enabled after a random delay of 0.1 to 1.5 seconds. The coroutine runs on
		// LegendRoot's instance rather than on this one.
		LegendRoot.GetInstance()
			.StartCoroutine(WaitSecondsActive(baseObj.transform.GetChild(0).gameObject,
				Random.RandomRange(0.1f, 1.5f)));
		effectObjs.Add(baseObj.transform.GetChild(0).gameObject);
	}
	
	/// <summary>
	/// Waits the given seconds, then enables the object.
	/// </summary>
	IEnumerator WaitSecondsActive(GameObject obj,float time)
	{
		yield return new WaitForSeconds(time);
		obj.SetActive(true);
		
	}
	
	//分配好友数据
	public void SetFriendData(List<PFriend> friendList)
	{
		
		// Buckets are cleared on every call, so calling this again rebuilds the buckets from
		// scratch.
		for (int i = 0; i < friendsInTrees.Length; i++) {
			friendsInTrees[i] = new List<PFriend>();
			friendNumInTrees[i] = 0;
		}
		
		// Only entries with friendRelation set are placed. A friend with level id 0 is put on
		// floor 1.
		for (int i = 0; i < friendList.Count; i++) {
			if (friendList[i].friendRelation) {
				if (friendList[i].infinityLevelId != 0) {
					// Example: a level id of 2015 goes to bucket 14, which is floor 15.
					friendsInTrees[friendList[i].infinityLevelId % 100 - 1].Add(friendList[i]);
				}
				else {
					friendsInTrees[0].Add(friendList[i]);
				}
				
			}
		}
		
		// Every one of the 60 floors gets a marker. The floor number i+1 is resolved to its part
		// and point first.
		for (int i = 0; i < friendsInTrees.Length; i++) {
			
			int imgIndex = 0, leafIndex = 0;
			
			
			GetTreeAndLeafIndex(i + 1, ref imgIndex, ref leafIndex);
			// Here the player's floor is judged by currentFloor. It gets heads even without
			// friends, so the player's own icon appears there.
			if (friendsInTrees[i].Count == 0 && i != mController.currentFloor - 1) {
				
				SetBase(imgIndex, leafIndex);
			}
			else {
				SetFriendHead(i,imgIndex, leafIndex, friendsInTrees[i]);
			}
			
		}
	}
	
	CharacterData GetLeaderCharacterId()
	{
		// Builds the player's icon data from the character whose id is the fight data's
		// volunteerId.
		PCharacter tempCharacter = GameData.GetInstance().GetCharacterByID(GameData.GetInstance().Player.playerFight.volunteerId);
		
		return  new CharacterData(tempCharacter, CharacterOwnership.Self,null);
	}

	int GetLeaderId()
	{
		// Returns the leader of the formation matching lastBattleFormationId, otherwise the first
		// formation's leader, or -1 when there are no formations.
		for (int i = 0; i < GameData.GetInstance().Player.playerFight.battleFormation.Count; i++) {
			if (GameData.GetInstance().Player.playerFight.battleFormation[i].id ==
			    GameData.GetInstance().Player.playerFight.lastBattleFormationId) {
				return GameData.GetInstance().Player.playerFight.battleFormation[i].leader;
			}
		}
		if (GameData.GetInstance().Player.playerFight.battleFormation.Count > 0) {
			return GameData.GetInstance().Player.playerFight.battleFormation[0].leader;
		}
		
		return -1;
	}
	
	
	public void RefreshUI(PPlayer player)
	{
		
		// Energy is shown as "current/max", where max comes from the energy formula applied to the
		// player level.
		enegyText.text =string.Empty+ player.playerFight.energy+"/"+GFormula.runFormula(ConstantData.Frm_Energy,new double[]{GameData.GetInstance().playerLv});
		
		ironText.text = string.Empty + player.iron;

		Debug.Log("已经打了："+GameData.GetInstance().Player.playerFight.infinityCount);

		// This is the number of keys currently held, as reported by TicketsRecover.
		int keyNum = TicketsRecover.GetInfinityTimes();
		
		int alreadyKillCount = 0;
		

		// The stored loss count applies only when the level last lost is the current level.
		// Otherwise it stays 0.
		if (mController.currentLevelTable.id ==
		    GameData.GetInstance().Player.playerFight.infinityLastLoseId) {
			alreadyKillCount =
				GameData.GetInstance().Player.playerFight.infinityLastLoseCount;

		}
		
		// The formula's value is in thousandths. For example, a value of 150 shows "85.00%".
		double surplusPercent = (1 - (GFormula.runIntFormula(ConstantData.Frm_InfinityDiffDecrease,new int[]{alreadyKillCount})+0f)/1000)*100;

		surplusTimesText.text = LocalizationManager.GetInstance().GetString("${TOWER_ADDTIONAL_DESC_1}") +"  <color=#f73a2fff>"+surplusPercent.ToString("0.00")+"%"+"</color>";

		keyTimes.text = keyNum + string.Empty;
		
		//如果所有楼层都打完
		if (mController.isOver) {
			// Once every floor is cleared, the battle handler is removed and the button is tinted
			// grey.
			RemoveBtnDelegateEvent(battleBtn.gameObject, OnBattle);
			battleBtn.gameObject.GetComponent<Image>().color=Color.gray;
		}
		
		
		// The scene image is picked in blocks of 20 ids. For example, 2001 to 2020 keep the
		// default, 2021 to 2040 use scene2, and 2041 to 2060 use scene3.
		switch ((mController.currentLevelTable.id - 2000-1)/20) {
			case 0://第一棵树
				break;
			case 1://第二棵树画面替换
				PNGs.SetImage(sceneImg,"scene2");
				break;
			case 2://第三棵树画面替换
				PNGs.SetImage(sceneImg,"scene3");
				break;
		}
	}


	
	void Update()
	{
		// Formats the remaining seconds as hh:mm:ss. For example, 3725 shows 01:02:05.
		int totalSecond = TicketsRecover.GetInfinityRecoveryTotalSeconds();
		recoveryTimeText.text = ((totalSecond / 3600).ToString().PadLeft(2, '0') + ":" + (totalSecond % 3600 / 60).ToString().PadLeft(2, '0') + ":" + (totalSecond % 3600 % 60).ToString().PadLeft(2, '0'));

		// A larger value than last frame means the countdown has restarted, so the key count and
		// labels are refreshed.
		if (lastSeconds < totalSecond) {

			RefreshUI(GameData.GetInstance().Player);
		}


		lastSeconds = totalSecond;
		
		
		
		// Everything below is pointer scrolling, which is skipped while effects are closed or a
		// friend head is being held.
		if (isDontClick) {
			return;
		}
		
		// The release that ends a head press only clears the flag, so it does not start a fling.
		if (Input.GetMouseButtonUp(0) && isFriendIconClicked) {
			isFriendIconClicked = false;
			return;
		}
		if (isFriendIconClicked) {
			return;
		}
		// A new press clears old samples and stops any running fling.
		if (Input.GetMouseButtonDown(0)) {
			deltaYList.Clear();
			lastPos = Input.mousePosition;
			
			isSmoothMove = false;
		}
		if (Input.GetMouseButton(0)) {

			
			// The per-frame pointer movement is recorded even when the bound check below refuses
			// to move.
			deltaY = Input.mousePosition.y - lastPos.y;
			deltaYList.Add(deltaY);
			
			lastPos = Input.mousePosition;

			// The lower scroll bound is the view that centres point 3 of the third-from-last part.
			// This is the same formula as SetTreeCurrentFloor, already scaled. The upper bound is
			// 0.
			RectTransform treePartRect=treeImgList[treeImgList.Count-3].imgObj.transform as RectTransform;
			levelsDeltaY = (-(treePartRect.anchoredPosition.y + treeImgList[treeImgList.Count-3].treePoints[3].pos.y-
				(treeImgList[0].imgObj.transform as RectTransform).anchoredPosition.y)+(((transform.root as RectTransform).sizeDelta.y)/4f))*
			               levelsParent.transform.localScale.y;
			
			
			float afterScrollY = (levelsParent.transform as RectTransform).anchoredPosition.y+deltaY;
			// A frame whose move would leave the range from levelsDeltaY to 0 is skipped entirely,
			// not clamped.
			if (afterScrollY > 0 || afterScrollY < levelsDeltaY) {
				return;
			}
			ScrollY(deltaY);
		}
		
		if (Input.GetMouseButtonUp(0)) {
			isFriendIconClicked = false;
			smoothMoveSpeed = 0;
			for (int i = 0; i < deltaYList.Count; i++) {
				smoothMoveSpeed += deltaYList[i];
			}
			// The average per-frame movement of the drag becomes the starting fling speed.
			// Example: samples of 10, 20 and 30 give 20.
			smoothMoveSpeed /= deltaYList.Count;
			originalSmoothSpeed = smoothMoveSpeed;
			// Resistance takes the fling's sign, so subtracting it each frame always slows the
			// fling toward zero.
			if (smoothMoveSpeed < 0) {

				resistanceSpeed = -Mathf.Abs(resistanceSpeed);
			}
			else {

				resistanceSpeed = Mathf.Abs(resistanceSpeed);
			}
			isSmoothMove = true;

		}
		
		if (isSmoothMove) {
			smoothMoveSpeed -= resistanceSpeed;
			// The fling ends when its speed reaches or crosses zero. The direction is then
			// recorded from the resistance sign.
			if (resistanceSpeed < 0 && smoothMoveSpeed >= 0 || resistanceSpeed > 0 && smoothMoveSpeed <= 0) {
				isSmoothMove = false;
				if (resistanceSpeed < 0) {
					ScrollDirection = true;
				}
				else {
					ScrollDirection = false;
				}

				// Only a fling that actually moved snaps to a floor.
				if (Mathf.Abs(originalSmoothSpeed) != 0) {
					AutoSetFloor();
				}
				return;
			}
			
			RectTransform treePartRect=treeImgList[treeImgList.Count-3].imgObj.transform as RectTransform;
			
			levelsDeltaY = (-(treePartRect.anchoredPosition.y + treeImgList[treeImgList.Count-3].treePoints[3].pos.y-
				(treeImgList[0].imgObj.transform as RectTransform).anchoredPosition.y)+(((transform.root as RectTransform).sizeDelta.y)/4f))*
				levelsParent.transform.localScale.y;
			
			// The same out-of-range skip as during a drag applies here. The speed still decays on
			// skipped frames, so the fling still ends.
			float afterScrollY = (levelsParent.transform as RectTransform).anchoredPosition.y+smoothMoveSpeed;
			if (afterScrollY > 0 || afterScrollY < levelsDeltaY) {
				return;
			}
			ScrollY(smoothMoveSpeed);
		}
	}
	
	//滚动
	void ScrollY(float delta)
	{
		// The scroll is scaled by scrollRate, and the background is offset by delta times (bgRate
		// - 1). When bgTF sits under levelsParent, it therefore travels only delta times bgRate on
		// screen. Example: with a delta of 10, a scrollRate of 0.8 and a bgRate of 0.5, the tree
		// moves 8 and the background is offset by -4.
		delta *= scrollRate;
		(levelsParent.transform as RectTransform).anchoredPosition += new Vector2(0, delta);
		
		(bgTF as RectTransform).anchoredPosition +=new Vector2(0,-delta+delta*bgRate);
	}
	
	private IEnumerator AutoScrollDestination(float destinationVec,int frameNum)
	{
		// Splits the remaining distance into equal per-frame steps. Example: -500 over 5 frames
		// gives -100 a frame, with the background following at the same parallax as ScrollY.
		float allY = destinationVec - (levelsParent.transform as RectTransform).anchoredPosition.y;
		float deltaY = allY / frameNum;
		while (frameNum > 0) {
			(levelsParent.transform as RectTransform).anchoredPosition =
				new Vector2((levelsParent.transform as RectTransform).anchoredPosition.x,
					(levelsParent.transform as RectTransform).anchoredPosition.y + deltaY);
			(bgTF as RectTransform).anchoredPosition +=new Vector2(0,-deltaY+deltaY*bgRate);
			frameNum--;
			yield return 0;
		}
	}

	//初始化奖励物品
	void InitPrize(int floorIndex,int floorType=1)
	{
		// Fills the title and prize slots for a floor, and enables battle only when that floor is
		// the current, unfinished sequence.
		currentLevel.text = LocalizationManager.GetInstance().GetString("${TOWER_LEVEL_NAME_1}",floorIndex);
		
		// The handler is always removed first so that repeated calls never register OnBattle
		// twice.
		RemoveBtnDelegateEvent(battleBtn.gameObject, OnBattle);
		
		if (floorIndex == mController.currentLevelTable.sequence && !mController.isOver) {
			
			
			battleBtn.image.material = null;
			// The sprite is re-set by its own name with the default material, which undoes any
			// earlier grey material.
			PNGs.SetImage(battleBtn.image, battleBtn.image.sprite.name);
			
			Image btnIcon=battleBtn.transform.GetChild(1).GetComponent<Image>();
			btnIcon.material=null;
			PNGs.SetImage(btnIcon,btnIcon.sprite.name);
			
			AddBtnDelegateEvent(battleBtn.gameObject, OnBattle);
		} else {
			// Other floors keep the same sprites but get the grey material, with no click handler.
			PNGs.SetImage(battleBtn.image, battleBtn.image.sprite.name,"UI/Default Grey");
			Image btnIcon=battleBtn.transform.GetChild(1).GetComponent<Image>();
			PNGs.SetImage(btnIcon,btnIcon.sprite.name,"UI/Default Grey");
			
				
			
		}
		// DestroyImmediate removes children at once, so childCount falls and the loop ends.
		while (prizeParent.transform.childCount > 0) {
			GameObject.DestroyImmediate(prizeParent.transform.GetChild(0).gameObject);
		}
		
		TXTlevelinfinity currentTable;
		// Type 1 rows are looked up by the floor's own sequence, and other types (the gold room)
		// by the previous sequence.
		if (floorType == 1) {
			 currentTable = LevelInfinityReader.GetInstance().GetTableBySeqAndType(floorIndex,floorType);
		}
		else {
			currentTable = LevelInfinityReader.GetInstance().GetTableBySeqAndType(floorIndex-1,floorType);
		}
		
		PItem[] items = new PItem[4];

		for (int i = 0; i < 6; i++) {
			
			prizes[i]=GameObject.Instantiate(prizePrefab) as GameObject;

			prizes[i].transform.parent = prizeParent.transform;
			prizes[i].transform.localScale = Vector3.one;
		}
		
		// An item id of 0 marks an empty slot, which is hidden. Filled slots become entries of the
		// items array.
		if (currentTable.item1 != 0) {
			
			items[0] = new PItem();
			items[0].itemId = currentTable.item1;
			items[0].num = currentTable.item_num1;
		} else {
			prizes[0].SetActive(false);
		}
		if (currentTable.item2 != 0) {
			items[1] = new PItem();
			items[1].itemId = currentTable.item2;
			items[1].num = currentTable.item_num2;
		} else {
			prizes[1].SetActive(false);
		}
		if (currentTable.item3 != 0) {
			items[2] = new PItem();
			items[2].itemId = currentTable.item3;
			items[2].num = currentTable.item_num3;
			
		} else {
			prizes[2].SetActive(false);
		}
		if (currentTable.item4 != 0) {
			items[3] = new PItem();
			items[3].itemId = currentTable.item4;
			items[3].num = currentTable.item_num4;
		} else {
			prizes[3].SetActive(false);
		}
		// Filled item slots get an icon plus a white count badge moved down by 4. Empty ones get a
		// blank grid icon.
		for (int i = 0; i < 4; i++) {
			if (items[i] != null) {
				prizes[i].GetComponent<ComIcon>()
					.SetupIcon(LegendItemIcon.Create((IItemData)BaseTxtItemData.Create(items[i].itemId, items[i].num),false));
				prizes[i].GetComponent<ComIcon>().AddSubView("Num",new LegendSubNumIcon(items[i].num,"FFFFFFFF"));
				(prizes[i].transform.Find("NumValue") as RectTransform).anchoredPosition = new Vector2(0, -4);
				prizes[i].transform.localScale = new Vector3(0.7f,0.7f,0.7f);
			}
			else {
				prizes[i].transform.localScale = new Vector3(0.7f,0.7f,0.7f);
				prizes[i].GetComponent<ComIcon>().SetupIcon(new LegendItemGridIcon());
			}
		}
		// Money and mithril each use a fixed slot, hidden when the table amount is not positive.
		// Their badge is the last child added.
		if (currentTable.money > 0) {
			prizes[4].GetComponent<ComIcon>().SetupIcon(LegendItemIcon.Create((IItemData)new MoneyData(currentTable.money),false));
			prizes[4].GetComponent<ComIcon>().AddSubView("Num",new LegendSubNumIcon(currentTable.money,"FFFFFFFF"));
			(prizes[4].transform.GetChild(prizes[4].transform.childCount-1).transform as RectTransform).anchoredPosition=new Vector2(0,-4);
			prizes[4].transform.localScale = new Vector3(0.7f,0.7f,0.7f);
			
		}
		else {
			prizes[4].SetActive(false);
		}
		if (currentTable.mithril > 0) {
			prizes[5].GetComponent<ComIcon>().SetupIcon(LegendItemIcon.Create((IItemData)new GemData(currentTable.mithril),false));
			prizes[5].GetComponent<ComIcon>().AddSubView("Num",new LegendSubNumIcon(currentTable.mithril,"FFFFFFFF"));
			(prizes[5].transform.GetChild(prizes[5].transform.childCount-1).transform as RectTransform).anchoredPosition=new Vector2(0,-4);
			prizes[5].transform.localScale = new Vector3(0.7f,0.7f,0.7f);
		}
		else {
			prizes[5].SetActive(false);
		}
	}
	

	//初始化怪物信息
	void InitEnemy(int floorIndex,int floorType = 1)
	{
		double diffRate;
		// Difficulty is reduced only for the player's own floor after a loss on the current level,
		// and the percentage label is shown only there.
		if (floorIndex != mController.currentFloor) {
			surplusTimesText.gameObject.SetActive(false);
			diffRate = 1;
		}
		else {
			surplusTimesText.gameObject.SetActive(true);
			if (GameData.GetInstance().Player.playerFight.infinityLastLoseId ==
			    mController.currentLevelTable.id) {
				// Same thousandths scale as in RefreshUI. For example, 200 gives a rate of 0.8.
				diffRate = 1 - GFormula.runFormula(ConstantData.Frm_InfinityDiffDecrease,
					new double[] {GameData.GetInstance().Player.playerFight.infinityLastLoseCount}) /
				           1000.0;
			}
			else {
				diffRate = 1;
			}
		}
		
		int enemysAllBattlePoint=0;

		TXTlevelinfinity currentTable;
		if (floorType == 1) {
			currentTable = LevelInfinityReader.GetInstance().GetTableBySeqAndType(floorIndex,floorType);
		}
		else {
			currentTable = LevelInfinityReader.GetInstance().GetTableBySeqAndType(floorIndex-1,floorType);
		}


		// All six slots are first reset to blank with child 0 hidden, so enemies from a previously
		// viewed floor do not linger.
		for (int i = 0; i < 6; i++) {
			enemys[i].GetComponent<ComIcon>().SetupIcon(new LegendCharGridIcon());
			
			enemys[i].transform.GetChild(0).gameObject.SetActive(false);
		}

		// Only the row's first wave is read.
		int enemyWaveId = currentTable.enemy_wave_1;
		
		TXTenemywave currentWave= EnemyWaveReader.GetInstance().GetTable(enemyWaveId);
		
		if (currentWave.enemy_1 != 0) {
			TXTenemy enemy1 = EnemyReader.GetInstance().GetTable(currentWave.enemy_1);
			
			CharacterData character=new CharacterData(enemy1.id, enemy1.no, (short)enemy1.lv);
			enemys[0].GetComponent<ComIcon>()
				.SetupIcon(LegendCharIcon.Create(character,false));
			enemyLv[0].text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}")+enemy1.lv+string.Empty;
			enemyLv[0].transform.parent.gameObject.SetActive(true);
			// Each enemy's battle point is scaled by diffRate and truncated to an int before being
			// added.
			enemysAllBattlePoint +=(int)BattlePointUtil.GetEnemyBattlePoint(currentWave.enemy_1, diffRate);
		}
		if (currentWave.enemy_2 != 0) {
			TXTenemy enemy2 = EnemyReader.GetInstance().GetTable(currentWave.enemy_2);
			
			CharacterData character=new CharacterData(enemy2.id, enemy2.no, (short)enemy2.lv);
			
			
			enemys[1].GetComponent<ComIcon>()
				.SetupIcon(LegendCharIcon.Create(character,false));
			enemyLv[1].text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}")+enemy2.lv + string.Empty;
			enemyLv[1].transform.parent.gameObject.SetActive(true);
			enemysAllBattlePoint +=(int)BattlePointUtil.GetEnemyBattlePoint(currentWave.enemy_2, diffRate);
		}
		if (currentWave.enemy_3 != 0) {
			TXTenemy enemy3 = EnemyReader.GetInstance().GetTable(currentWave.enemy_3);
			
			CharacterData character=new CharacterData(enemy3.id, enemy3.no, (short)enemy3.lv);
			enemys[2].GetComponent<ComIcon>()
				.SetupIcon(LegendCharIcon.Create(character,false));
			enemyLv[2].text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}")+enemy3.lv + string.Empty;
			enemyLv[2].transform.parent.gameObject.SetActive(true);
			enemysAllBattlePoint +=(int)BattlePointUtil.GetEnemyBattlePoint(currentWave.enemy_3, diffRate);
		}
		if (currentWave.enemy_4 != 0) {
			TXTenemy enemy4 = EnemyReader.GetInstance().GetTable(currentWave.enemy_4);
			
			CharacterData character=new CharacterData(enemy4.id, enemy4.no, (short)enemy4.lv);
			enemys[3].GetComponent<ComIcon>()
				.SetupIcon(LegendCharIcon.Create(character,false));
			enemyLv[3].text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}")+enemy4.lv + string.Empty;
			enemyLv[3].transform.parent.gameObject.SetActive(true);
			enemysAllBattlePoint +=(int)BattlePointUtil.GetEnemyBattlePoint(currentWave.enemy_4, diffRate);
		}
		if (currentWave.enemy_5 != 0) {
			TXTenemy enemy5 = EnemyReader.GetInstance().GetTable(currentWave.enemy_5);
			
			
			CharacterData character=new CharacterData(enemy5.id, enemy5.no, (short)enemy5.lv);
			enemys[4].GetComponent<ComIcon>()
				.SetupIcon(LegendCharIcon.Create(character,false));
			enemyLv[4].text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}")+enemy5.lv + string.Empty;
			enemyLv[4].transform.parent.gameObject.SetActive(true);
			enemysAllBattlePoint +=(int)BattlePointUtil.GetEnemyBattlePoint(currentWave.enemy_5, diffRate);
		}
		if (currentWave.enemy_6 != 0) {
			TXTenemy enemy6 = EnemyReader.GetInstance().GetTable(currentWave.enemy_6);
			
			CharacterData character=new CharacterData(enemy6.id, enemy6.no, (short)enemy6.lv);
			enemys[5].GetComponent<ComIcon>()
				.SetupIcon(LegendCharIcon.Create(character,false));
			enemyLv[5].text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}")+enemy6.lv + string.Empty;
			enemyLv[5].transform.parent.gameObject.SetActive(true);
			enemysAllBattlePoint +=(int)BattlePointUtil.GetEnemyBattlePoint(currentWave.enemy_6, diffRate);
		}
		
		// The label shows the sum over every filled slot.
		enemyBattlePointTxt.text = LocalizationManager.GetInstance().GetString("${TOWER_ADDTIONAL_DESC_3}")+"  <color=#ffffff>"+enemysAllBattlePoint+"</color>";
	}

	void RefreshLevels()
	{
		
	}
	
	void OnEsc(GameObject obj)
	{
		mController.Esc();
	}
	void OnBattle(GameObject obj)
	{
		mController.Battle(mController.currentLevelTable.id);
	}

	public delegate void NoParamFunction();
	private static UnityAction azk;

	/// <summary>
	/// Hides every registered effect, stops SetTreeCurrentFloor from re-enabling the floor marker,
	/// then after 0.1 seconds blocks scrolling and invokes the callback, if one is given.
	/// </summary>
	public IEnumerator CloseUIInfinityEffect(NoParamFunction _event)
	{
		for (int i = 0; i < effectObjs.Count; i++) {
			effectObjs[i].SetActive(false);
		}
		
		this.isCurrentLevelEffectEnable = false;
		
		yield return new WaitForSeconds(0.1f);
		
		isDontClick = true;
		
		if (_event != null) {
			_event.Invoke();
		}
	}
	
	public void OpenUIInfinityEffect()
	{
		// Re-enables every registered effect and scrolling. Crystal effects still waiting on their
		// delay are also shown right away.
		for (int i = 0; i < effectObjs.Count; i++) {
			effectObjs[i].SetActive(true);
		}
		
		isDontClick = false;
		
		this.isCurrentLevelEffectEnable = true;
	}
	
	void OnAddKeyBtn(GameObject obj)
	{
		// Buying is offered only when keys are below the formula's maximum and purchases remain.
		// Otherwise one of two localized warnings is shown.
		if (TicketsRecover.GetInfinityTimes() <
		    GFormula.runFormula(ConstantData.Frm_InfinityMax)) {

				if (GameData.GetInstance().GetRemainingPurchaseInfinityKeyTimes() > 0) {
					LegendRoot.GetInstance().ActiveObj(new LogicBuyInfinityKey());
				} else {
					LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_45}")
					                                          , null, -1,
						string.Empty);
				}
		}
		else {

			LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_46}")
			                                          , null, -1,
				string.Empty);
		}
	}

	void OnTestBtn(GameObject obj)
	{
		mController.TestBattle();
	}

	void OnRuleBtn(GameObject obj)
	{
		string description=LocalizationManager.GetInstance().GetString("${TOWER_ADDTIONAL_DESC_2}");
		
		LegendRoot.GetInstance().PopConfirmDialog(description, null, -1,
			string.Empty);
	}

	void OnOriginalPosBtn(GameObject obj)
	{
		// Re-centres the tree on the player's floor and reloads its prizes and enemies.
		SetTreeCurrentFloor(mController.currentFloor);
		InitPrize(mController.currentFloor);
		InitEnemy(mController.currentFloor);
	}
	void DownOriginalPosBtn(GameObject obj)
	{
	}
	
	//点击金库按钮
	void OnGoldRoomShowBtn(GameObject obj)
	{
		
		
		// Type 2 makes InitPrize and InitEnemy read the previous sequence's gold room row, which
		// does not exist on the first floor.
		if (mController.currentFloor > 1) {
			InitPrize(mController.currentFloor,2);
			InitEnemy(mController.currentFloor,2);
		}
	}
	
	//点击进入金库开始战斗
	void OnGoldRoomStartBtn(GameObject obj)
	{
		if (mController.currentFloor > 1) {
			// The battle uses the id of the previous sequence's type 2 row.
			int battleLevelId = LevelInfinityReader.GetInstance()
				.GetTableBySeqAndType(mController.currentFloor-1, 2).id;
			
			mController.Battle(battleLevelId);
		}
	}
	
	void OnFloor(GameObject obj)
	{
		// A click is matched by parent part first, then by floorBtn identity among that part's
		// points. It loads the floor's data without scrolling.
		for (int i = 0; i < treeImgList.Count; i++) {
			if (obj.transform.parent == treeImgList[i].imgObj.transform) {
				for (int j = 0; j < treeImgList[i].treePoints.Count; j++) {
					if (obj == treeImgList[i].treePoints[j].floorBtn) {
						InitEnemy(treeImgList[i].treePoints[j].floorIndex);
						InitPrize(treeImgList[i].treePoints[j].floorIndex);
					}
				}
			}
		}
	}

	//自动判断根据滚动距离确定当前选中的楼层（一次只能滚动到相邻两层）
	void AutoSetFloor()
	{
		Debug.Log("ssss");
		// Candidate points are checked in order from the current one, and the distance between the
		// scroll position and each point's scaled target is tracked. The first candidate always
		// beats int.MaxValue, so the indices are set before any comparison can fail.
		int targetTreeIndex = -1, targetLeafIndex = -1;
		if (ScrollDirection) {
			float allUp = int.MaxValue;
			// The search stops short of the last two parts and assumes four points per part.
			for (int i = currentTreeIndex; i < treeImgList.Count-2; i++) {
				int j = 0;
				if (i == currentTreeIndex) {
					j = currentLeafIndex;
				}
				for (; j < 4; j++) {
					RectTransform currentParent = treeImgList[i].imgObj.transform as RectTransform;
					levelsDeltaY = -(currentParent.anchoredPosition.y + treeImgList[i].treePoints[j].pos.y-
						(treeImgList[0].imgObj.transform as RectTransform).anchoredPosition.y)+(((transform.root as RectTransform).sizeDelta.y)/4f);				
					if (Mathf.Abs((levelsParent.transform as RectTransform).anchoredPosition.y - levelsDeltaY * levelsParent.transform.localScale.y) < allUp) {
						allUp = Mathf.Abs((levelsParent.transform as RectTransform).anchoredPosition.y - levelsDeltaY * levelsParent.transform.localScale.y);
						targetTreeIndex = i;
						targetLeafIndex = j;
					} else {
						// The first candidate farther away than the best so far ends the search,
						// and the best one is selected. Example: when barely scrolled, the current
						// floor is nearest, so the view snaps back to it.
						SetTreeCurrentFloor(treeImgList[targetTreeIndex].treePoints[targetLeafIndex].floorIndex);
						InitEnemy(treeImgList[targetTreeIndex].treePoints[targetLeafIndex].floorIndex);
						InitPrize(treeImgList[targetTreeIndex].treePoints[targetLeafIndex].floorIndex);
						return;
					}
				}
			}
			
		} else {
			float allDown = int.MaxValue;
			// Going down, the search runs to part 1 and starts at point 3 of each earlier part.
			// The bottom part is never a candidate.
			for (int i = currentTreeIndex; i >= 1; i--) {
				int j = 3;
				if (i == currentTreeIndex) {
					j = currentLeafIndex;
				}
				for (; j >= 0; j--) {
					RectTransform currentParent = treeImgList[i].imgObj.transform as RectTransform;
					levelsDeltaY = -(currentParent.anchoredPosition.y + treeImgList[i].treePoints[j].pos.y-
						(treeImgList[0].imgObj.transform as RectTransform).anchoredPosition.y)+(((transform.root as RectTransform).sizeDelta.y)/4f);				
					if (Mathf.Abs((levelsParent.transform as RectTransform).anchoredPosition.y - levelsDeltaY * levelsParent.transform.localScale.y) < allDown) {
						allDown = Mathf.Abs((levelsParent.transform as RectTransform).anchoredPosition.y - levelsDeltaY * levelsParent.transform.localScale.y);
						targetTreeIndex = i;
						targetLeafIndex = j;
					} else {
						SetTreeCurrentFloor(treeImgList[targetTreeIndex].treePoints[targetLeafIndex].floorIndex);
						InitEnemy(treeImgList[targetTreeIndex].treePoints[targetLeafIndex].floorIndex);
						InitPrize(treeImgList[targetTreeIndex].treePoints[targetLeafIndex].floorIndex);
						return;
					}
				}
			}
			
		}
		
		// If distances kept shrinking to the end of the range, the closest point seen, which is
		// the last one checked, is selected.
		SetTreeCurrentFloor(treeImgList[targetTreeIndex].treePoints[targetLeafIndex].floorIndex);
		InitEnemy(treeImgList[targetTreeIndex].treePoints[targetLeafIndex].floorIndex);
		InitPrize(treeImgList[targetTreeIndex].treePoints[targetLeafIndex].floorIndex);
	}
}
