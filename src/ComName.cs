/*
 * Writes an item's or character's name into a text and stretches the text's width to fit it. For
 * equipment it also shows a sign icon, set from the data's sprite name at its native size, and
 * other items hide that icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComName : MonoBehaviour
{
    [SerializeField]
    private Image m_ImgESignIcon;

    [SerializeField]
    private Text m_TxtEName;

    public void Set(BaseTxtItemData itemData)
    {
        if (itemData is EquipmentData)
        {
            var data = (EquipmentData)itemData;
            IconHelper.SetImage(m_ImgESignIcon, data.signIconSpriteName);

            if (m_ImgESignIcon != null)
            {
                m_ImgESignIcon.SetNativeSize();
            }

            if (m_ImgESignIcon != null)
            {
                m_ImgESignIcon.gameObject.SetActive(true);
            }
        }
        else
        {
            if (m_ImgESignIcon != null)
            {
                m_ImgESignIcon.gameObject.SetActive(false);
            }
        }

        if (m_TxtEName != null)
        {
            m_TxtEName.text = string.Empty + itemData.name;
            // The width follows the text's preferred width so the box fits the name, and the
            // height is kept.
            m_TxtEName.rectTransform.sizeDelta = new Vector2(m_TxtEName.preferredWidth, m_TxtEName.rectTransform.sizeDelta.y);
        }
    }

    /// <summary>
    /// Leaves the sign icon as it was; only the name and its width change.
    /// </summary>
    public void Set(CharacterData charData)
    {
        if (m_TxtEName != null)
        {
            m_TxtEName.text = string.Empty + charData.name;
            m_TxtEName.rectTransform.sizeDelta = new Vector2(m_TxtEName.preferredWidth, m_TxtEName.rectTransform.sizeDelta.y);
        }
    }
}
