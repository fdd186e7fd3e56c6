/*
 * Displays a 2D character image copied from another Image, with an Esc button whose listener is
 * set by the caller.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

public class UICharacter2D : BaseUGUI
{
    [SerializeField]
    private Image m_Img2D;
    [SerializeField]
    private Button m_BtnEsc;

    public UnityEngine.Events.UnityAction onTapReturn
    {
        set
        {
            // Each assignment adds a listener next to earlier ones rather than replacing them.
            m_BtnEsc.onClick.AddListener(value);
        }
    }
    void Awake()
    { 
    }


    public void Refresh(Image img) {        
        m_Img2D.sprite = img.sprite;
        // The source scale is enlarged by 1.45, so a scale of 1 becomes 1.45, and the position is
        // copied as is.
        m_Img2D.transform.localScale = img.transform.localScale * 1.45f;
        m_Img2D.transform.localPosition = img.transform.localPosition;
    }
}
