/*
 * Drives the character detail screen for one character, with left and right paging through a
 * supplied list. OnCreate loads the prefab and registers the response handlers. After that,
 * SetEvents, SetEquipEvent and SetSkillEvent fetch the main, equipment and skill sub-panels and
 * attach their callbacks, which either open another screen through LegendRoot.ActiveObj or send a
 * network request. Each response handler recomputes the character's attributes and calls
 * RefreshUI, which does nothing until SetEvents has stored the main panel. characterData and
 * m_UICharacterEDUBG come from the base class and are swapped when paging.
 */
using Libra.Unity;
using System.Collections.Generic;
using UnityEngine;

public class LogicCharacterEDU : ComCharacterEDU<UICharacterEDUBase>
{
    private UICharacterEDUMain m_UICharacterEDUMain;
    private UICharacterEDUSkill m_UICharacterEDUSkill;
    private UICharacterEDUEquipment m_UICharacterEDUEquipment;

    /// <summary>
    /// Set when a skill upgrade is requested and read by OnMsg_CharacterSkillLevelUp to tell
    /// success from failure.
    /// </summary>
    private ActiveSkillData m_LastUpgradeSkillData;
    /// <summary>
    /// Item type of the last equipment worn, used by OnMsg_Wear to pick which effect to play.
    /// </summary>
    private ConstantItemType m_LastEquipmentType;

    /// <summary>
    /// The paging list is never null, since the constructor replaces null with an empty list.
    /// </summary>
    private List<CharacterData> m_CharacterList;

    /// <summary>
    /// Without a list, paging finds no neighbours, so RefreshUI turns both arrow buttons off.
    /// </summary>
    public LogicCharacterEDU(CharacterData chardata) : this(chardata, new List<CharacterData>())
    {
    }

    public LogicCharacterEDU(CharacterData chardata, List<CharacterData> charList) : base(chardata)
    {
        if (charList == null)
            charList = new List<CharacterData>();
        m_CharacterList = charList;
    }


    public void SetEvents()
    {
        m_UICharacterEDUMain = UIScript.GetUICharMain();
        m_UICharacterEDUMain.onTapPlusUp = delegate()
        {
            // The background and main objects are looked up by name among the UI's siblings. If
            // either is missing, only its part is skipped and the plus-up screen still opens.
            var bg = UIScript.gameObject.transform.parent.Find("UICharacterEDUBG");
            if (bg != null)
            {
                bg.GetComponent<UICharacterEDUBG>().EnableVoiceAnd2DBtns(false);
            }
            var main = UIScript.gameObject.transform.parent.Find("UICharacterEDU");
            if (main != null)
            {
                main.GetComponent<UICharacterEDUBase>().SetLeftBtn(false);
                main.GetComponent<UICharacterEDUBase>().SetRightBtn(false);
            }
            LegendRoot.GetInstance().ActiveObj(new LogicCharacterPlusUp(characterData));
        };
        m_UICharacterEDUMain.onTapLevelUp = delegate()
        {
            LegendRoot.GetInstance().ActiveObj(new LogicCharacterLevelUp(characterData));
        };
        m_UICharacterEDUMain.onTapEnchantUp = delegate()
        {
            LegendRoot.GetInstance().ActiveObj(new LogicCharacterEnchantUp(characterData));
        };
        // The background is hidden while evolving. When the evolve screen is destroyed, it is
        // shown again and its 3D model is rebuilt for the possibly changed character.
        m_UICharacterEDUMain.onTapEvolve = delegate()
        {
            HideBG();
            LogicCharacterEvolve logicCharacterEvolve = new LogicCharacterEvolve(characterData);
            logicCharacterEvolve.onObjDestroy = delegate()
            {
                ShowBG();
                m_UICharacterEDUBG.Update3DCharacter();
            };
            LegendRoot.GetInstance().ActiveObj(logicCharacterEvolve);
        };
        m_UICharacterEDUMain.onTapLock = delegate()
        {
            // Sends the inverse of the current lock flag.
            NetworkManager.GetHandler().SendRequest(new LockCharacterRequest(characterData, !characterData.locked));
        };
    }

    public void SetEquipEvent()
    {
        m_UICharacterEDUEquipment = UIScript.GetUICharEquipment();
        m_UICharacterEDUEquipment.onSellEquipment = delegate(EquipmentData data)
        {
            Debug.Log("卖物品 ");
            NetworkManager.GetHandler().SendRequest(new SellItemRequest(data, 1));
        };
        m_UICharacterEDUEquipment.onWearEquipment = delegate(EquipmentData data)
        {
            Debug.Log("穿装备");
            // Recorded before wearing so that OnMsg_Wear can play the matching effect.
            m_LastEquipmentType = data.itemType;
            // During the equipment tutorial no request is sent. The item id is written straight
            // into equipment2 and OnMsg_Wear is called with null, which it accepts because it
            // never reads its argument.
            if (TutorialManagerHelper.IsTutorialRunning(TutorialType.Equipment))
            {
                characterData.PCharacter.equipment2 = data.id;
                OnMsg_Wear(null);
            }
            else
            {
                CharacterData.DoWearEquipment(characterData, data);
            }
        };
        m_UICharacterEDUEquipment.onUpgradeEquipment = delegate(EquipmentData data)
        {
            Debug.Log("强化装备");
            LegendRoot.GetInstance().ActiveObj(new LogicUpgradeEquipment(data));
        };
        m_UICharacterEDUEquipment.onTakeOffEquipment = delegate(EquipmentData data)
        {
            Debug.Log("卸下装备");
            NetworkManager.GetHandler().SendRequest(new TakeOffEquipmentRequest(data, characterData));
        };
        if (m_UICharacterEDUEquipment != null)
        {
            m_UICharacterEDUEquipment.Refresh(characterData);
        }
    }


