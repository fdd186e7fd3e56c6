/*
 * Shows a drawn card's details: the character portrait, race, levels, lock sign, seven abilities
 * and skills, plus an equipment or item panel. Awake saves the main camera position, shifts the
 * camera 4 units left and registers two network receivers; OnDestroy restores the camera and
 * cancels the receivers. Refresh fills whichever parts the card has and requests mail item info
 * for linked equipment. The MailItemInfo reply replaces the card's item and refills the equipment
 * panel, and a common update reruns Refresh on the stored card.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Libra.Unity;
using Libra.Unity.UI;

public class UIDrawCardCharacterDetail : MonoBehaviour
{
    [SerializeField]
	private Button m_BtnEsc;
    [SerializeField]
	private ComIcon m_ComAvatar;
    [SerializeField]
    private ComLabel m_ComRace;
    [SerializeField]
    private Image m_ImgRace;
    [SerializeField]
    private ComAbility m_ComHp;
    [SerializeField]
    private ComAbility m_ComMp;
    [SerializeField]
    private ComAbility m_ComStr;
    [SerializeField]
    private ComAbility m_ComDef;
    [SerializeField]
    private ComAbility m_ComInt;
    [SerializeField]
    private ComAbility m_ComRes;
    [SerializeField]
    private ComAbility m_ComSpd;
    [SerializeField]
    private ComSkillLayout m_ComActiveSkill;
    [SerializeField]
    private ComSkillLayout m_ComPassiveSkill;
    [SerializeField]
    private Button m_BtnLock;
    [SerializeField]
    private GameObject m_ImgLockSign;
    [SerializeField]
    private Text m_TxtMaxLv;
    [SerializeField]
    private Text m_TxtLv;

    /// <summary>
    /// Main camera position captured before Awake's shift and restored in OnDestroy.
    /// </summary>
    protected Vector3 cameraInitPos;

    /// <summary>
    /// Last card passed to Refresh. Both response handlers read it, so Refresh must run before
    /// either of them fires.
    /// </summary>
    protected DrawCardData m_cardData = null;

    public ComEquipmentDetails comEquipmentDetails;
    public ComItemDetails comItemDetails;

    public GameObject equipPanel;
    public GameObject itemPanel;

    public UnityAction onTapEsc
    {
        set
        {
            // AddListener stacks handlers, so each assignment adds another one instead of
            // replacing the previous handler.
            m_BtnEsc.onClick.AddListener(value);
        }
    }

    public UnityAction onTapLock
    {
        set
        {
            // The lock button is optional; without one, the assigned handler is dropped.
            if (m_BtnLock != null)
            {
                m_BtnLock.onClick.AddListener(value);
            }
        }
    }

    public void Refresh(DrawCardData cardData)
    {
        m_cardData = cardData;

        // A card can carry a character, an item or both; each part is filled independently.
        if (cardData.charData != null)
        {
            CharacterData data = cardData.charData;
            var comData = (LegendCharIcon)LegendCharIcon.Create(data);
            comData.enableLongTouchForDetail = false;
            m_ComAvatar.SetupIcon(comData);

            m_ComRace.SetLabel(data.raceTxt);
            PNGs.SetImage(m_ImgRace, data.raceSpriteName);
            // Called after the sprite is set, so the image takes that sprite's native size.
            m_ImgRace.SetNativeSize();

            m_TxtMaxLv.text = "" + data.maxlv;
            m_TxtLv.text = "" + data.lv;
            m_ImgLockSign.SetActive(data.locked);

            m_ComHp.Set(data.abilityHp);
            m_ComMp.Set(data.abilityMp);
            m_ComStr.Set(data.abilityStr);
            m_ComDef.Set(data.abilityDef);
            m_ComInt.Set(data.abilityInt);
            m_ComRes.Set(data.abilityRes);
            m_ComSpd.Set(data.abilitySpd);

            m_ComActiveSkill.SetActiveSkill(data);
            m_ComPassiveSkill.SetPassiveSkill(data);
        }

        if (cardData.itemData != null)
        {
            // Equipment is shown in the equipment panel; any other item data is cast to
            // NormalItemData for the item panel.
            if (cardData.itemData is EquipmentData)
            {
                equipPanel.SetActive(true);
                comEquipmentDetails.Set(cardData.itemData as EquipmentData);
                // Only a positive linkId sends a MailItemInfoRequest with the link id and index;
                // the reply arrives in OnMsg_MailItemInfo.
                if (cardData.itemData.linkId > 0)
                {
                    NetworkManager.GetHandler().SendRequest(new MailItemInfoRequest(cardData.itemData.linkId, cardData.itemData.linkIndex));
                }
            }
            else
            {
                itemPanel.SetActive(true);
                comItemDetails.Set(cardData.itemData as NormalItemData);
            }
        }
    }

    void OnMsg_CommonUpdate(LResponse response)
    {
        Refresh(m_cardData);
    }

    void OnMsg_MailItemInfo(LResponse response)
    {
        MailItemInfoResponse res = response as MailItemInfoResponse;
        // Replaces the card's item with the server's version, so later Refresh calls show the
        // updated data.
        m_cardData.itemData = BaseTxtItemData.Create(res.pItem);
        comEquipmentDetails.Set(m_cardData.itemData as EquipmentData);
    }

    void Awake()
	{
        cameraInitPos = Camera.main.transform.position;
        // For example, a camera at (0,1,-10) moves to (-4,1,-10) here and returns to (0,1,-10) in
        // OnDestroy.
        Camera.main.transform.position -= new Vector3(4, 0, 0);


        NetworkManager.GetHandler().RegisterResponseReceiver((short)CommandList.CommonUpdate, OnMsg_CommonUpdate);
        NetworkManager.GetHandler().RegisterResponseReceiver((short)CommandList.MailItemInfo, OnMsg_MailItemInfo);

        // Both panels start hidden; Refresh shows the one that matches the card's item.
        if (equipPanel != null)
        {
            equipPanel.SetActive(false);
        }

        if (itemPanel != null)
        {
            itemPanel.SetActive(false);
        }
	}

    void OnDestroy()
    {
        Camera.main.transform.position = cameraInitPos;
        NetworkManager.GetHandler().CancelResponseReceiver((short)CommandList.CommonUpdate, OnMsg_CommonUpdate);
        NetworkManager.GetHandler().CancelResponseReceiver((short)CommandList.MailItemInfo, OnMsg_MailItemInfo);
    }
}
