/*
 * Dungeon formation screen built on the character list base class. It shows one icon per formation
 * slot, sums battle points for slots 0 to 5 and for the remaining slots, and turns taps and drags
 * on slots into calls on onRemoveCharacter and onExchangeChar, which make the actual data change.
 * Awake wires the handlers and Start computes the canvas scale the drag code needs. A drag runs
 * the begin, drag and end handlers in that order, sharing dragIndex and the saved position and
 * sibling index, and isGridIsNull lets the owner cancel drags that start on an empty slot.
 */
using legend.battle.logic;
using Libra;
using Libra.Unity;
using Libra.Unity.UI;
using static Libra.Unity.UI.ComIconLayoutGroup;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using LitJson;
using com.tellaren.legend.net.protocol;

public class UIDungeonStart : UIBaseCharacterList, ISupplementalIcon
{
    /// <summary>
    /// Matched to m_ObjDungeonFormation by index; a slot's add button is shown while the slot is
    /// empty and hidden once the slot holds a character.
    /// </summary>
    public GameObject[] addBtns;
    public delegate void RemoveCharacter(int index);
    public RemoveCharacter onRemoveCharacter;
    public delegate void ExchangeChar(int i, int j);
    public ExchangeChar onExchangeChar;
    /// <summary>
    /// Called with a slot index at each drag stage; returning true makes the drag handlers do
    /// nothing for that slot.
    /// </summary>
    public delegate bool IsGridIsNull(int i);
    public IsGridIsNull isGridIsNull;
    /// <summary>
    /// 检查布阵中角色数量
    /// </summary>
    private Dictionary<int, ComIcon> alreadyChooseImgDic = new Dictionary<int, ComIcon>();
    private List<IconView> m_IncludedList = new List<IconView>();
    public Text firstForamationBattlePointTxt;
    public Text secondForamationBattlePointTxt;

    [SerializeField]
    private GameObject[] m_ObjDungeonFormation;
    [SerializeField]
    private Button m_BtnSetOff;
    [SerializeField]
    private Button helpPageBtn;    //帮助按钮

    /// <summary>
    /// Slot index found in BeginDragNowArmyIcon, then reused by the later drag stages and passed to
    /// the exchange callback as the source slot.
    /// </summary>
    private int dragIndex;
    private int oldSiblingIndex;
    private Vector2 oldAnchorPostion;
    private Vector2[] formationPostion;
    public Transform iconParent;
    /// <summary>
    /// The smaller of the width and height ratios between the screen and the canvas reference
    /// resolution, set in Start.
    /// </summary>
    private float scaleValue;

    public UnityAction onSetOff
    {
        set
        {
            m_BtnSetOff.onClick.AddListener(value);
        }
    }



    /// <summary>
    /// Data goes to the base list first so that RefreshIcons redraws from the new list.
    /// </summary>
    public void Refresh(List<CharacterData> charList)
    {
        SetData(charList);
        RefreshIcons();
    }


    public int GetMinIconCount()
    {
        return minGridCount;
    }

    public IconView CreateSupplementalIcon()
    {
        LegendCharGridIcon icon = new LegendCharGridIcon("character_empty3", false);
        return icon;
    }


    RectTransform CreateChildGameObject(Transform tf, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(tf.transform);
        RectTransform rect = go.AddComponent<RectTransform>();
        rect.anchoredPosition = Vector2.zero;
        rect.localScale = Vector3.one;
        return rect;
    }
    /// <summary>
    /// Finds the named child and makes sure it carries an Image. A missing child is created under
    /// tf with a zeroed position and unit scale. An existing child first loses its Text, because
    /// Unity allows only one Graphic component per GameObject, and Text and Image are both
    /// Graphics.
    /// </summary>
    protected Image GetImage(Transform tf, string name)
    {
        Transform childTf = tf.transform.FindChild(name);
        if (childTf == null)
        {
            return CreateChildGameObject(tf, name).gameObject.AddComponent<Image>();
        }

        Text txt = childTf.GetComponent<Text>();
        DestroyImmediate(txt);
        Image img = childTf.GetComponent<Image>();
        if (img == null)
        {
            img = childTf.gameObject.AddComponent<Image>();
        }
        return img;
    }

    List<PCharacter> m_CharacterList;

    static UnityAction are;

    /// <summary>
    /// 设置列表
    /// </summary>
    public void SetList(List<PCharacter> characterList)
    {
        m_CharacterList = characterList;
    }

