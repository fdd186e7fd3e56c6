/*
 * Runs the equipment bag screen. OnCreate loads the shared bag prefab, adds browse, sell and
 * upgrade views to it, and wires their callbacks to send network requests or open other screens.
 * Server answers come back through the three OnMsg handlers. Each handler relaunches the matching
 * view and plays a sound, so the views change only after the server answers. The upgrade path
 * shares state between its request callback and its response handler: the last upgraded item and
 * its level before the request. The switch callback replaces this screen with LogicItemBag, which
 * switches back the same way.
 */
using UnityEngine;
using System.Collections.Generic;
using Libra.Unity;
using Libra.Unity.UI;

public class LogicEquipmentBag : LIBUnityUIObj<UIBaseBag>
{
    private UIBrowseEquipment m_UIBrowseEquipment;

    private UISellEquipment m_UISellEquipment;

    private UIUpgradeEquipment m_UIUpgradeEquipment;

    /// <summary>
    /// Item sent in the last upgrade request, paired with m_LastEquimentLv. OnMsg_EquipmentUpgrade
    /// reads both, so they must be set before the request goes out.
    /// </summary>
    private EquipmentData m_LastUpgradeEquipmentData;

    private int m_LastEquimentLv;

    protected UIBrowseEquipment browseEquipment
    {
        get
        {
            return this.m_UIBrowseEquipment;
        }
        
    }

    protected UISellEquipment sellEquipment
    {
        get
        {
            return this.m_UISellEquipment;
        }
        
    }

    protected UIUpgradeEquipment upgradeEquipment
    {
        get
        {
            return this.m_UIUpgradeEquipment;
        }
        
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        this.SetPrefab("UI/Bag/UIBag", string.Empty);
        // All three views are added to the GameObject of UIScript, so they share one prefab
        // instance. Each Open method below relaunches one of them.
        this.m_UIBrowseEquipment = this.UIScript.gameObject.AddComponent<UIBrowseEquipment>();
        this.m_UIBrowseEquipment.onTapEsc = new UnityEngine.Events.UnityAction(this.Finish);
        this.m_UIBrowseEquipment.onTapSellInBulk = new UnityEngine.Events.UnityAction(this.OpenSellUI);
        this.m_UIBrowseEquipment.onUpgradeEquipment = delegate(EquipmentData data)
        {
            this.OpenUpgradeUI(data);
        };
        this.m_UIBrowseEquipment.onWearEquipment = delegate(EquipmentData data)
        {
            // Only characters for which data.IsCanEquip returns true are offered. An empty list
            // still opens the character picker.
            List<CharacterData> characterList = GameData.GetInstance().GetCharacterList();
            List<CharacterData> list = new List<CharacterData>();
            foreach (CharacterData current in characterList)
            {
                if (data.IsCanEquip(current))
                {
                    list.Add(current);
                }
            }
            LogicCharacterList logicCharacterList = new LogicCharacterList(list);
            logicCharacterList.onSelectCharacter = delegate(CharacterData charData)
            {
                // While the equipment tutorial runs, the item id is written straight into
                // equipment1 and the wear response handler is called directly with null. Otherwise
                // CharacterData.DoWearEquipment handles the choice. Either way the picker is
                // cancelled afterwards.
                if (TutorialManagerHelper.IsTutorialRunning(TutorialType.Equipment))
                {
                    charData.PCharacter.equipment1 = data.id;
                    this.OnMsg_EquipmentWear(null);
                }
                else
                {
                    CharacterData.DoWearEquipment(charData, data);
                }
                LegendRoot.GetInstance().CancelObj(logicCharacterList);
            };
            LegendRoot.GetInstance().ActiveObj(logicCharacterList);
        };
        this.m_UIBrowseEquipment.onTapSwitch = delegate
        {
            this.Finish();
            LegendRoot.GetInstance().ActiveObj(new LogicItemBag());
        };
        this.m_UISellEquipment = this.UIScript.gameObject.AddComponent<UISellEquipment>();
        this.m_UISellEquipment.onTapCancel = new UnityEngine.Events.UnityAction(this.OpenBrowseUI);
        // Sends the chosen list to the server. The sell view is relaunched only when
        // OnMsg_EquipmentSell receives the answer.
        this.m_UISellEquipment.onSellEquipment = delegate(List<BaseTxtItemData> datalist)
        {
            Debug.Log("SellEquipment " + datalist.Count);
            NetworkManager.GetHandler().SendRequest(new SellItemRequest(datalist));
        };
        this.m_UIUpgradeEquipment = this.UIScript.gameObject.AddComponent<UIUpgradeEquipment>();
        this.m_UIUpgradeEquipment.onTapCancel = new UnityEngine.Events.UnityAction(this.OpenBrowseUI);
        this.m_UIUpgradeEquipment.onUpgradeEquipment = delegate(EquipmentData data,List<BaseTxtItemData> materialList)
        {
            Debug.Log("UpgradeEquipment " + materialList.Count);
            // The level is captured before the request. For example, a level 3 item stays recorded
            // as 3 while the response handler refreshes data.lv.
            this.m_LastUpgradeEquipmentData = data;
            this.m_LastEquimentLv = this.m_LastUpgradeEquipmentData.lv;
            NetworkManager.GetHandler().SendRequest(new EquipmentUpgradeRequest(data, materialList));
        };
        // Each id is paired with its handler here, and the same pairs are cancelled in OnDestroy.
        // Keep both lists in step when adding a response.
        NetworkManager.GetHandler().RegisterResponseReceiver(1040, new UnityEngine.Events.UnityAction<LResponse>(this.OnMsg_EquipmentSell));
        NetworkManager.GetHandler().RegisterResponseReceiver(1075, new UnityEngine.Events.UnityAction<LResponse>(this.OnMsg_EquipmentUpgrade));
        NetworkManager.GetHandler().RegisterResponseReceiver(1018, new UnityEngine.Events.UnityAction<LResponse>(this.OnMsg_EquipmentWear));
        this.OnFirstOpenUI();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(1040, new UnityEngine.Events.UnityAction<LResponse>(this.OnMsg_EquipmentSell));
        NetworkManager.GetHandler().CancelResponseReceiver(1075, new UnityEngine.Events.UnityAction<LResponse>(this.OnMsg_EquipmentUpgrade));
        NetworkManager.GetHandler().CancelResponseReceiver(1018, new UnityEngine.Events.UnityAction<LResponse>(this.OnMsg_EquipmentWear));
    }