    /// <summary>
    /// Equipment bag screen that opens straight into the upgrade view for one item; cancelling the
    /// upgrade finishes the whole screen.
    /// </summary>
    private class LogicUpgradeEquipment : LogicEquipmentBag
    {
        private EquipmentData m_EquipmentData;

        public LogicUpgradeEquipment(EquipmentData data)
        {
            m_EquipmentData = data;
        }

        protected override void OnCreate()
        {
            base.OnCreate();
            upgradeEquipment.onTapCancel = Finish;
        }

        protected override void OnFirstOpenUI()
        {
            OpenUpgradeUI(m_EquipmentData);
        }
    }

    public void SetSkillEvent()
    {
        m_UICharacterEDUSkill = UIScript.GetUICharSkill();
        m_UICharacterEDUSkill.onLevelUpSkill = delegate(ActiveSkillData skillData, List<NormalItemData> list)
        {
            Debug.Log("升级技能");
            // Holds the skill as it was when requested, so its level can be compared with the
            // refreshed one.
            m_LastUpgradeSkillData = skillData;
            NetworkManager.GetHandler().SendRequest(new CharacterSkillUpRequest(characterData, skillData, list));
        };
        if (m_UICharacterEDUSkill != null)
        {
            m_UICharacterEDUSkill.Refresh(characterData);
        }
    }

    /// <summary>
    /// Moves to the previous character in the list, and does nothing at the first entry or when the
    /// current character is not in the list. The battle point display is reset, and the background
    /// gets the new data before its 3D model is rebuilt.
    /// </summary>
    public void OnTapLeft()
    {
        var charData = GetPrevCharacter();
        if (charData != null)
        {
            UIScript.ResetBattlePoint();
            characterData = charData;
            m_UICharacterEDUBG.m_CharData = characterData;
            m_UICharacterEDUBG.Update3DCharacter();
            RefreshUI();
        }
    }

    /// <summary>
    /// Mirror of OnTapLeft, moving to the next character instead.
    /// </summary>
    public void OnTapRight()
    {
        var charData = GetNextCharacter();
        if (charData != null)
        {
            UIScript.ResetBattlePoint();
            characterData = charData;
            m_UICharacterEDUBG.m_CharData = characterData;
            m_UICharacterEDUBG.Update3DCharacter();
            RefreshUI();
        }
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Character/UICharacterEDU", string.Empty);
        // The background receives the character before the panel opens so that its model matches.
        m_UICharacterEDUBG.m_CharData = characterData;
        UIScript.logicCharEDU = this;
        UIScript.onTapEsc = delegate
        {
            Finish();
        };
        UIScript.onTapLeft = delegate()
        {
            OnTapLeft();
        };
        UIScript.onTapRight = delegate()
        {
            OnTapRight();
        };
        // Every code registered here is cancelled in OnDestroy with the same handler, so any
        // change must be made in both places.
        NetworkManager.GetHandler().RegisterResponseReceiver(1018, OnMsg_Wear);
        NetworkManager.GetHandler().RegisterResponseReceiver(1039, OnMsg_CommonUpdate);
        NetworkManager.GetHandler().RegisterResponseReceiver(1040, OnMsg_CommonUpdate);
        NetworkManager.GetHandler().RegisterResponseReceiver(1075, OnMsg_CommonUpdate);
        NetworkManager.GetHandler().RegisterResponseReceiver(1010, OnMsg_CommonUpdate);
        NetworkManager.GetHandler().RegisterResponseReceiver(1025, OnMsg_CommonUpdate);
        NetworkManager.GetHandler().RegisterResponseReceiver(1027, OnMsg_CommonUpdate);
        NetworkManager.GetHandler().RegisterResponseReceiver(1026, OnMsg_CommonUpdate);
        NetworkManager.GetHandler().RegisterResponseReceiver(1028, OnMsg_CharacterSkillLevelUp);
        NetworkManager.GetHandler().RegisterResponseReceiver(1022, OnMsg_CommonUpdate);
        UIScript.OpenMainInfo();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(1018, OnMsg_Wear);
        NetworkManager.GetHandler().CancelResponseReceiver(1039, OnMsg_CommonUpdate);
        NetworkManager.GetHandler().CancelResponseReceiver(1040, OnMsg_CommonUpdate);
        NetworkManager.GetHandler().CancelResponseReceiver(1075, OnMsg_CommonUpdate);
        NetworkManager.GetHandler().CancelResponseReceiver(1010, OnMsg_CommonUpdate);
        NetworkManager.GetHandler().CancelResponseReceiver(1025, OnMsg_CommonUpdate);
        NetworkManager.GetHandler().CancelResponseReceiver(1027, OnMsg_CommonUpdate);
        NetworkManager.GetHandler().CancelResponseReceiver(1026, OnMsg_CommonUpdate);
        NetworkManager.GetHandler().CancelResponseReceiver(1028, OnMsg_CharacterSkillLevelUp);
        NetworkManager.GetHandler().CancelResponseReceiver(1022, OnMsg_CommonUpdate);
        // Clears the rolling message queue in addition to closing the panel.
        LegendRoot.GetInstance().GetRollingMsg().Clear();
        UIScript.ClosePanel();
    }