    /// <summary>
    /// 默认排序
    /// </summary>
    public void RefreshDefault()
    {


    }
    /// <summary>
    /// 名字排序
    /// </summary>
    public void RefreshName()
    {


    }
    /// <summary>
    /// 稀有度
    /// </summary>
    public void RefreshRare()
    {

    }

    void RefreshUI(IComparer<PCharacter> comparer)
    {
    }

    /// <summary>
    /// dungeonFormation and addBtns are read at every index of m_ObjDungeonFormation, so both must
    /// be at least that long. A null entry marks an empty slot, which gets the empty icon, shows
    /// its add button and adds nothing to either total.
    /// </summary>
    public void RefreshDungeonFormation(List<CharacterData> dungeonFormation, bool reSet = false)
    {
        int firstFormationBattlePoint = 0;
        int secondFormationBattlePoint = 0;

        for (int i = 0; i < m_ObjDungeonFormation.Length; i++)
        {
            if (dungeonFormation[i] != null)
            {
                // Slots 0 to 5 count toward the first total and every later slot toward the
                // second. Each character's points come from its full data, looked up by id,
                // together with the player's items.
                if (i < 6)//前排
                {
                    firstFormationBattlePoint += BattlePointUtil.GetCharacterBattlePoint(GameData.GetInstance().GetCharacterByID(dungeonFormation[i].id), GameData.GetInstance().Player.items);
                }
                else//后排
                {
                    secondFormationBattlePoint += BattlePointUtil.GetCharacterBattlePoint(GameData.GetInstance().GetCharacterByID(dungeonFormation[i].id), GameData.GetInstance().Player.items);
                }
                m_ObjDungeonFormation[i].GetComponentInChildren<ComIcon>().SetupIcon(DungeonCharIcon.Create(dungeonFormation[i]));
                addBtns[i].SetActive(false);
            }
            else
            {
                m_ObjDungeonFormation[i].GetComponentInChildren<ComIcon>().SetupIcon(new LegendCharGridIcon("character_empty_D", true));
                addBtns[i].SetActive(true);
            }

            m_ObjDungeonFormation[i].transform.localScale.Set(0.9f, 0.9f, 0.9f);
        }

        firstForamationBattlePointTxt.text = firstFormationBattlePoint + "";
        secondForamationBattlePointTxt.text = secondFormationBattlePoint + "";
    }

    private void Awake()
    {
        for (int i = 0; i < m_ObjDungeonFormation.Length; i++)
        {
            m_ObjDungeonFormation[i].GetComponentInChildren<ComIcon>().SetupIcon(new LegendCharGridIcon("character_empty_D", true));
            addBtns[i].SetActive(true);
            m_ObjDungeonFormation[i].transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

            AddBtnDelegateEvent(m_ObjDungeonFormation[i], OnHandleObjDungeonFormation);
            AddBtnBeginDragDelegateEvent(m_ObjDungeonFormation[i], BeginDragNowArmyIcon);
            AddBtnDragDelegateEvent(m_ObjDungeonFormation[i], DragNowArmyIcon);
            AddBtnEndDragDelegateEvent(m_ObjDungeonFormation[i], EndDragNowArmyIcon);
        }
        InitSingleSelect(new CharFilter(), new CharSort());

        minGridCount = 20;
        formationPostion = new Vector2[m_ObjDungeonFormation.Length];
        for (int i = 0; i < formationPostion.Length; i++)
        {
            formationPostion[i] = (m_ObjDungeonFormation[i].transform as RectTransform).anchoredPosition;
        }

        helpPageBtn.onClick.AddListener(delegate ()
        {
            LogicUIHelpPage helpPage = new LogicUIHelpPage();
            helpPage.SetText(LocalizationManager.GetInstance().GetString("${HELP_BUTTON_DUNGEON}"));
            LegendRoot.GetInstance().ActiveObj(helpPage);
        });
    }

    private void Start()
    {
        // Worked example: a 2400x1080 screen against a 1280x720 reference gives 1.875 and 1.5, and
        // the smaller value, 1.5, is kept. The root canvas must carry a CanvasScaler, or this line
        // throws.
        float scaleWidth = (float)Screen.width / this.transform.root.GetComponent<CanvasScaler>().referenceResolution.x;//以宽的适配来进行计算
        float scaleHeight = (float)Screen.height / this.transform.root.GetComponent<CanvasScaler>().referenceResolution.y;
        scaleValue = scaleWidth < scaleHeight ? scaleWidth : scaleHeight;
    }

