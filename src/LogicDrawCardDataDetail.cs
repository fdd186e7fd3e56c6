/*
 * Shows the detail panel for one drawn card, picking the character or item prefab in OnCreate. For
 * a character, it points the panel's drag script at the character model so dragging turns it.
 * Finish resets the camera animator flags and hands control back to the owning draw UI, so
 * uiDrawCard must be set before creation.
 */
using UnityEngine.Events;
using UnityEngine;
using Libra.Unity;
using legend.battle.logic;
using Libra.Unity.UI;



public class LogicDrawCardDataDetail : LIBUnityUIObj<UIDrawCardCharacterDetail>
{
    DrawCardData m_cardData = null;
    public UIDrawCardBase uiDrawCard;
    public LogicDrawCardDataDetail(DrawCardData cardData)
    {
        m_cardData = cardData;
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        if (m_cardData.charData != null)
        {
            SetPrefab("UI/DrawCard/UIDrawCardCharacterDetail");
            if (uiDrawCard.charObj != null)
                UIScript.gameObject.GetComponent<DragZhuangPanScript>().target = uiDrawCard.charObj.transform;
        }
        else if (m_cardData.itemData is EquipmentData)
        {
            SetPrefab("UI/DrawCard/UIDrawCardItemDetail");
        }
        else
        {
            SetPrefab("UI/DrawCard/UIDrawCardItemDetail");
        }
        UIScript.onTapEsc = Finish;
        UIScript.Refresh(m_cardData);
        UIScript.onTapLock = OnLock;
    }
    protected override void Finish()
    {
        base.Finish();
        Camera.main.GetComponent<Animator>().SetBool("move", false);
        Camera.main.GetComponent<Animator>().SetBool("watch", false);
        //退出结束主界面
        uiDrawCard.BackFromCardDataDetail();
    }
    void OnLock()
    {
        // The request and the local PCharacter flag both take the inverse of charData.locked as
        // read at this moment, so they agree.
        NetworkManager.GetHandler().SendRequest(new LockCharacterRequest(m_cardData.charData, !m_cardData.charData.locked));
        m_cardData.charData.PCharacter.locked = !m_cardData.charData.locked;
    }
}
