/*
 * Trevi purchase panel: each entry of treviObjs shows one PDungeonTrevi offer, paid for with the
 * dungeon coin when dungeonType is 1 and otherwise with an item whose id a formula gives. A click
 * checks the matching offer in the player's shop data, queues its index in animationOrder and
 * calls buyTreviHandle. The owner later calls ShowOpenTreviAnimation, which plays the queued slots
 * one at a time in click order. Slots are tinted by trevi table type or given the bought material,
 * and those materials are copied onto the shared animated model before each opening. Update
 * rewrites the coin balance every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Libra;
using Libra.Unity;
using Libra.Unity.UI;
using legend.battle.logic;
using DG.Tweening;
using com.tellaren.legend.net.protocol;
using g.formula;
using static g.txt.TXTFactory;

public class UIDungeonTrevi : BaseUGUI 
{
    /// <summary>
    /// Takes a slot index: buyTreviHandle receives the clicked slot, and startShowTrevi is called
    /// once with 0.
    /// </summary>
    public delegate void BuyTreviHandle(int index);
    [SerializeField]
    private Button m_BtnEsc;
    [SerializeField]
    private Text NowCoinTxt;
    [SerializeField]
    private Image treviCointImg;
    public BuyTreviHandle buyTreviHandle;
    public BuyTreviHandle startShowTrevi;
    /// <summary>
    /// Balance last read in Update, and 0 before the first Update; ShowTrevi and the event-mode
    /// click check both use this copy.
    /// </summary>
    private int _CoinNum;
    private int coinItemID;
    [SerializeField]
    private GameObject[] treviObjs = new GameObject[3];
    public GameObject NotEnoughObj;
    public TreviAnimationTest treviAnimation;
    public Material[] treviMatrialArray;
    /// <summary>
    /// Number of openings started so far. OpenTrevi plays animationOrder[nowAnimationIndex - 1],
    /// and NowAnimationIndexUp moves past one queued entry without playing it.
    /// </summary>
    private int nowAnimationIndex;
    private List<int> animationOrder = new List<int>();
    private int dungeonType; //1 地下城，2 限时活动
    public UnityAction onExitUI
    {
        set
        {
            m_BtnEsc.onClick.AddListener(value);
        }
    }

    private void Awake()
    {
        coinItemID = GFormula.runIntFormula(ConstantData.Frm_Dungeon_Activty_Trevi_Coin_ID);
    }

    private void Start()
    {
        nowAnimationIndex = 0;
        for (int i = 0; i < treviObjs.Length; i++)
        {
            Debug.Log("addevent:" + i);
            AddBtnDelegateEvent(treviObjs[i], OnTreviObjs);
        }
        StartCoroutine(StartShowTrevi());
    }

    public void SetDungeonType(int dType)
    {
        dungeonType = dType;
        if(dungeonType == 2)
        {
            PNGs.SetImage(treviCointImg, ItemReader.GetInstance().GetTable(coinItemID).icon + "");
        }
    }

    /// <summary>
    /// Waits one frame at a time until the first slot exists, then one frame more, before asking
    /// the owner to show offers starting from index 0.
    /// </summary>
    private IEnumerator StartShowTrevi()
    {

        while(treviObjs[0] == null)
        {
            yield return 0;
        }
        Debug.LogError("ok~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
        yield return 0;
        if (startShowTrevi != null)
        {
            startShowTrevi(0);
        }
    }

    public void DestroyUIAnimator()
    {
        GameObject.DestroyImmediate(GetComponent<Animator>());
    }

    /// <summary>
    /// Dungeon mode reads the dungeon coin directly; any other type counts the coin item among the
    /// player's items.
    /// </summary>
    private void Update()
    {
        if (dungeonType == 1)
        {
            _CoinNum = GameData.GetInstance().Player.playerFight.dungeon.dungeonCoin;
        } else
        {
            _CoinNum = GameData.GetInstance().GetItemNum(coinItemID, GameData.GetInstance().Player.items);
        }
        
        NowCoinTxt.text = _CoinNum + "";
    }

    /// <summary>
    /// treviList must not be longer than treviObjs. If any slot or its ComDungeonTrevi is not ready
    /// yet, the whole list goes to WaitTreviObjsLoaded, run on LegendRoot. That coroutine sets
    /// every entry again from index 0 but does not activate or tint the slots.
    /// </summary>
    public void ShowTrevi(List<PDungeonTrevi> treviList)
    {
        Debug.Log("trevi num:" + treviList.Count);
        for (int i = 0; i < treviList.Count; i++)
        {
            Debug.Log(treviList[i].bufId + " " + treviList[i].price);
            if (treviObjs[i] == null || treviObjs[i].GetComponent<ComDungeonTrevi>() == null)
            {
                LegendRoot.GetInstance().StartCoroutine(WaitTreviObjsLoaded(treviList));
                return;
            }
            if (dungeonType == 1)
            {
                // In dungeon mode, SetTrevi receives -1 as the id, and that value also stays in
                // coinItemID for later calls.
                coinItemID = -1;
            }
            treviObjs[i].GetComponent<ComDungeonTrevi>().SetTrevi(treviList[i], _CoinNum, coinItemID);
            treviObjs[i].gameObject.SetActive(true);

            // A price of -1 marks an offer already bought; such offers keep their look here and
            // get the bought material from SetAlreadyBuy.
            if (treviList[i].price != -1)
            {
                ModifyTreviColor(i, treviList[i]);
            }
            
        }
    }

    /// <summary>
    /// Type picks a material: types 1 to 3 use entry 4, type 4 uses entry 2, types 5 and 7 use
    /// entry 0, type 6 uses entry 1 and any other type uses entry 3. For example, type 6 gives
    /// treviMatrialArray[1]. The array needs at least five entries.
    /// </summary>
    private void ModifyTreviColor(int i, PDungeonTrevi trevi)
    {
        TXTdungeontrevi trevihhj = DungeonTreviReader.GetInstance().GetTable(trevi.bufId);
        Material material;
        switch (trevihhj.type)
        {
            case 1:
            case 2:
            case 3:
                material = treviMatrialArray[4];
                break;
            case 4:
                material = treviMatrialArray[2];
                break;
            case 5:
            case 7:
                material = treviMatrialArray[0];
                break;
            case 6:
                material = treviMatrialArray[1];
                break;
            default:
                material = treviMatrialArray[3];
                break;
        }
        // sharedMaterials returns a copy of the array, so a new array is built and assigned whole.
        // Child 1 gets the chosen material in its third slot and child 2 in its first, and the
        // other two slots of each are kept.
        Material[] materialTemp = new Material[3];
        materialTemp[0] = treviAnimation.treviTf[i].GetChild(1).GetComponent<MeshRenderer>().sharedMaterials[0];
        materialTemp[1] = treviAnimation.treviTf[i].GetChild(1).GetComponent<MeshRenderer>().sharedMaterials[1];
        materialTemp[2] = material;
        treviAnimation.treviTf[i].GetChild(1).GetComponent<MeshRenderer>().sharedMaterials = materialTemp;

        Material[] materialTemp1 = new Material[3];
        materialTemp1[0] = material;
        materialTemp1[1] = treviAnimation.treviTf[i].GetChild(2).GetComponent<MeshRenderer>().sharedMaterials[1];
        materialTemp1[2] = treviAnimation.treviTf[i].GetChild(2).GetComponent<MeshRenderer>().sharedMaterials[2];
        treviAnimation.treviTf[i].GetChild(2).GetComponent<MeshRenderer>().sharedMaterials = materialTemp1;
        treviAnimation.treviTf[i].gameObject.SetActive(true);
    }

    /// <summary>
    /// For each bought offer, child 1's third material and all of child 2 become
    /// treviMatrialArray[5], so the array needs six entries. The first grandchild under child 0 is
    /// hidden.
    /// </summary>
    public void SetAlreadyBuy(List<PDungeonTrevi> treviList)
    {
        for (int i = 0; i < treviList.Count; i++)
        {
            if (treviList[i].price == -1)
            {
                Material[] materialTemp = new Material[3];
                materialTemp[0] = treviAnimation.treviTf[i].GetChild(1).GetComponent<MeshRenderer>().sharedMaterials[0];
                materialTemp[1] = treviAnimation.treviTf[i].GetChild(1).GetComponent<MeshRenderer>().sharedMaterials[1];
                materialTemp[2] = treviMatrialArray[5];
                treviAnimation.treviTf[i].GetChild(1).GetComponent<MeshRenderer>().sharedMaterials = materialTemp;
                Material[] materialTemp1 = new Material[1];
                materialTemp1[0] = treviMatrialArray[5];
                treviAnimation.treviTf[i].GetChild(2).GetComponent<MeshRenderer>().sharedMaterials = materialTemp1;
                treviAnimation.treviTf[i].GetChild(0).GetChild(0).gameObject.SetActive(false);
                treviAnimation.treviTf[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Copies the three materials of slot i's children 1 and 2 onto parts 1 and 2 of the single
    /// animated model, so the opening shows that slot's colours; both static renderers need three
    /// materials.
    /// </summary>
    private void ModifyAnimationTreviColor(int i)
    {
        Material[] materialTemp = new Material[3];
        materialTemp[0] = treviAnimation.treviTf[i].GetChild(1).GetComponent<MeshRenderer>().sharedMaterials[0];
        materialTemp[1] = treviAnimation.treviTf[i].GetChild(1).GetComponent<MeshRenderer>().sharedMaterials[1];
        materialTemp[2] = treviAnimation.treviTf[i].GetChild(1).GetComponent<MeshRenderer>().sharedMaterials[2];

        Material[] materialTemp1 = new Material[3];
        materialTemp1[0] = treviAnimation.treviTf[i].GetChild(2).GetComponent<MeshRenderer>().sharedMaterials[0];
        materialTemp1[1] = treviAnimation.treviTf[i].GetChild(2).GetComponent<MeshRenderer>().sharedMaterials[1];
        materialTemp1[2] = treviAnimation.treviTf[i].GetChild(2).GetComponent<MeshRenderer>().sharedMaterials[2];
        treviAnimation.treviAnimationTf[1].GetComponent<SkinnedMeshRenderer>().sharedMaterials = materialTemp;
        treviAnimation.treviAnimationTf[2].GetComponent<SkinnedMeshRenderer>().sharedMaterials = materialTemp1;
    }

    /// <summary>
    /// Slots are filled strictly in order: the loop waits for slot i before touching slot i+1, and
    /// _CoinNum is read when each SetTrevi runs.
    /// </summary>
    private IEnumerator WaitTreviObjsLoaded(List<PDungeonTrevi> treviList)
    {
        int i = 0;
        while (i < treviList.Count)
        {
            while (treviObjs[i] == null || treviObjs[i].GetComponent<ComDungeonTrevi>() == null)
            {
                yield return 0;
            }
            if (dungeonType == 1)
            {
                coinItemID = -1;
            }
            treviObjs[i].GetComponent<ComDungeonTrevi>().SetTrevi(treviList[i], _CoinNum, coinItemID);
            i++;
        }
    }

    /// <summary>
    /// Slot i of treviObjs is checked against entry i of the matching offer list: dungeonTrevis
    /// with the live dungeon coin in mode 1, and dungeonEventTrevis with _CoinNum otherwise. An
    /// offer priced -1, or costing more than the balance, only shows a tip.
    /// </summary>
    private void OnTreviObjs(GameObject obj)
    {
        for (int i = 0; i < treviObjs.Length; i++)
        {
            Debug.Log("click index:" + i);
            if (obj == treviObjs[i])
            {
                if (dungeonType == 1)
                {
                    if (GameData.GetInstance().Player.playerShop.dungeonTrevis[i].price == -1)
                    {
                        ShowNotEnoughTips(LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_SHOP_4}"));
                        return;
                    }

                    if (GameData.GetInstance().Player.playerFight.dungeon.dungeonCoin < GameData.GetInstance().Player.playerShop.dungeonTrevis[i].price)
                    {
                        ShowNotEnoughTips(LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_6}"));
                        return;
                    }
                } else
                {
                    if (GameData.GetInstance().Player.playerShop.dungeonEventTrevis[i].price == -1)
                    {
                        ShowNotEnoughTips(LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_SHOP_4}"));
                        return;
                    }

                    if (_CoinNum < GameData.GetInstance().Player.playerShop.dungeonEventTrevis[i].price)
                    {
                        ShowNotEnoughTips(LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_6}"));
                        return;
                    }
                }

                animationOrder.Add(i);
                if (buyTreviHandle != null)
                {
                    buyTreviHandle(i);
                }
            }
        }
    }

    public void NowAnimationIndexUp()
    {
        nowAnimationIndex++;
    }

    public void ShowOpenTreviAnimation(int i)
    {
        StartCoroutine(OpenTrevi(i));
    }

    /// <summary>
    /// Example: clicks on slots 2 then 0 queue [2, 0]. The first call waits for any running
    /// opening, raises nowAnimationIndex to 1 and opens slot 2; the second raises it to 2 and opens
    /// slot 0.
    /// </summary>
    private IEnumerator OpenTrevi(int i)
    {
        while (treviAnimation.isOpening == true)
        {
            yield return 0;
        }
        nowAnimationIndex++;
        ModifyAnimationTreviColor(animationOrder[nowAnimationIndex - 1]);
        yield return StartCoroutine(treviAnimation.OpenTreviAnimation(animationOrder[nowAnimationIndex - 1]));
    }

    /// <summary>
    /// Killing the tweens by id first lets a new tip replace one that is still fading. With alpha
    /// reset to 1, the text fades out over 1 second after a 0.25-second delay, and the image fades
    /// over 1.5 seconds after a 0.5-second delay. The text is gone at 1.25 seconds and the panel is
    /// hidden at 2 seconds.
    /// </summary>
    private void ShowNotEnoughTips(string str)
    {
        DOTween.Kill("notEnoughObj1");
        DOTween.Kill("notEnoughObj2");
        NotEnoughObj.GetComponentInChildren<Text>().text = str;
        NotEnoughObj.SetActive(true);
        Color imageColor = NotEnoughObj.GetComponent<Image>().color;
        NotEnoughObj.GetComponent<Image>().color = new Color(imageColor.r, imageColor.g, imageColor.b, 1);
        Color textColor = NotEnoughObj.GetComponentInChildren<Text>().color;
        NotEnoughObj.GetComponentInChildren<Text>().color = new Color(textColor.r, textColor.g, textColor.b, 1);
        NotEnoughObj.GetComponent<Image>().DOFade(0, 1.5f).SetId("notEnoughObj1").SetDelay(0.5f).OnComplete(delegate
        {
            NotEnoughObj.SetActive(false);
        });
        NotEnoughObj.GetComponentInChildren<Text>().DOFade(0, 1).SetId("notEnoughObj2").SetDelay(0.25f);
    }

}