    /// <summary>
    /// dragIndex keeps its previous value if obj is not one of the slots. The click handler is
    /// taken off for the drag and put back in EndDragNowArmyIcon. The slot's position and sibling
    /// index are saved so they can be restored.
    /// </summary>
    void BeginDragNowArmyIcon(GameObject obj, Vector2 delta)
    {
        for (int i = 0; i < m_ObjDungeonFormation.Length; i++)
        {
            if (m_ObjDungeonFormation[i] == obj)
            {
                dragIndex = i;
            }
        }
        if (isGridIsNull != null && isGridIsNull(dragIndex))
        {
            return;
        }
        RemoveBtnDelegateEvent(m_ObjDungeonFormation[dragIndex], OnHandleObjDungeonFormation);
        oldAnchorPostion = (obj.transform as RectTransform).anchoredPosition;
        oldSiblingIndex = obj.transform.GetSiblingIndex();
        // A high sibling index puts the slot last among its siblings, so it draws above the other
        // slots while dragged.
        obj.transform.SetSiblingIndex(100);
    }

    void DragNowArmyIcon(GameObject obj, Vector2 delta)
    {
        if (isGridIsNull != null && isGridIsNull(dragIndex))
        {
            return;
        }
        for (int i = 0; i < m_ObjDungeonFormation.Length; i++)
        {
            // delta is used as a screen position. It is shifted so the screen centre is the
            // origin, divided by scaleValue into canvas units, then offset by the grandparent's
            // anchored position. Example: on a 1920x1080 screen with scale 1.5, a pointer at
            // (1260, 540) gives (200, 0) before the offset.
            if (m_ObjDungeonFormation[i] == obj)
            {
                (obj.transform as RectTransform).anchoredPosition = new Vector2((delta.x - Screen.width / 2) / scaleValue, (delta.y - Screen.height / 2) / scaleValue) - (obj.transform.parent.parent as RectTransform).anchoredPosition;
            }
        }
    }

    void EndDragNowArmyIcon(GameObject obj, Vector2 delta)
    {
        if (isGridIsNull != null && isGridIsNull(dragIndex))
        {
            return;
        }
        // Only the first other slot that the dragged slot overlaps is exchanged, because of the
        // break below.
        for (int i = 0; i < m_ObjDungeonFormation.Length; i++)
        {
            if (obj == m_ObjDungeonFormation[i])
            {
                continue;
            }
            if (IsFormationObjCollider(obj, m_ObjDungeonFormation[i]))
            {
                if (onExchangeChar != null)
                {
                    onExchangeChar(dragIndex, i);
                }
                break;
            }
        }
        // Whether or not an exchange happened, the dragged slot returns to its saved place and
        // layer; what each slot shows changes only through the callback's owner.
        AddBtnDelegateEvent(m_ObjDungeonFormation[dragIndex], OnHandleObjDungeonFormation);
        (obj.transform as RectTransform).anchoredPosition = oldAnchorPostion;
        obj.transform.SetSiblingIndex(oldSiblingIndex);
    }

    /// <summary>
    /// Overlap means the two anchored positions are no farther apart than half of obj2's width.
    /// With a 120-unit-wide slot, centres within 60 units count.
    /// </summary>
    bool IsFormationObjCollider(GameObject obj1, GameObject obj2)
    {
        RectTransform rect1 = obj1.transform as RectTransform;
        RectTransform rect2 = obj2.transform as RectTransform;
        if (Vector2.Distance(rect1.anchoredPosition, rect2.anchoredPosition) <= rect2.sizeDelta.x / 2)
        {
            return true;
        }
        return false;
    }

    private void OnHandleBtnDefaultSort()
    {
    }

    private void OnHandleBtnNameSort()
    {
        RefreshName();
    }

    private void OnHandleBtnRareSort()
    {
        RefreshRare();
    }

    /// <summary>
    /// A tap reports the slot's index for removal; nothing happens when no handler is set.
    /// </summary>
    private void OnHandleObjDungeonFormation(GameObject obj)
    {
        for (int i = 0; i < m_ObjDungeonFormation.Length; i++)
        {
            if (obj == m_ObjDungeonFormation[i])
            {
                if (onRemoveCharacter != null)
                {
                    onRemoveCharacter(i);
                }
            }
        }

    }
}
