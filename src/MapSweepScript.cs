/*
 * Controls a sweep dialog that shows the sweep ticket count from GameData, the drop icons of a
 * chosen level and a count label. When the sweep button is pressed, it reports the requested
 * number of sweeps through onSweep. The owner fills the dialog by calling SetDropList and
 * SetMultipleTimes and assigns onSweep and onCloseBtn. With the toggle off the callback gets 1;
 * otherwise it gets the value last passed to SetMultipleTimes, which is 0 if that was never
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

using legend.battle.logic;


public class MapSweepScript : Libra.Unity.UI.BaseUGUI
{
    public Button sweepBtn;
    public Button exitBtn;

    public Libra.Unity.UI.ComIcon[] dropList;
    public Text multipleText;
    public Toggle multipleToggle;

    public OnSweep onSweep;

    public delegate void OnSweep(int i);

    public Text ticketsNum;

    private int multipleTimes;

    /// <summary>
    /// Each assignment adds another listener to the exit button, and earlier listeners are not
    /// removed.
    /// </summary>
    public UnityEngine.Events.UnityAction onCloseBtn
    {
        set
        {
            exitBtn.onClick.AddListener(value);
        }
    }

	// Use this for initialization
	void Awake ()
	{
        AddBtnDelegateEvent(sweepBtn.gameObject, OnSweepBtn);
    }
	
	void Start () {
        ticketsNum.text = GameData.GetInstance().GetSweepTicketsCount() + "";
        // The Image on the "Mask" child is switched off and a BgMask prefab is placed under it.
        // The prefab is stretched to fill the mask with zero offsets and moved to the first
        // sibling so it draws behind the mask's other children.
        Transform maskObj = gameObject.transform.FindChild("Mask");
        maskObj.GetComponent<Image>().enabled = false;

        GameObject bg_mask_go = Util3D.CreatePrefabGameObject("UI/System/BgMask");
        bg_mask_go.name = "BG_MASK";
        bg_mask_go.transform.parent = maskObj;
        bg_mask_go.GetComponent<RectTransform>().offsetMin = Vector3.zero;
        bg_mask_go.GetComponent<RectTransform>().offsetMax = Vector3.zero;
        bg_mask_go.GetComponent<RectTransform>().localScale = Vector3.one;
        bg_mask_go.transform.SetAsFirstSibling();
    }

    /// <summary>
    /// Reads the four drop icon IDs from the level table for this level and difficulty, in slot
    /// order.
    /// </summary>
    public void SetDropList(int levelid, int difficulty) {
        g.txt.TXTFactory.TXTlevel _level = legend.battle.logic.LevelReader.GetInstance().GetTable(levelid, difficulty);
        List<int> dropItemList = new List<int>();
        dropItemList.Add(_level.drop_icon1);
        dropItemList.Add(_level.drop_icon2);
        dropItemList.Add(_level.drop_icon3);
        dropItemList.Add(_level.drop_icon4);

        for (int i = 0; i < dropList.Length; i++) {
            if (dropList[i] != null)
            {
                // ID 0 hides the slot. IDs below 3000 show a level 1 character icon and other IDs
                // show an item icon with count 1. Example: 1205 gives a character icon and 3012
                // gives an item icon.
                if (dropItemList[i] != 0)
                {
                    if (dropItemList[i] < 3000)
                    {
                        var pChar = new com.tellaren.legend.net.protocol.PCharacter();
                        pChar.characterId = dropItemList[i];
                        pChar.lv = 1;
                        var iconStrong = (LegendCharIcon)LegendCharIcon.Create(new CharacterData(pChar));
                        // Long touch for details is turned off on these drop previews.
                        iconStrong.enableLongTouchForDetail = false;
                        dropList[i].SetupIcon(iconStrong);
                        dropList[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        dropList[i].SetupIcon(LegendItemIcon.Create(BaseTxtItemData.Create(dropItemList[i], (short)1)));
                        dropList[i].gameObject.SetActive(true);
                    }
                }
                else
                {
                    dropList[i].gameObject.SetActive(false);
                }
            }
        }
    }

    public void SetMultipleTimes(int maxTimes)
    {
        multipleTimes = maxTimes;
        // The count is formatted into the localized "${UI_BAT_10}" text.
        multipleText.text = LocalizationManager.GetInstance().GetString("${UI_BAT_10}",multipleTimes);
    }

    void OnSweepBtn(GameObject obj)
    {
        if(onSweep != null)
        {
            if (!multipleToggle.isOn)
            {
                onSweep(1);
            }
            else
            {
                onSweep(multipleTimes);
            }
        }
    }
}
