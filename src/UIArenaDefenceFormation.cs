/*
 * Runs the arena defence formation panel, where slot icons can be tapped, dragged onto one another
 * or picked as leader. Start wires every tap and drag through AddEvents, and each resulting change
 * is reported through the public delegates rather than applied to formation data here. The leader
 * button enters a masking mode that blocks drags. In that mode, tapping a slot whose
 * leaderSelectFrame is showing moves the leader flag and reports the slot, and any slot tap ends
 * the mode. A drag saves the icon's position, sibling index and sort order when it starts and
 * restores all three when it ends.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
using Libra;
using com.tellaren.legend.net.protocol;
using static g.txt.TXTFactory;
using g.formula;
using DG.Tweening;
using legend.battle.logic;
using LitJson;

public class UIArenaDefenceFormation : BaseUGUI {


    [SerializeField]
    private Button escBtn;
    [SerializeField]
    private Button confirmBtn;
    /// <summary>
    /// A slot's array index is the index passed to every delegate. HideMaskObj and
    /// SetLeaderSelectTipsActive walk exactly six entries, so the array needs at least six.
    /// </summary>
    [SerializeField]
    private ComArenaIcon[] defenceFormation;
    [SerializeField]
    private GameObject maskObj;
    [SerializeField]
    private GameObject leaderBtn;

    public Canvas[] selfCharIconCanvas;

    public GameObject leaderFlagObj;

    public delegate void ExchangeChar(int i,int j);
    public delegate bool IsGridIsNull(int i);
    public delegate void NoParamFunc();
    public delegate void OneParamFunc(int i);
    /// <summary>
    /// A true answer for a slot stops any drag from it at every stage. When this is unset, all
    /// slots can be dragged.
    /// </summary>
    public IsGridIsNull isGridIsNull;
    public ExchangeChar onExchangeChar = null;
    public NoParamFunc showLeaderSelectTips = null;
    public OneParamFunc openCharacterList = null;
    public OneParamFunc setLeader = null;

    private int oldSiblingIndex;
    private int dragIndex;
    private Vector2 oldAnchorPostion;
    private float scaleValue;
    private bool isMasking;
    
    private int renderSort;

    public UnityEngine.Events.UnityAction onEsc
    {
        set
        {
            escBtn.onClick.AddListener(value);
        }
    }
    public UnityEngine.Events.UnityAction onConfirm
    {
        set
        {
            confirmBtn.onClick.AddListener(value);
        }
    }
    void Start()
    {
        isMasking = false;
        float scaleX;
        float scaleY;
        // Screen pixels per canvas unit: the smaller of the width and height ratios to the root
        // CanvasScaler's reference resolution. For example, a 1920x1080 screen against a 1280x720
        // reference gives 1.5.
        scaleX = Screen.width / transform.root.GetComponent<CanvasScaler>().referenceResolution.x;
        scaleY = Screen.height / transform.root.GetComponent<CanvasScaler>().referenceResolution.y;
        scaleValue = scaleX < scaleY ? scaleX : scaleY;
        AddEvents();
    }
    void Update()
    {

    }

    void OnFormationItem(GameObject obj)
    {
        for (int i = 0; i < defenceFormation.Length; i++)
        {
            if (defenceFormation[i].gameObject == obj)
            {
                Debug.Log("i" + i);
                if (isMasking)
                {
                    // Only slots given a frame by SetLeaderSelectTipsActive can become leader;
                    // tapping any other slot just leaves leader mode.
                    if (!obj.transform.FindChild("leaderSelectFrame").gameObject.activeSelf)
                    {
                        HideMaskObj();
                        return;
                    }
                    SetLeaderFlag(obj.transform);
                    if(setLeader!=null)
                    {
                        setLeader(i);
                    }
                    HideMaskObj();
                    break;
                }
                
                if (openCharacterList != null)
                {
                    openCharacterList(i);
                }
            }
        }
    }
    private void SetLeaderFlag(Transform tf)
    {
        // SetParent keeps the world transform by default, so the scale is reset to one and the
        // flag is pinned 5 units right and 5 down from its anchor in the new slot.
        leaderFlagObj.transform.SetParent(tf);
        leaderFlagObj.transform.localScale = Vector3.one;
        (leaderFlagObj.transform as RectTransform).anchoredPosition = new Vector2(5, -5);
    }

    private void AddEvents()
    {
        AddBtnDelegateEvent(leaderBtn, OnLeaderBtn);
        AddBtnDelegateEvent(maskObj, OnMaskObj);
        for (int i = 0; i < defenceFormation.Length; i++)
        {
            AddBtnDelegateEvent(defenceFormation[i].gameObject, OnFormationItem);
            AddBtnBeginDragDelegateEvent(defenceFormation[i].gameObject, BeginDragNowArmyIcon);
            AddBtnDragDelegateEvent(defenceFormation[i].gameObject, DragNowArmyIcon);
            AddBtnEndDragDelegateEvent(defenceFormation[i].gameObject, EndDragNowArmyIcon);
        }
    }
    public void SetForamtionData(int[] formationID,int leaderIndex)
    {
        // formationID needs an entry for every slot, and leaderIndex must be a valid slot index.
        for (int i = 0; i < defenceFormation.Length; i++)
        {
            PCharacter pcharacter = GameData.GetInstance().GetCharacterByID(formationID[i]);
            defenceFormation[i].SetData(pcharacter);
        }
        SetLeaderFlag(defenceFormation[leaderIndex].transform);
    }

    private void OnMaskObj(GameObject obj)
    {
        HideMaskObj();
    }
    private void HideMaskObj()
    {
        maskObj.SetActive(false);
        isMasking = false;
        for (int i = 0; i < 6; i++)
        {
            defenceFormation[i].transform.FindChild("leaderSelectFrame").gameObject.SetActive(false);
        }
        ModifyCharIconCanvansOverridSorting(false);
    }
    private void OnLeaderBtn(GameObject obj)
    {
        // Lets the icon canvases use their own sorting order while the mask shows; HideMaskObj
        // switches this back off.
        ModifyCharIconCanvansOverridSorting(true);
        maskObj.SetActive(true);
        isMasking = true;
        if (showLeaderSelectTips != null)
        {
            showLeaderSelectTips();
        }
    }

    public void SetLeaderSelectTipsActive(int[] formationID)
    {
        for (int i = 0; i < 6; i++)
        {
            Debug.LogError("i:"+i+" formationID:"+ formationID[i]);
                // Only nonzero ids get a selectable frame, so slots holding zero can't be picked
                // in OnFormationItem.
                if (formationID[i] != 0)
                {
                    defenceFormation[i].transform.FindChild("leaderSelectFrame").gameObject.SetActive(true);
                }
        }

    }

    private void ModifyCharIconCanvansOverridSorting(bool boolValue)
    {
        for (int i = 0; i < selfCharIconCanvas.Length; i++)
        {
            selfCharIconCanvas[i].overrideSorting = boolValue;
        }
    }
    private void BeginDragNowArmyIcon(GameObject obj, Vector2 delta)
    {
        // In leader mode nothing is recorded, and for a slot that isGridIsNull calls empty only
        // dragIndex is recorded. The drag and end handlers return early on the same checks.
        if (isMasking)
        {
            return;
        }
        for (int i = 0; i < defenceFormation.Length; i++)
        {
            if (defenceFormation[i].gameObject == obj)
            {
                dragIndex = i;
                Debug.LogError(dragIndex);
            }
        }
        if (isGridIsNull!=null&&isGridIsNull(dragIndex))
        {
            return;
        }
        oldAnchorPostion = (obj.transform as RectTransform).anchoredPosition;
        oldSiblingIndex = obj.transform.GetSiblingIndex();
        // A sibling index past the end clamps to last place, and sort order 100 lifts the canvas,
        // so the icon draws above the other slots. The slot object needs a Canvas component.
        obj.transform.SetSiblingIndex(100);
        renderSort = obj.GetComponent<Canvas>().sortingOrder;
        obj.GetComponent<Canvas>().sortingOrder = 100;
    }

    private void DragNowArmyIcon(GameObject obj, Vector2 delta)
    {
        if (isMasking)
        {
            return;
        }
        if (isGridIsNull != null && isGridIsNull(dragIndex))
        {
            return;
        }
        // delta is used as the pointer's screen position: its offset from the screen centre is
        // divided by scaleValue, then the grandparent's anchored position is subtracted. With
        // scale 1.5 on 1920x1080, a pointer at (1260, 540) gives (200, 0), and a grandparent at
        // (50, 0) puts the icon at (150, 0).
        for (int i = 0; i < defenceFormation.Length; i++)
        {
            if (defenceFormation[i].gameObject == obj)
            {
                //拖拽时   图标的同步 
                (obj.transform as RectTransform).anchoredPosition = new Vector2((delta.x - Screen.width / 2) / scaleValue, (delta.y - Screen.height / 2) / scaleValue) - (obj.transform.parent.parent as RectTransform).anchoredPosition;
            }
        }
    }

    private void EndDragNowArmyIcon(GameObject obj, Vector2 delta)
    {
        if (isMasking)
        {
            return;
        }

        if (isGridIsNull != null && isGridIsNull(dragIndex))
        {
            return;
        }

        // Only the first other slot the icon overlaps is reported, as onExchangeChar(dragIndex,
        // i). Neither icon is moved into a new slot here, and the dragged one is put back where it
        // started.
        for (int i = 0; i < defenceFormation.Length; i++)
        {
            if (obj == defenceFormation[i].gameObject)
            {
                continue;
            }
            if (IsFormationObjCollider(obj, defenceFormation[i].gameObject))
            {
                if (onExchangeChar != null)
                {
                    onExchangeChar(dragIndex, i);
                }
                break;
            }
        }
        (obj.transform as RectTransform).anchoredPosition = oldAnchorPostion;
        obj.transform.SetSiblingIndex(oldSiblingIndex);
        obj.GetComponent<Canvas>().sortingOrder = renderSort;
    }

    private bool IsFormationObjCollider(GameObject obj1, GameObject obj2)
    {
        RectTransform rect1 = obj1.transform as RectTransform;
        RectTransform rect2 = obj2.transform as RectTransform;

        // Overlap means the anchored positions are within half of obj2's width, e.g. 60 units for
        // a 120-wide slot. Anchored positions are parent-relative, so both rects need the same
        // parent and anchors.
        if (Vector2.Distance(rect1.anchoredPosition, rect2.anchoredPosition) <= rect2.sizeDelta.x / 2)
        {
            return true;
        }
        return false;
    }
}
