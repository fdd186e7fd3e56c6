/*
 * Image that moves a light image along the edge of a left-to-right horizontal fill and can invert
 * its mask test.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

[ExecuteInEditMode]
public class ImageExtension : Image
{
    #region Public Field

    public Image targetLightImage;

    public bool reverseMask = false;

    #endregion

    protected override void OnEnable()
    {
        base.OnEnable();

        //如果是倒计时按钮
        if(targetLightImage != null)
        {
            // Pins the light image's horizontal anchors and x to the left edge, so LateUpdate's x
            // is measured from there.
            targetLightImage.rectTransform.anchorMin = new Vector2(0, targetLightImage.rectTransform.anchorMin.y);
            targetLightImage.rectTransform.anchorMax = new Vector2(0, targetLightImage.rectTransform.anchorMax.y);
            targetLightImage.rectTransform.anchoredPosition = new Vector2(0, targetLightImage.rectTransform.anchoredPosition.y);
        }
    }

    protected virtual void LateUpdate()
    {
        //如果是倒计时按钮
        if(targetLightImage != null && type == Image.Type.Filled && fillMethod == Image.FillMethod.Horizontal && fillOrigin == (int)Image.OriginHorizontal.Left)
        {
            // x follows the fill edge: width 200 and fillAmount 0.25 put it at 50. sizeDelta.x
            // equals the width only when anchors are not stretched.
            targetLightImage.rectTransform.anchoredPosition = new Vector2(rectTransform.sizeDelta.x * fillAmount, targetLightImage.rectTransform.anchoredPosition.y);
        }
    }

    public override Material GetModifiedMaterial(Material baseMaterial)
    {
        var toReturn = baseMaterial;

        if(m_ShouldRecalculateStencil)
        {
            var rootCanvas = MaskUtilities.FindRootSortOverrideCanvas(transform);
            // Non-maskable graphics use depth 0 and skip the mask material.
            m_StencilValue = maskable ? MaskUtilities.GetStencilDepth(transform, rootCanvas) : 0;
            m_ShouldRecalculateStencil = false;
        }

        // if we have a enabled Mask component then it will
        // generate the mask material. This is an optimization
        // it adds some coupling between components though :(
        if(m_StencilValue > 0 && GetComponent<Mask>() == null)
        {
            // With reverseMask the test becomes NotEqual, so the image draws only outside the
            // mask; depth 2 gives reference and read mask 3.
            var maskMat = StencilMaterial.Add(toReturn, (1 << m_StencilValue) - 1, StencilOp.Keep, reverseMask ? CompareFunction.NotEqual : CompareFunction.Equal, ColorWriteMask.All, (1 << m_StencilValue) - 1, 15);
            // The old material is released before replacing it so StencilMaterial's shared entries
            // stay counted.
            StencilMaterial.Remove(m_MaskMaterial);
            m_MaskMaterial = maskMat;
            toReturn = m_MaskMaterial;
        }
        return toReturn;
    }
}
