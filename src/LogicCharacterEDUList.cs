/*
 * Drives the character list screen. Selecting a character opens the detail screen with the list
 * currently shown, so paging follows it, or opens an upgrade screen directly; retiring sends one
 * request for all selected characters. Most registered responses only mark the list as stale, and
 * it is rebuilt from GameData the next time the screen gets focus. The retire response instead
 * rebuilds the list at once and shows the pieces received.
 */
using Libra.Unity;
using Libra.Unity.UI;
using System.Collections.Generic;
using UnityEngine;
using com.tellaren.legend.net.protocol;

public class LogicCharacterEDUList : LIBUnityUIObj<UICharacterEDUList>
{
    /// <summary>
    /// True when the list must be rebuilt at the next focus. It is set at creation and by each
    /// character update response, and cleared after a rebuild.
    /// </summary>
    private bool m_NeedToRefreshUIOnGetFocus;

    public LogicCharacterEDUList()
    {
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Character/UICharacterEDUList", string.Empty);
        UIScript.onTapEsc = delegate
        {
            Finish();
        };
        UIScript.onSelectNormal = delegate(CharacterData characterData)
        {
            // Passes the list as currently viewed, so paging in the detail screen moves through
            // the same characters in the same order.
            LegendRoot.GetInstance().ActiveObj(new LogicCharacterEDU(characterData, UIScript.GetCurrentViewCharacterList()));
        };
        UIScript.onSelectEnchantUp = delegate(CharacterData characterData)
        {
            LegendRoot.GetInstance().ActiveObj(new LogicCharacterEnchantUp(characterData));
        };
        UIScript.onSelectEvolve = delegate(CharacterData characterData)
        {
            LegendRoot.GetInstance().ActiveObj(new LogicCharacterEvolve(characterData));
        };
        UIScript.onSelectLevelUp = delegate(CharacterData characterData)
        {
            LegendRoot.GetInstance().ActiveObj(new LogicCharacterLevelUp(characterData));
        };
        UIScript.onSelectPlusUp = delegate(CharacterData characterData)
        {
            LegendRoot.GetInstance().ActiveObj(new LogicCharacterPlusUp(characterData));
        };
        UIScript.onSelectRetire = delegate(List<CharacterData> characterDataList)
        {
            NetworkManager.GetHandler().SendRequest(new RetireCharacterRequest(characterDataList));
        };
        NetworkManager.GetHandler().RegisterResponseReceiver(1021, OnMsg_CharacterRetire);
        NetworkManager.GetHandler().RegisterResponseReceiver(1018, OnMsg_CharacterUpdate);
        NetworkManager.GetHandler().RegisterResponseReceiver(1039, OnMsg_CharacterUpdate);
        NetworkManager.GetHandler().RegisterResponseReceiver(1028, OnMsg_CharacterUpdate);
        NetworkManager.GetHandler().RegisterResponseReceiver(1010, OnMsg_CharacterUpdate);
        NetworkManager.GetHandler().RegisterResponseReceiver(1025, OnMsg_CharacterUpdate);
        NetworkManager.GetHandler().RegisterResponseReceiver(1027, OnMsg_CharacterUpdate);
        NetworkManager.GetHandler().RegisterResponseReceiver(1026, OnMsg_CharacterUpdate);
        NetworkManager.GetHandler().RegisterResponseReceiver(1022, OnMsg_CharacterUpdate);
        // Set so that the first focus builds the list.
        m_NeedToRefreshUIOnGetFocus = true;
    }

    protected override void OnGetFocus()
    {
        base.OnGetFocus();
        // While the CharacterEDU1 tutorial runs, the list is rebuilt on every focus regardless of
        // the flag.
        if (m_NeedToRefreshUIOnGetFocus || TutorialManagerHelper.IsTutorialRunning(TutorialType.CharacterEDU1))
        {
            RefreshUI();
            m_NeedToRefreshUIOnGetFocus = false;
        }
    }

    protected override void OnLoseFocus()
    {
        base.OnLoseFocus();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Cancels exactly the codes and handlers registered in OnCreate.
        NetworkManager.GetHandler().CancelResponseReceiver(1021, OnMsg_CharacterRetire);
        NetworkManager.GetHandler().CancelResponseReceiver(1018, OnMsg_CharacterUpdate);
        NetworkManager.GetHandler().CancelResponseReceiver(1039, OnMsg_CharacterUpdate);
        NetworkManager.GetHandler().CancelResponseReceiver(1028, OnMsg_CharacterUpdate);
        NetworkManager.GetHandler().CancelResponseReceiver(1010, OnMsg_CharacterUpdate);
        NetworkManager.GetHandler().CancelResponseReceiver(1025, OnMsg_CharacterUpdate);
        NetworkManager.GetHandler().CancelResponseReceiver(1027, OnMsg_CharacterUpdate);
        NetworkManager.GetHandler().CancelResponseReceiver(1026, OnMsg_CharacterUpdate);
        NetworkManager.GetHandler().CancelResponseReceiver(1022, OnMsg_CharacterUpdate);
    }

    private void RefreshUI()
    {
        UIScript.Refresh(GameData.GetInstance().GetCharacterList());
    }

    private void OnMsg_CharacterRetire(LResponse response)
    {
        // The response is cast to read the pieces returned for the retired characters.
        RetireCharacterResponse msg = response as RetireCharacterResponse;

        RefreshUI();
        //再把头像碎片显示在获得面板上
        LegendRoot.GetInstance().PopConfirmIconDialog(LocalizationManager.GetInstance().GetString("${UI_CHA_60}"), string.Empty, this.BuildPiecesIconList(msg.piecesItem), null, null, string.Empty, 18);
    }

    /// <summary>
    /// Builds one icon per returned item, in order; an empty list gives an empty icon list.
    /// </summary>
    private List<IconView> BuildPiecesIconList(List<PItem> itemList)
    {
        List<IconView> iconList = new List<IconView>();
        foreach (PItem item in itemList)
        {
            iconList.Add(LegendItemIcon.Create(BaseTxtItemData.Create(item), false));
        }
        return iconList;
    }

    /// <summary>
    /// Ignores the response and only marks the list stale; OnGetFocus does the rebuild.
    /// </summary>
    private void OnMsg_CharacterUpdate(LResponse response)
    {
        m_NeedToRefreshUIOnGetFocus = true;
    }
}
