/*
 * Button that greys its Image by swapping in a material made from a grey UI shader, and can
 * restore the saved material.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 回值黑白Button
/// </summary>
public class LegendButton : Button
{
    #region Private Field
    private Material m_GreyMaterial;

    private Material m_OriginalMaterial;

    private Image m_Image;
    #endregion

    #region Override

    private void Awake()
    {
        m_Image = GetComponent<Image>();
        m_GreyMaterial = new Material(Shader.Find("UI/Default Grey"));
    }

    #endregion

    public void SetGrey()
    {
        // Saves only on the first call, so repeated SetGrey never stores the grey material as the
        // original.
        if(m_OriginalMaterial == null)
        {
            m_OriginalMaterial = m_Image.material;
        }

        m_Image.material = m_GreyMaterial;
    }

    public void SetNormal()
    {
        if(m_OriginalMaterial != null)
        {
            m_Image.material = m_OriginalMaterial;
        }
    }
}
