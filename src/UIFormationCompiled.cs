/*
 * Formation screen with six character slots. SetComFormationCharacter must run before SetOneChar
 * or SetData, because it creates the slot components those methods index into. Button taps and
 * slot drags become delegate calls, while the owner supplies the data and handles swaps. Two flags
 * gate input: isInSettingFormation, toggled by the formation-change button, switches slots from
 * tap-to-pick to drag-to-swap, and isDragging blocks the other buttons during a drag. Static flags
 * let outside code run the cheat callback on the next Update and see that a swap happened.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Libra.Unity.UI;

public class UIFormationCompiled : BaseUGUI {
    /// <summary>
    /// Polled in Update: setting it true from anywhere runs cheatFunc once on the next frame, after
    /// which it is reset.
    /// </summary>
    public static bool CheatSetOneChar = false;
    /// <summary>
    /// Set true after each drag that invokes onExchangeChar; nothing in this class resets it.
    /// </summary>
    public static bool ExchangeCharOver = false;


    public Text titleTxt;

    public GameObject tempObj;

    /// <summary>
    /// Slot containers, indexed the same as formationCharList and charBGList. The index here is the
    /// value passed to onChangeCharacter and onExchangeChar.
    /// </summary>
    public Transform[] charListParent;
    public Transform[] charBGList;

    /// <summary>
    /// Filled with six instances by SetComFormationCharacter and stays null until that call.
    /// </summary>
    private ComFormationCharacter[] formationCharList;

    public Button formationDetailBtn;
    public Button elementCorrelationBtn;
    public Button recommendBtn; 
    public Button formationChangeBtn;
    public Button escBtn;
    public Button battleBtn;
    public Button rightBtn;
    public Button leftBtn;

    public Button character3DCloseBtn;

    /// <summary>
    /// Edit mode toggled by formationChangeBtn. While it is true, slot taps and the side, detail
    /// and element buttons are ignored, and slots can be dragged.
    /// </summary>
    private bool isInSettingFormation = false;
    private bool isDragging = false;
    /// <summary>
    /// Slot picked in BeginDragNowArmyIcon. Drag and end-drag events from any other slot are
    /// ignored, and the value stays as it is after the drag ends.
    /// </summary>
    private int dragIndex = -1;

    /// <summary>
    /// Saved when a drag starts so EndDragNowArmyIcon can restore the slot's hierarchy order and
    /// position, whether or not a swap occurred.
    /// </summary>
    private int oldSiblingIndex = 0;
    private Vector2 oldAnchorPostion;
    /// <summary>
    /// Smaller of the two screen-to-reference ratios. Drag positions are divided by it to turn
    /// screen pixels into canvas units.
    /// </summary>
    private float scaleValue = 1f;

    public delegate void ExchangeChar (int i, int j);
    public ExchangeChar onExchangeChar;

    public delegate void OneIntParamFunc (int index);
    public OneIntParamFunc onChangeCharacter;

    public delegate void OneBoolParamFunc (bool bValue);
    public OneBoolParamFunc onLeftRightBtn;

    public delegate void NoParamFunc ();
    public NoParamFunc onDetailInfo;
    public NoParamFunc onElementCorrelationBtn;
    public NoParamFunc cheatFunc;

    public delegate void CharacterDataParamFunc (CharacterData cData);
    public CharacterDataParamFunc onCharacter3D;

    /// <summary>
    /// These setters add to the button's onClick, so repeated assignment adds more handlers instead
    /// of replacing one.
    /// </summary>
    public UnityAction onEscBtn {
        set {
            escBtn.onClick.AddListener (value);
        }
    }

    public UnityAction onBattleBtn {
        set {
            battleBtn.onClick.AddListener (value);
        }
    }

    public UnityAction onRecommendBtn {
        set {
            recommendBtn.onClick.AddListener (value);
        }
    }

    public GameObject sixmanLeaderObj;
    private string sixCharFrameName ="basic_02";
    private string defaultFrameName="basic_01";

    // Use this for initialization
    void Start () {

        // Uses the root CanvasScaler's reference resolution. For example, a 1920x1080 screen with
        // a 960x640 reference gives mx 2 and my 1.6875, so scaleValue becomes 1.6875.
        float mx = Screen.width / transform.root.GetComponent<CanvasScaler> ().referenceResolution.x;
        float my = Screen.height / transform.root.GetComponent<CanvasScaler> ().referenceResolution.y;

        scaleValue = mx < my ? mx : my;

        // false means left and true means right; both are ignored while dragging or in edit mode.
        AddBtnDelegateEvent (leftBtn.gameObject, o => {
            if (isDragging) return;

            if (isInSettingFormation) return;
            if (onLeftRightBtn != null) onLeftRightBtn.Invoke (false);
        });
        AddBtnDelegateEvent (rightBtn.gameObject, o => {
            if (isDragging) return;

            if (isInSettingFormation) return;
            if (onLeftRightBtn != null) onLeftRightBtn.Invoke (true);
        });


        // Every slot gets a tap handler and the three drag handlers; isInSettingFormation decides
        // which of them act.
        for (int i = 0; i < charListParent.Length; i++) {
            AddBtnDelegateEvent (charListParent[i].gameObject, OnCharListParentEvent);

            AddBtnBeginDragDelegateEvent (charListParent[i].gameObject, BeginDragNowArmyIcon);
            AddBtnDragDelegateEvent (charListParent[i].gameObject, DragNowArmyIcon);
            AddBtnEndDragDelegateEvent (charListParent[i].gameObject, EndDragNowArmyIcon);
        }
        // Toggles edit mode and switches the button's colour, sprite, localized label and blink to
        // match. This is ignored mid-drag, because leaving edit mode before EndDragNowArmyIcon
        // runs would make it return early without restoring the slot.
        AddBtnDelegateEvent (formationChangeBtn.gameObject, o => {
            if (isDragging) return;

            if (!isInSettingFormation) {
                isInSettingFormation = true;
                formationChangeBtn.GetComponentInChildren<Text> ().color = Color.yellow;
                formationChangeBtn.GetComponent<Image> ().SetImage ("button_activate");
                formationChangeBtn.GetComponentInChildren<Text> ().text = LocalizationManager.GetInstance ().GetString ("${UI_EQU_45}");
                formationChangeBtn.GetComponentInChildren<UguiAutoBlink> ().StartFader ();
            } else {
                isInSettingFormation = false;
                formationChangeBtn.GetComponentInChildren<Text> ().color = Color.white;
                formationChangeBtn.GetComponent<Image> ().SetImage ("button_blueb1");
                formationChangeBtn.GetComponentInChildren<Text> ().text = LocalizationManager.GetInstance ().GetString ("${UI_BAT_26}");
                formationChangeBtn.GetComponentInChildren<UguiAutoBlink> ().StopFade (1.0f);
            }

        });

        AddBtnDelegateEvent (formationDetailBtn.gameObject, o => {
            if (isDragging) return;
            if (isInSettingFormation) return;

            if (onDetailInfo != null) onDetailInfo();
        });
        AddBtnDelegateEvent (elementCorrelationBtn.gameObject, o => {
            if (isDragging) return;
            if (isInSettingFormation) return;

            if (onElementCorrelationBtn != null) onElementCorrelationBtn();
        });

        // Hides the recommend button and moves the element button to a fixed anchored position,
        // overriding the prefab layout.
        recommendBtn.gameObject.SetActive(false);
        elementCorrelationBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -223);
    }

    void Update () {
        if (CheatSetOneChar) {
            CheatSetOneChar = false;
            cheatFunc();
        }
    }
    /// <summary>
    /// Finds the tapped slot's index by comparing game objects and reports it. Nothing happens in
    /// edit mode, where slots are dragged instead.
    /// </summary>
    private void OnCharListParentEvent (GameObject obj) {
        if (isInSettingFormation) return;

        for (int i = 0; i < charListParent.Length; i++) {
            if (obj == charListParent[i].gameObject) {
                if (onChangeCharacter != null) onChangeCharacter(i);
            }
        }
    }

    /// <summary>
    /// Creates exactly six slot views from tempObj, so charListParent needs at least six entries.
    /// Sibling index 1 places each view after its slot's first child, and scale and position are
    /// reset after reparenting.
    /// </summary>
    public void SetComFormationCharacter () {
        formationCharList = new ComFormationCharacter[6];
        for (int i = 0; i < 6; i ++) {
            GameObject obj = Instantiate (tempObj) as GameObject;
            obj.transform.SetParent (charListParent[i]);
            obj.transform.SetSiblingIndex (1);
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            formationCharList[i] = obj.GetComponent<ComFormationCharacter> ();
        }
    }

    /// <summary>
    /// Looks up each id through GameData and fills the slot with the same index; if the lookup
    /// gives null, SetOneChar hides that slot's view.
    /// </summary>
    public void SetData (int[] formationCharId) {
        for (int i = 0; i < formationCharId.Length; i++) {
            CharacterData cData = GameData.GetInstance ().GetCharacterDataByID (formationCharId[i]);
            SetOneChar (i, cData);
        }
    }

    /// <summary>
    /// Negative indices are ignored. A null character hides the view but the frame is still
    /// restyled. isSixMan switches the frame sprite, label and outline colour, and moves the shared
    /// sixmanLeaderObj under this slot; the other branch leaves that object where it is.
    /// </summary>
    public void SetOneChar (int index, CharacterData cData, bool isSixMan = false) {
        if (index < 0) return;
        if (cData == null)
        {
            formationCharList[index].gameObject.SetActive(false);
        }
        else
        {
            formationCharList[index].gameObject.SetActive(true);
            formationCharList[index].SetData(cData);
            // Routes the view's 3D button through ShowCharacter3D to the onCharacter3D delegate.
            formationCharList[index].onCharacter3DBtn = ShowCharacter3D;
        }
        if(!isSixMan)
        {
            charBGList[index].GetComponent<Image>().SetImage(defaultFrameName);
            formationCharList[index].transform.parent.GetComponent<Image>().SetImage(defaultFrameName);
            charListParent[index].GetComponentInChildren<Text>().text = "SELECT";
            // Channel values are divided by 255 to map byte values into Unity's 0 to 1 colour
            // range.
            charListParent[index].GetComponentInChildren<Outline>().effectColor = new Color(255f / 255f, 83f / 255f, 83f / 255f, 100f / 255f);
        }
        else
        {
            charBGList[index].GetComponent<Image>().SetImage(sixCharFrameName);
            formationCharList[index].transform.parent.GetComponent<Image>().SetImage(sixCharFrameName);
            charListParent[index].GetComponentInChildren<Text>().text = "FRIEND";
            charListParent[index].GetComponentInChildren<Outline>().effectColor = new Color(32f / 255f, 117f / 255f, 255f / 255f, 100f / 255f);
            sixmanLeaderObj.SetActive(true);
            sixmanLeaderObj.transform.SetParent(charListParent[index]);
            sixmanLeaderObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(20, -15);
        }
        // Runs after every slot update, so SetData with six ids unloads unused assets and collects
        // garbage six times.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    private void ShowCharacter3D (CharacterData tempCharData) {
        if (onCharacter3D != null) onCharacter3D(tempCharData);
    }

    /// <summary>
    /// Shows a localized prefix followed by the 1-based number; index 0 appears as 1.
    /// </summary>
    public void ModifyItem (int index) {
        titleTxt.text = LocalizationManager.GetInstance ().GetString("${UI_BAT_27}") + (index + 1);
    }

    /// <summary>
    /// Starts only in edit mode and when no drag is active. Raising the sibling index moves the
    /// slot toward the end of its parent's children so it draws over the other slots.
    /// </summary>
    private void BeginDragNowArmyIcon (GameObject obj, Vector2 delta) {
        if (isDragging) return;
        if (!isInSettingFormation) return;

        for (int i = 0; i < charListParent.Length; i++) {
            if (charListParent[i].gameObject == obj) {
                dragIndex = i;
            }
        }
        oldAnchorPostion = (obj.transform as RectTransform).anchoredPosition;
        oldSiblingIndex = obj.transform.GetSiblingIndex ();
        obj.transform.SetSiblingIndex (100);
        isDragging = true;
    }
    private void DragNowArmyIcon (GameObject obj, Vector2 delta) {
        if (!isInSettingFormation) return;

        // Drags from any slot other than dragIndex are ignored. delta is used as an absolute
        // screen position, shifted to the screen centre and divided by scaleValue. For example, a
        // 1920-wide screen, x 1460 and scaleValue 2 give anchored x 250.
        for (int i = 0; i < charListParent.Length; i++) {
            if (charListParent[i].gameObject == obj) {
                if (dragIndex != i) {
                    return;
                }
                Debug.Log ("delta:" + delta);
                (obj.transform as RectTransform).anchoredPosition = new Vector2 ((delta.x - Screen.width / 2) / scaleValue, (delta.y - Screen.height / 2) / scaleValue);
            }
        }
    }
    /// <summary>
    /// Scans slots in order and swaps with the first other slot whose position lies within half its
    /// width of the dragged slot. During the SetFormation tutorial only slot 3 is accepted, and any
    /// other hit ends the scan without a swap. After the scan, the slot returns to its saved
    /// position and sibling order.
    /// </summary>
    private void EndDragNowArmyIcon (GameObject obj, Vector2 delta) {
        if (!isInSettingFormation) return;
        for (int i = 0; i < charListParent.Length; i++) {
            if (obj == charListParent[i].gameObject) {
                if (dragIndex != i) {
                    return;
                }
            } else {
                if (IsFormationObjCollider (obj, charListParent[i].gameObject)) {
                    if (TutorialManagerHelper.IsTutorialRunning (TutorialType.SetFormation)) {
                        if (i != 3) {
                            break;
                        }
                    }
                    if (onExchangeChar != null) {
                        onExchangeChar (dragIndex, i);
                        ExchangeCharOver = true;
                    }
                    break;
                }
            }
        }
        (obj.transform as RectTransform).anchoredPosition = oldAnchorPostion;
        obj.transform.SetSiblingIndex (oldSiblingIndex);
        isDragging = false;
    }

    /// <summary>
    /// Compares anchored positions only, so the result fits only slots that share a parent and
    /// anchors. It is true when the centres are no farther apart than half of obj2's width; a width
    /// of 200 allows a distance of 100 or less.
    /// </summary>
    private bool IsFormationObjCollider (GameObject obj1, GameObject obj2) {
        RectTransform rect1 = obj1.transform as RectTransform;
        RectTransform rect2 = obj2.transform as RectTransform;

        if (Vector2.Distance (rect1.anchoredPosition, rect2.anchoredPosition) <= rect2.sizeDelta.x / 2) {
            return true;
        }
        return false;
    }

    public void HideBattleBtn () {
        battleBtn.gameObject.SetActive (false);
    }
}