    /// <summary>
    /// Redraws the whole UI for the current character each time this screen regains focus.
    /// </summary>
    protected override void OnGetFocus()
    {
        base.OnGetFocus();
        UIScript.RefreshUI(characterData);
    }

    protected override void OnLoseFocus()
    {
        base.OnLoseFocus();
        UIScript.ClosePanel();
    }

    /// <summary>
    /// Redraws the main panel and whichever sub-panels have been set up, and enables each paging
    /// button only if a neighbour exists. The battle point is updated only while this screen has
    /// focus. Returns early if SetEvents has not run yet.
    /// </summary>
    public void RefreshUI()
    {
        if (m_UICharacterEDUMain == null)
        {
            return;
        }
        m_UICharacterEDUMain.Refresh(characterData);
        if (m_UICharacterEDUSkill != null)
        {
            m_UICharacterEDUSkill.Refresh(characterData);
        }
        if (m_UICharacterEDUEquipment != null)
        {
            m_UICharacterEDUEquipment.Refresh(characterData);
        }
        UIScript.SetLeftBtn(GetPrevCharacter() != null);
        UIScript.SetRightBtn(GetNextCharacter() != null);

        if (IsGetFocus())
        {
            UIScript.RefreshBattlePoint(characterData);
        }
    }

    /// <summary>
    /// For example, with the list [A, B, C], B gives A and A gives null; a character not in the
    /// list also gives null.
    /// </summary>
    private CharacterData GetPrevCharacter()
    {
        if (m_CharacterList.Contains(characterData))
        {
            int index = m_CharacterList.IndexOf(characterData);
            if (index > 0)
            {
                return m_CharacterList[index - 1];
            }
            return null;   //临界点
        }
        return null;
    }

    /// <summary>
    /// With [A, B, C], B gives C; C has index 2, which is not below Count - 1 = 2, so it gives
    /// null.
    /// </summary>
    private CharacterData GetNextCharacter()
    {
        if (m_CharacterList.Contains(characterData))
        {
            int index = m_CharacterList.IndexOf(characterData);
            if (index < m_CharacterList.Count - 1)
            {
                return m_CharacterList[index + 1];
            }
            return null;   //临界点
        }
        return null;
    }

    /// <summary>
    /// Shared handler for most of the registered responses. Attributes are recomputed before the
    /// redraw so that the panels show the new values.
    /// </summary>
    private void OnMsg_CommonUpdate(LResponse response)
    {
        characterData.UpdateAtrribute(0);
        RefreshUI();
    }

    /// <summary>
    /// Needs SetEquipEvent to have stored the equipment panel first. Plays the effect for the item
    /// type recorded in onWearEquipment.
    /// </summary>
    private void OnMsg_Wear(LResponse response)
    {
        characterData.UpdateAtrribute(0);
        RefreshUI();
        m_UICharacterEDUEquipment.PlayEquipmentEffect(m_LastEquipmentType);
    }

    /// <summary>
    /// Works like the common update but also rebuilds the background 3D model.
    /// </summary>
    private void OnMsg_Evolve(LResponse response)
    {
        characterData.UpdateAtrribute(0);
        RefreshUI();
        m_UICharacterEDUBG.Update3DCharacter();
    }

    /// <summary>
    /// Looks the skill up again by id after the refresh. An unchanged level opens the failure
    /// screen; otherwise the finish screen gets the old and new levels, for example 3 and 4.
    /// </summary>
    private void OnMsg_CharacterSkillLevelUp(LResponse response)
    {
        characterData.UpdateAtrribute(0);
        RefreshUI();
        ActiveSkillData curSkillData = characterData.GetSkillData(m_LastUpgradeSkillData.skillId);
        if (curSkillData.lv == m_LastUpgradeSkillData.lv)
        {
            LegendRoot.GetInstance().ActiveObj(new LogicCharacterSkillLevelUpFailure(curSkillData));
        }
        else
        {
            LegendRoot.GetInstance().ActiveObj(new LogicCharacterSkillLevelUpFinish(curSkillData, m_LastUpgradeSkillData.lv, curSkillData.lv));
        }
    }
}
