/*
 * Shows the player's dungeon formation and lets one character be picked. SetForamtionData fills
 * each slot with an icon, an HP/MP bar and a dead marker, and stores the server data for later
 * clicks. Clicking a slot checks the table row found by the trevi data's bufId against whether
 * that character is alive, then asks for confirmation. On yes it records the slot, reports the
 * character id and closes. HpUp later animates the recorded slot's bar up to a new value, then
 * closes through closeUI. Avatar material swaps wait in coroutines until icon building has
 * finished.
 */
using System.Collections;
using System.Collections.Generic;
using Libra.Unity;
using Libra.Unity.UI;
using legend.battle.logic;
using g.txt;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIDungeonTreviChooseCharacter : BaseUGUI
{
    public GameObject escBtn;
    public GameObject[] selfDungeonFormationObj;

    private GameObject hpPrefab;

    /// <summary>
    /// This grey material is applied to a dead character's avatar and is loaded once in Awake.
    /// </summary>
    private Material deadMaterial;

    public delegate void OneIntParamFunc(int id);
    public OneIntParamFunc onSelectCharacter;

    /// <summary>
    /// closeUI is invoked without a null check in OnEsc, in the confirm dialog and in hpBarUp, so
    /// it must be assigned before any of them run.
    /// </summary>
    public OneIntParamFunc closeUI;

    public OneIntParamFunc escEvent;
    //存储服务器返回过来的值
    private List<com.tellaren.legend.net.protocol.PDungeonCharacter> tempDungeonFormation = null;

    private com.tellaren.legend.net.protocol.PDungeonTrevi tempDungeonTrevi = null;

    public Text bottomTips;

    /// <summary>
    /// This is the slot index confirmed in the selection dialog. It stays -1 until a selection is
    /// confirmed, and it is the slot HpUp animates.
    /// </summary>
    private int clickedIndex = -1;
    /// <summary>
    /// 初始化变量
    /// </summary>
    void Awake()
    {
        hpPrefab = ResourcesLoad.LoadAsset("UI/Dungeon/DungeonHpBar");
        deadMaterial = Resources.Load(ConstantData.UsedShaderFolder + "DefaultGrey") as Material;
    }

    void Start ()
    {
        this.AddBtnDelegateEvent(escBtn, OnEsc);

        // Fades the tip text toward full alpha over 1.5 seconds and loops forever in yoyo mode, so
        // it pulses between its starting alpha and 1.
        bottomTips.DOFade(1, 1.5f).SetEase(DG.Tweening.Ease.OutSine).SetLoops(-1, LoopType.Yoyo);
    }
	
	void Update ()
    {
	
	}

    private void OnEsc(GameObject obj)
    {
        if (this.escEvent != null)
        {
            this.escEvent(0);
        }

        this.closeUI(0);
    }

    #region

    /// <summary>
    /// dungeonFormation must hold at least as many entries as there are slot objects. A null entry
    /// shows the empty-slot icon and strips that slot's HP bar.
    /// </summary>
    public void SetForamtionData(List<com.tellaren.legend.net.protocol.PDungeonCharacter> dungeonFormation,
        com.tellaren.legend.net.protocol.PDungeonTrevi dungeonTrevi)
    {
        this.tempDungeonTrevi = dungeonTrevi;
        this.tempDungeonFormation = dungeonFormation;
        for (int i = 0; i < this.selfDungeonFormationObj.Length; i++)
        {
            if (dungeonFormation[i] != null)
            {
                com.tellaren.legend.net.protocol.PCharacter tempCharacter = GameData.GetInstance().GetCharacterByID(dungeonFormation[i].id);

                this.selfDungeonFormationObj[i].GetComponentInChildren<ComIcon>().SetupIcon(DungeonCharIcon.Create(new CharacterData(tempCharacter, CharacterOwnership.Self, null), false));
                // Server percentages are divided by 10000 to get a fill fraction; for example,
                // hpPct 2500 becomes 0.25 and mpPct 10000 becomes 1.
                this.SetHpPct(this.selfDungeonFormationObj[i], dungeonFormation[i].hpPct * 1.0f / 10000, dungeonFormation[i].mpPct *1.0f/10000);
                this.AddBtnDelegateEvent(this.selfDungeonFormationObj[i], OnSelfDungeonFormationObj);
            }
            else
            {
                this.selfDungeonFormationObj[i].GetComponentInChildren<ComIcon>().SetupIcon(new LegendCharGridIcon("character_empty_D", true));
                this.RemoveHpPct(this.selfDungeonFormationObj[i]);
            }
            this.selfDungeonFormationObj[i].transform.GetChild(0).localScale.Set(0.9f,0.9f,0.9f);
        }
    }

    /// <summary>
    /// 点击自己的
    /// </summary>
    /// <param name="obj"></param>
    private void OnSelfDungeonFormationObj(GameObject obj)
    {
        for (int i = 0; i < this.selfDungeonFormationObj.Length; i++)
        {
            if (obj == this.selfDungeonFormationObj[i])
            {
                TXTFactory.TXTdungeontrevi temp = DungeonTreviReader.GetInstance().GetTable(this.tempDungeonTrevi.bufId);
                
                // Dead characters may be chosen only when the table row's type is 3, and living
                // ones only when it is not. Any other case pops a tip and stops.
                if (this.tempDungeonFormation[i].hpPct == 0)
                {
                    if (temp.type != 3)
                    {
                        LegendRoot.GetInstance().PopAutoFadeTips(LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_18}"));
                        return;
                    }
                }
                else
                {
                    if (temp.type == 3)
                    {
                        LegendRoot.GetInstance().PopAutoFadeTips(LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_19}"));
                        return;
                    }
                }

  

                CharacterData temp2 = GameData.GetInstance().GetCharacterDataByID(this.tempDungeonFormation[i].id);

                // The return right after this call keeps the captured loop variable i at the
                // clicked index when the dialog callback runs later.
                LegendRoot.GetInstance().PopQueryDialog(LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_MESSAGE_15}", temp2.name),
                    (alertDialog, whichButton, dialogId) =>
                        {
                            // Button 1 confirms: the slot is remembered for HpUp before the
                            // selection callback fires. The dialog is cancelled whichever button
                            // was pressed.
                            if (whichButton == 1)
                            {
                                this.clickedIndex = i;
                                if (this.onSelectCharacter != null)
                                {
                                    this.onSelectCharacter(this.tempDungeonFormation[i].id);
                                }
                                this.closeUI(0);
                            }
                            alertDialog.Cancel();
                        }
                    );


                return;
            }
        }
    }

    #endregion
    /// <summary>
    /// 初始化血条
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="percent"></param>
    /// <param name="mpPct"></param>
    private void SetHpPct(GameObject obj, float percent,float mpPct)
    {
        // An existing bar under the slot's first child is reused; otherwise a clone of the prefab
        // is placed there, and the lookup below then finds whichever one exists.
        Transform hpBarTF = obj.transform.GetChild(0).FindChild("DungeonHpBar(Clone)(Clone)");
        if (hpBarTF == null)
        {
            GameObject newHpBar = ResourcesLoad.CloneAsset(this.hpPrefab);
            newHpBar.transform.parent = obj.transform.GetChild(0);

            (newHpBar.transform as RectTransform).anchoredPosition = new Vector2(0,-62f);

            newHpBar.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }

        // Sprite choice: a percent above 0.25 or below zero uses the normal bar, (0, 0.25] uses
        // the red bar, and exactly 0 keeps the current sprite. For example, 0.2 gives the red bar
        // at fill 0.2, while a negative percent is drawn as a full bar.
        hpBarTF = obj.transform.GetChild(0).FindChild("DungeonHpBar(Clone)(Clone)");

        //设置血条图
        if ((0.25f < percent) || (percent < 0))
        {
            //普通血条
            hpBarTF.GetChild(0).GetComponent<Image>().sprite = PNGs.LoadSprite("bloodbar_hp"); ;
        }
        else if ((0f < percent) && (percent <= 0.25f))
        {
            hpBarTF.GetChild(0).GetComponent<Image>().sprite = PNGs.LoadSprite("bloodbar_hpred"); ;
        }
        /*******设置血条***/
        if (0 <= percent)
        {
            hpBarTF.GetChild(0).GetComponent<Image>().fillAmount = percent;
        }
        else
        {
            hpBarTF.GetChild(0).GetComponent<Image>().fillAmount = 1;
        }

        //魔法条控制
        hpBarTF.GetChild(1).GetComponent<Image>().fillAmount = mpPct;

        //统一灰色或者不灰
        //找头像父物体
        Transform iconParentTF = obj.transform.GetChild(0);
        //找死亡图标
        Transform deadImgTF = obj.transform.GetChild(0).FindChild("DeadImg");

        // Exactly zero HP greys the avatar and shows the dead image, creating a 72x49 image under
        // the slot the first time. Any other value restores the normal material and makes an
        // existing dead image transparent.
        if (percent == 0)
        {
            this.StartCoroutine(this.IconGreyed(iconParentTF));
            //找到该物体
            if (deadImgTF == null)
            {
                GameObject newDeadImg = new GameObject("DeadImg");
                newDeadImg.transform.SetParent(obj.transform.GetChild(0));
                RectTransform rect = newDeadImg.AddComponent<RectTransform>();
                rect.anchoredPosition = Vector2.zero;
                rect.sizeDelta = new Vector2(72, 49);
                rect.localScale = Vector3.one;
                newDeadImg.AddComponent<Image>();
                PNGs.SetImage(newDeadImg.GetComponent<Image>(), "character_dead");
                newDeadImg.GetComponent<Image>().color = new UnityEngine.Color(1, 1, 1, 1);
            }
            else//如果死亡图片存在
            {
                PNGs.SetImage(deadImgTF.gameObject.GetComponent<Image>(), "character_dead");
                deadImgTF.GetComponent<Image>().color = new UnityEngine.Color(1,1,1,1);
            }
        }
        else
        {
            this.StartCoroutine(this.IconNormaled(iconParentTF));
            if (deadImgTF != null)
            {
                deadImgTF.GetComponent<Image>().color = new UnityEngine.Color(1, 1, 1,0);
            }
        }
    }

    /// <summary>
    /// 移除血条
    /// </summary>
    /// <param name="obj"></param>
    private void RemoveHpPct(GameObject obj)
    {
        if (obj.transform.GetChild(0).FindChild("DungeonHpBar(Clone)(Clone)") != null)
        {
            // DestroyImmediate removes the bar at once, so a SetHpPct in the same frame creates a
            // fresh bar instead of finding the old one.
            GameObject.DestroyImmediate(obj.transform.GetChild(0).FindChild("DungeonHpBar(Clone)(Clone)").gameObject);
        }

        Transform deadImgTF = obj.transform.GetChild(0).FindChild("DeadImg");
        if (deadImgTF != null)
        {
            // The dead image is kept and only made transparent, so SetHpPct can reuse it.
            deadImgTF.GetComponent<Image>().color = new UnityEngine.Color(1, 1, 1, 0);
        }
    }
    /// <summary>
    /// 协同：头像灰蒙蒙
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    private IEnumerator IconGreyed(Transform obj)
    {
        // Waits one frame at a time until icon building reports finished, since the Avatar child
        // is looked up only afterwards.
        while (!Libra.Unity.UI.ComIcon.IsBuildIconFinish)
        {
            yield return 0;
        }

        Transform avatarTF = obj.FindChild("Avatar");

        avatarTF.gameObject.GetComponent<Image>().material = this.deadMaterial;
    }
    /// <summary>
    /// 协同：正常颜色显示
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    private IEnumerator IconNormaled(Transform obj)
    {
        while (!Libra.Unity.UI.ComIcon.IsBuildIconFinish)
        {
            yield return 0;
        }

        Transform avatarTF = obj.FindChild("Avatar");

        // The normal look is restored from the material on the HP bar prefab's root Image, so that
        // prefab must carry an Image.
        avatarTF.gameObject.GetComponent<Image>().material = this.hpPrefab.GetComponent<Image>().material;
    }

    /// <summary>
    /// 血条上升函数
    /// </summary>
    public void HpUp(com.tellaren.legend.net.protocol.PDungeonCharacter dChar)
    {

        // Uses the slot recorded when a selection was confirmed, so this must be called only after
        // that. dChar.hpPct is scaled by 10000, as in SetForamtionData.
        this.StartCoroutine(this.hpBarUp(this.selfDungeonFormationObj[this.clickedIndex], dChar.hpPct * 1.0f / 10000));
    }

    /// <summary>
    /// 血条上涨协同
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="hpPct"></param>
    /// <returns></returns>
    private IEnumerator hpBarUp(GameObject obj, float hpPct)
    {
        Transform hpBarTF = obj.transform.GetChild(0).FindChild("DungeonHpBar(Clone)(Clone)");
        // Adds 0.01 to the fill each frame until it reaches the target; for example, going from
        // 0.10 to 0.60 takes about 50 frames. When the fill is within 0.01 below 0.25, the sprite
        // switches back to the normal bar.
        while (hpBarTF.GetChild(0).GetComponent<Image>().fillAmount < hpPct)
        {
            if ((0.25f - hpBarTF.GetChild(0).GetComponent<Image>().fillAmount <= 0.01f) && (0.25f - hpBarTF.GetChild(0).GetComponent<Image>().fillAmount > 0))
            {
                hpBarTF.GetChild(0).GetComponent<Image>().sprite = PNGs.LoadSprite("bloodbar_hp");
            }
            hpBarTF.GetChild(0).GetComponent<Image>().fillAmount += 0.01f;
            yield return 0;
        }

        // Holds the finished bar for half a second before closing the UI.
        yield return new WaitForSeconds(0.5f);
        closeUI(0);

        yield break;
    }
}