    /// <summary>
    /// A virtual hook that lets a subclass open a different first view; the default opens the
    /// browse view. OnCreate calls it last, after every view and receiver is in place.
    /// </summary>
    protected virtual void OnFirstOpenUI()
    {
        this.OpenBrowseUI();
    }

    protected void OpenBrowseUI()
    {
        this.m_UIBrowseEquipment.Launch();
    }

    protected void OpenSellUI()
    {
        this.m_UISellEquipment.Launch();
    }

    protected void OpenUpgradeUI(EquipmentData data)
    {
        this.m_UIUpgradeEquipment.Launch(data);
    }

    /// <summary>
    /// Plays a sound and relaunches the sell view so it shows the bag after the sale.
    /// </summary>
    private void OnMsg_EquipmentSell(LResponse response)
    {
        AudioManager.GetInstance().PlaySound("Audio/UISFX/ME18");
        this.OpenSellUI();
    }

    private void OnMsg_EquipmentUpgrade(LResponse response)
    {
        // RefreshValue updates the stored item before its level is compared with the level saved
        // at request time. For example, 3 before and 4 after plays the success effect, while 3
        // after plays only the other sound.
        this.m_LastUpgradeEquipmentData.RefreshValue();
        this.OpenUpgradeUI(this.m_LastUpgradeEquipmentData);
        if (this.m_LastUpgradeEquipmentData.lv > this.m_LastEquimentLv)
        {
            this.m_UIUpgradeEquipment.PlayUpgradeSuccess();
        }
        else
        {
            AudioManager.GetInstance().PlaySound("Audio/UISFX/ME24");
        }
    }

    /// <summary>
    /// Also reached directly with a null response on the tutorial path, so it must not read the
    /// response.
    /// </summary>
    private void OnMsg_EquipmentWear(LResponse response)
    {
        this.OpenBrowseUI();
        AudioManager.GetInstance().PlaySound("Audio/UISFX/ME7");
    }
}
