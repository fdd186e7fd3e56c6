/*
 * Drives the equipment tab: four worn-slot icons, a sortable and filterable grid of all equipment,
 * a details panel for the selected piece, and buttons to wear, take off, sell, upgrade or equip a
 * recommended set. The buttons change no data here; they raise the onXxxEquipment delegates with
 * the selected piece. The handlers for those delegates then call Refresh with the character's
 * data. Awake wires the filter, selection and buttons once and ends with a Refresh. Refresh
 * rebuilds the slots, grid and sort for the character and re-shows any selected piece. The
 * selected piece, m_SelectedEquipmentData, is the state shared by every details button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Libra.Unity.UI;
using UnityEngine.Events;
using UnityEngine.UI;

public class UICharacterEDUEquipment : BaseUGUI, ComIconLayoutGroup.ISupplementalIcon
{
    /// <summary>
    /// Keeps the base sort's order, but moves every piece the character cannot equip to the end,
    /// keeping their relative order. Example: base order A, B, C, D with B and D not equippable
    /// gives A, C, D, B after moving B, then A, C, B, D after moving D.
    /// </summary>
    public class EDUEquipmentSort : EquipmentSort
    {
        private CharacterData m_CharData;

        public EDUEquipmentSort(CharacterData charData)
        {
            m_CharData = charData;
        }

        public override List<IconView> Sort(List<IconView> list)
        {
            List<IconView> curList = base.Sort(list);

            // 不能装备的放到最后
            List<IconView> canNotEquip = new List<IconView>();
            foreach(IconView iconView in curList)
            {
                // Every icon in the list is expected to carry an EquipmentData in obj.
                EquipmentData equipmentData = iconView.obj as EquipmentData;
                if (!equipmentData.IsCanEquip(m_CharData))
                {
                    canNotEquip.Add(iconView);
                }
            }

            // Moved in a second loop because changing curList inside the first foreach would
            // invalidate its enumerator.
            foreach(IconView iconView in canNotEquip)
            {
                curList.Remove(iconView);
                curList.Add(iconView);
            }

            return curList;
        }
    }
    
    [SerializeField]
    private ComCharacterAbilityChange m_ComAbilityChange;
    [SerializeField]
    private ComCharacterSubAbilityChange m_ComSubAbilityChange;
    [SerializeField]
    private ComIconLayoutGroup m_Layout;
    [SerializeField]
    private ComIcon m_ComEquipment1;
    [SerializeField]
    private ComIcon m_ComEquipment2;
    [SerializeField]
    private ComIcon m_ComEquipment3;
    [SerializeField]
    private ComIcon m_ComEquipment4;
    /// <summary>
    /// Effect objects follow the slot order: helmet, weapon, armor, accessory.
    /// </summary>
    [SerializeField]
    private GameObject m_ComEquipmentEffect1;
    [SerializeField]
    private GameObject m_ComEquipmentEffect2;
    [SerializeField]
    private GameObject m_ComEquipmentEffect3;
    [SerializeField]
    private GameObject m_ComEquipmentEffect4;
    [SerializeField]
    private ComEquipmentSortDropdown m_SortDropdown;
    [SerializeField]
    private ComEquipmentFilterDropdown m_FilterDropdown;
    [SerializeField]
    private ComSingleSelectOnlyTap m_ComSelect;
    [SerializeField]
    private Animator m_AnimEquipmentDetails;
    [SerializeField]
    private ComEquipmentDetails m_ComEquipmentDetails;
    [SerializeField]
    private Button m_BtnCloseDetailsUI;
    [SerializeField]
    private Button m_BtnSell;
    [SerializeField]
    private GameObject m_GoDisableSell;
    [SerializeField]
    private Button m_BtnUpgrade;
    [SerializeField]
    private Button m_BtnTakeOff;
    [SerializeField]
    private Button m_BtnWear;
    [SerializeField]
    private Button m_BtnRecommend;
    /// <summary>
    /// Initialized to no-op delegates, so invoking one before a handler is assigned does nothing
    /// instead of throwing.
    /// </summary>
    public UnityAction<EquipmentData> onSellEquipment = (EquipmentData a) => { };
    public UnityAction<EquipmentData> onUpgradeEquipment = (EquipmentData a) => { };
    public UnityAction<EquipmentData> onWearEquipment = (EquipmentData a) => { };
    public UnityAction<EquipmentData> onTakeOffEquipment = (EquipmentData a) => { };
    private CharacterData m_CharData;
    private EquipmentFilter m_Filter;
    private EquipmentSort m_Sort;
    /// <summary>
    /// Set by any tap on a slot or a grid icon, and cleared only by the close-details button.
    /// </summary>
    private EquipmentData m_SelectedEquipmentData;
    /// <summary>
    /// Maps each worn slot's icon object to the piece in it, so a tap looks up what is worn at tap
    /// time.
    /// </summary>
    private Dictionary<GameObject, EquipmentData> m_EquipmentOnCharDic = new Dictionary<GameObject, EquipmentData>();

    /// <summary>
    /// Always plays the sound; only the four slot types also turn on a slot effect.
    /// </summary>
    public void PlayEquipmentEffect(ConstantItemType itemType)
    {
        AudioManager.GetInstance().PlaySound("Audio/UISFX/ME7");
        switch (itemType)
        {
            case ConstantItemType.Helmet:
                m_ComEquipmentEffect1.SetActive(true);
                break;
            case ConstantItemType.Weapon:
                m_ComEquipmentEffect2.SetActive(true);
                break;
            case ConstantItemType.Armor:
                m_ComEquipmentEffect3.SetActive(true);
                break;
            case ConstantItemType.Accessory:
                m_ComEquipmentEffect4.SetActive(true);
                break;
        }
    }

    public void Refresh(CharacterData charData)
    {
        m_CharData = charData;
        // Passing the same data as both before and after shows no stat change.
        m_ComAbilityChange.SetInc(charData, charData);
        m_ComSubAbilityChange.SetInc(m_CharData, m_CharData);

        // Cleared first because SetEquipment uses Dictionary.Add, which would throw on a key left
        // from the previous Refresh.
        m_EquipmentOnCharDic.Clear();
        SetEquipment(m_ComEquipment1, charData.headId, ConstantItemType.Helmet);
        SetEquipment(m_ComEquipment2, charData.weaponId, ConstantItemType.Weapon);
        SetEquipment(m_ComEquipment3, charData.armorId, ConstantItemType.Armor);
        SetEquipment(m_ComEquipment4, charData.accessoryId, ConstantItemType.Accessory);

        // Lists all equipment, including pieces worn by other characters.
        List<IconView> iconViewList = LegendItemIcon.Create(GameData.GetInstance().GetEquipmentDataList(), false);
        m_Layout.SetIconData(iconViewList);

        // A new sort is built on each refresh because it captures this character for its can-equip
        // check.
        m_Sort = new EDUEquipmentSort(m_CharData);
        m_SortDropdown.Init(m_Sort, BuildIconList);
        m_Layout.SetSortHandler(m_Sort);

        // Re-showing the selection updates the buttons and stat preview; for example, after a
        // wear, Wear is swapped for Take Off.
        if(m_SelectedEquipmentData != null)
        {
            ShowEquipmentData(m_SelectedEquipmentData);
        }
        BuildIconList();
    }

    /// <summary>
    /// Part of the supplemental-icon contract registered with the layout in Awake; always 16.
    /// </summary>
    public int GetMinIconCount()
    {
        return 16;
    }
    
    public IconView CreateSupplementalIcon()
    {
        return new LegendItemGridIcon();
    }

    private void BuildIconList()
    {
        m_Layout.Build(true, false);
    }

    /// <summary>
    /// A missing or non-equipment id gives an empty placeholder icon of that slot type with its tap
    /// removed. Otherwise the slot gets the item's icon, a dictionary entry and a tap that opens
    /// the details.
    /// </summary>
    private void SetEquipment(ComIcon comIcon, int equipmentId, ConstantItemType itemType)
    {
        EquipmentData equipmentData = GameData.GetInstance().GetItemData(equipmentId) as EquipmentData;
        comIcon.ClearIcon();

        if (equipmentData == null)
        {
            comIcon.SetupIcon(new LegendItemGridIcon(itemType));
            ComTapObject.UnsetupTouch(comIcon.gameObject);
        }
        else
        {
            comIcon.SetupIcon(LegendItemIcon.Create(equipmentData, false));
            m_EquipmentOnCharDic.Add(comIcon.gameObject, equipmentData);

            ComTapObject tap = ComTapObject.SetupTouch(comIcon.gameObject, true);
            tap.onTap = (GameObject go) => 
            {
                ShowEquipmentData(m_EquipmentOnCharDic[go]);
            };
        }
    }

    /// <summary>
    /// The filter, supplemental icons and selection handler are set on the layout before the
    /// closing Refresh builds the list.
    /// </summary>
    private void Awake()
    {
        m_Filter = new EquipmentFilter();
        m_Layout.SetFilterHandler(m_Filter);
        m_Layout.SetSupplementalIcon(this);
        m_FilterDropdown.Init(m_Filter, BuildIconList);
        m_ComSelect.onSelect = (IconView iconView) => 
        {
            ShowEquipmentData(iconView.obj as EquipmentData);
        };
        // Pieces the character cannot equip stay visible, sorted last, but cannot be selected.
        m_ComSelect.IsCanSelect = (IconView iconView) =>
        {
            EquipmentData ed = iconView.obj as EquipmentData;
            return ed.IsCanEquip(m_CharData);
        };
        m_Layout.SetSelectHandler(m_ComSelect);
        m_BtnCloseDetailsUI.onClick.AddListener(() =>
        {
            // Clearing the selection stops the next Refresh from reopening the details; the stat
            // display is reset to show no change.
            m_SelectedEquipmentData = null;
            m_AnimEquipmentDetails.SetBool("Open", false);
            m_ComAbilityChange.SetInc(m_CharData, m_CharData);
            m_ComSubAbilityChange.SetInc(m_CharData, m_CharData);
        });
        m_BtnSell.onClick.AddListener(() =>
        {
            // Button 1 in the sell dialog proceeds. If the piece is worn by someone, a second
            // warning query must also be confirmed. Each dialog is cancelled before its choice is
            // handled, and m_SelectedEquipmentData is read when the callback runs.
            LegendRoot.GetInstance().PopUserDefinedDialog(
                new LogicSellItemDialog(m_SelectedEquipmentData),
                (Libra.AlertDialog alertDialog, byte whichButton, int dialogId) =>
                {
                    alertDialog.Cancel();
                    if (whichButton == 1)
                    {
                        if(m_SelectedEquipmentData.owner != null)
                        {
                            LegendRoot.GetInstance().PopQueryDialog(
                                LocalizationManager.GetInstance().GetString("${UI_WARNING_53}"),
                                (Libra.AlertDialog alertDialog2, byte whichButton2, int dialogId2) =>
                                {
                                    alertDialog2.Cancel();
                                    if (whichButton2 == 1)
                                    {
                                        onSellEquipment(m_SelectedEquipmentData);
                                    }
                                },
                                -1,
                                string.Empty,
                                string.Empty);
                        }
                        else
                        {
                            onSellEquipment(m_SelectedEquipmentData);
                        }
                    }
                },
                -1);
        });
        m_BtnUpgrade.onClick.AddListener(() =>
        {
            onUpgradeEquipment(m_SelectedEquipmentData);
        });
        m_BtnWear.onClick.AddListener(() =>
        {
            onWearEquipment(m_SelectedEquipmentData);
        });
        m_BtnTakeOff.onClick.AddListener(() =>
        {
            onTakeOffEquipment(m_SelectedEquipmentData);
        });
        // For each slot type, picks the highest battle point piece that is unworn or worn by this
        // character and that it can equip. It then raises onWearEquipment for each piece found, in
        // the order helmet, armor, weapon, accessory.
        m_BtnRecommend.onClick.AddListener(() =>
        {
            EquipmentData helmet = null;
            EquipmentData armor = null;
            EquipmentData weapon = null;
            EquipmentData accessory = null;
            List<EquipmentData> equipList = GameData.GetInstance().GetEquipmentDataList();
            foreach (EquipmentData equipData in equipList)
            {
                if((equipData.owner == null || equipData.owner.id == m_CharData.id) && equipData.IsCanEquip(m_CharData))
                {
                    if(equipData.itemType == ConstantItemType.Helmet)
                    {
                        helmet = CompareGetBest(helmet, equipData, m_CharData);
                    }
                    else if (equipData.itemType == ConstantItemType.Armor)
                    {
                        armor = CompareGetBest(armor, equipData, m_CharData);
                    }
                    else if (equipData.itemType == ConstantItemType.Weapon)
                    {
                        weapon = CompareGetBest(weapon, equipData, m_CharData);
                    }
                    else if (equipData.itemType == ConstantItemType.Accessory)
                    {
                        accessory = CompareGetBest(accessory, equipData, m_CharData);
                    }
                }
            }
            if (helmet != null)
            {
                onWearEquipment(helmet);
            }
            if (armor != null)
            {
                onWearEquipment(armor);
            }
            if (weapon != null)
            {
                onWearEquipment(weapon);
            }
            if (accessory != null)
            {
                onWearEquipment(accessory);
            }
        });

        Refresh(m_CharData);
    }

    /// <summary>
    /// A null first piece yields the second. Otherwise each piece is scored as the character's
    /// battle point while wearing it, and ties keep the first. For example, 120 against 120 returns
    /// equipData1, so the earliest piece seen in the list is kept.
    /// </summary>
    protected EquipmentData CompareGetBest(EquipmentData equipData1, EquipmentData equipData2, CharacterData charData)
    {
        if(equipData1 == null)
        {
            return equipData2;
        }
        
        int battlePoint1 = legend.battle.logic.BattlePointUtil.GetCharacterWithEquipmentBattlePoint(charData.PCharacter, equipData1.PItem);
        int battlePoint2 = legend.battle.logic.BattlePointUtil.GetCharacterWithEquipmentBattlePoint(charData.PCharacter, equipData2.PItem);

        return battlePoint1 >= battlePoint2 ? equipData1 : equipData2;
    }

    /// <summary>
    /// The selection is stored even while inactive, because a coroutine cannot be started on an
    /// inactive object.
    /// </summary>
    private void ShowEquipmentData(EquipmentData data)
    {
        m_SelectedEquipmentData = data;
        if (gameObject.activeSelf)
        {
            StartCoroutine(StartSetEquipmentData(data));
        }
    }

    private IEnumerator StartSetEquipmentData(EquipmentData data)
    {
        // After one frame the panel fills from the field, so a selection made during that frame is
        // the one shown.
        yield return 0;
        m_AnimEquipmentDetails.SetBool("Open", true);
        m_ComEquipmentDetails.Set(m_SelectedEquipmentData);
        // A worn piece offers Take Off and shows no stat change; any other piece offers Wear and
        // previews the stats after wearing it.
        if (m_CharData.IsWearThisEquipment(m_SelectedEquipmentData))
        {
            m_BtnWear.gameObject.SetActive(false);
            m_BtnTakeOff.gameObject.SetActive(true);
            m_ComAbilityChange.SetInc(m_CharData, m_CharData);
            m_ComSubAbilityChange.SetInc(m_CharData, m_CharData);
        }
        else
        {
            m_BtnWear.gameObject.SetActive(true);
            m_BtnTakeOff.gameObject.SetActive(false);
            m_ComAbilityChange.SetInc(m_CharData, CharacterData.WearEquipment(m_CharData, m_SelectedEquipmentData));
            m_ComSubAbilityChange.SetInc(m_CharData, CharacterData.WearEquipment(m_CharData, m_SelectedEquipmentData));
        }
        // A piece with an owner cannot be sold from here; the disabled-sell marker replaces the
        // button.
        bool hasOwner = data.owner != null;
        m_BtnSell.gameObject.SetActive(!hasOwner);
        m_GoDisableSell.SetActive(hasOwner);
    }
}
