/*
 * Equipment tip view: Refresh passes the equipment to the details widget, and onTapEsc attaches
 * close handlers to the Esc button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UITipsEquipment : MonoBehaviour
{
    [SerializeField] private Button m_BtnEsc;

    [SerializeField] private ComEquipmentDetails m_DetailsItem;

    public UnityAction onTapEsc{
        set{
            m_BtnEsc.onClick.AddListener(value);
        }
    }

    public void Refresh(EquipmentData itemData) {
        m_DetailsItem.Set(itemData);
    }
}
