/*
 * Feeds smooth-mask materials on the UI graphics under this element with its mask rectangle and
 * soft edges. FlushChildMaterial collects every MaskableGraphic beneath it, inactive ones
 * included, and gives Image and Text children the matching material. ChildMatSmoothMaskUpdate then
 * expresses the mask bounds relative to each child and writes them as shader vectors. Flushing
 * happens on enable; updates run at Start and during the first updateSmoothMaskCount LateUpdates,
 * so later layout changes need that counter raised again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
public class SmoothMask : UnityEngine.EventSystems.UIBehaviour {
    public Material fontMaterial;
    public Material imgMaterial;

    private Transform _m_Transform;
    private RectTransform _m_Rect;
    private Transform m_Transform { get { return this._m_Transform ?? (this._m_Transform = this.transform); } }
    private RectTransform m_Rect { get { return this._m_Rect ?? (this._m_Rect = this.GetComponent<RectTransform>()); } }

    #region PlayerSetting
    /// <summary>
    /// Per-edge insets packed as top, bottom, left, right, divided by the child's scaled size; the
    /// offset moves each edge inward, and the smooth inset then moves the inner edge of the fade
    /// band further in.
    /// </summary>
    public Vector4 m_OffsetRect = Vector4.zero;
    public Vector4 m_SmoothRect = Vector4.zero;
    private RectTransform[] m_ChildRectArray = null;
    private MaskableGraphic[] m_ChildMaskableGraphicArray = null;
    /// <summary>
    /// Counts down once per LateUpdate; at zero the mask vectors stop changing.
    /// </summary>
    public int updateSmoothMaskCount = 10;

    public RectTransform m_CanvasRect;
    private CanvasScaler _m_CanvasScaler;
    private CanvasScaler m_CanvasScaler { get { return this._m_CanvasScaler ?? (this._m_CanvasScaler = this.m_CanvasRect.GetComponent<CanvasScaler>()); } }

    private Shader m_ImageShader;
    private Shader m_TextShader;

    public enum EdgeType {
        /// <summary>
        /// The value reaches the shader as a float, so Line arrives as 1.
        /// </summary>
        Line = 1
    }

    private EdgeType m_EdgeType = EdgeType.Line;

    #endregion

    #region ParentFunc
    private static class P {
        public static RectTransform[] GetChildRect(MaskableGraphic[] maskableGraphicArray) {
            RectTransform[] rectArray = new RectTransform[maskableGraphicArray.Length];
            for (int i = 0; i < maskableGraphicArray.Length; ++i) {
                rectArray[i] = maskableGraphicArray[i].rectTransform;
            }
            return rectArray;
        }
        public static MaskableGraphic[] GetChildMaskableGraphic(Transform parent) {
            return parent.GetComponentsInChildren<MaskableGraphic>(true);
        }

        /// <summary>
        /// Writes the mask, offset and smooth rectangles and the child's two corner positions into
        /// the shader properties of one material.
        /// </summary>
        public static void SetSmoothMask(Material target, Vector4 maskRect, Vector4 offsetRect, Vector4 smoothRect, Vector2 leftTop, Vector2 rightBottom, EdgeType type) {
            target.SetVector("_MaskRect", maskRect);
            target.SetVector("_OffsetRect", offsetRect);
            target.SetVector("_SmoothRect", smoothRect);

            target.SetVector("_LeftTop", leftTop);
            target.SetVector("_RightBottom", rightBottom);

            target.SetFloat("_Type", (float)type);
        }
    }
    #endregion


    #region Unity声明周期
    [ContextMenu("Flush Child Material Array")]
    public void FlushChildMaterial() {
        m_ChildMaskableGraphicArray = P.GetChildMaskableGraphic(m_Transform);
        m_ChildRectArray = P.GetChildRect(m_ChildMaskableGraphicArray);
        for (int i = 0; i < m_ChildRectArray.Length; i++) {
            // The masking element itself may be a MaskableGraphic, and it keeps its own material.
            if (m_ChildRectArray[i] == m_Rect)
                continue;
            var imageGraphic = m_ChildRectArray[i].GetComponent<Image>() as MaskableGraphic;
            if (imageGraphic != null) {
                // A child whose material already has the expected name keeps it; any other child
                // gets the shared imgMaterial, which the update pass later copies for children
                // that share it.
                if (imageGraphic.material == null || !imageGraphic.material.name.Equals("Legend/ImageSmoothMask")) {
                    imageGraphic.material = imgMaterial;
                }
            }
            var textGraphic = m_ChildRectArray[i].GetComponent<Text>() as MaskableGraphic;
            if (textGraphic != null) {
                if (textGraphic.material == null || !textGraphic.material.name.Equals("Legend/TextSmoothMask")) {
                    textGraphic.material = fontMaterial;
                }
            }

        }
    }

    protected override void OnEnable() {
        base.OnEnable();
        this.FlushChildMaterial();

    }

    protected override void OnDisable() {
        base.OnDisable();
    }

    protected override void Start() {
        base.Start();
        ChildMatSmoothMaskUpdate();
    }

    protected override void Awake() {
        base.Awake();
        // Awake runs before OnEnable, so these fallback materials exist before FlushChildMaterial
        // hands them out.
        if (fontMaterial == null) {
            fontMaterial = new Material(Shader.Find("Legend/TextSmoothMask"));
        }
        if (imgMaterial == null) {
            imgMaterial = new Material(Shader.Find("Legend/ImageSmoothMask"));
        }

    }

    void LateUpdate() {
        if (updateSmoothMaskCount > 0) {
            ChildMatSmoothMaskUpdate();
            updateSmoothMaskCount--;
        }

    }
    #endregion

    #region CustomFunc

    IEnumerator StartToUpdateSmoothMask() {
        yield return new WaitForSeconds(1f);
        ChildMatSmoothMaskUpdate();
    }



    private void ChildMatSmoothMaskUpdate() {
        Vector2 canvasPos;
        HashSet<Material> usedMaterials = new HashSet<Material>();
        // Relies on FlushChildMaterial having filled both child arrays, which are indexed in step.
        for (int i = 0; i < m_ChildMaskableGraphicArray.Length; i++) {
            if (m_ChildRectArray[i] == m_Rect)
                continue;
            // Mask定界
            Vector4 dirty_mask_rect = new Vector4();
            // Without a canvas rect the whole pass stops here, leaving every child unprocessed.
            if (m_CanvasRect == null) return;
            // World-space mask bounds: x is the top edge, y the bottom, z the left and w the
            // right, built from half the rect size times the canvas X scale, which assumes a
            // centered pivot.
            dirty_mask_rect.x = m_Rect.position.y + (m_Rect.rect.size * m_CanvasRect.localScale.x).y / 2;
            dirty_mask_rect.y = m_Rect.position.y - (m_Rect.rect.size * m_CanvasRect.localScale.x).y / 2;
            dirty_mask_rect.z = m_Rect.position.x - (m_Rect.rect.size * m_CanvasRect.localScale.x).x / 2;
            dirty_mask_rect.w = m_Rect.position.x + (m_Rect.rect.size * m_CanvasRect.localScale.x).x / 2;

            // Image定界
            Vector4 image_region_rect = new Vector4();
            // A missing child rect also ends the pass for all remaining children.
            if (m_ChildRectArray[i] == null) return;
            image_region_rect.x = m_ChildRectArray[i].position.y + (m_ChildRectArray[i].rect.size * m_CanvasRect.localScale.x).y / 2;
            image_region_rect.y = m_ChildRectArray[i].position.y - (m_ChildRectArray[i].rect.size * m_CanvasRect.localScale.x).y / 2;
            image_region_rect.z = m_ChildRectArray[i].position.x - (m_ChildRectArray[i].rect.size * m_CanvasRect.localScale.x).x / 2;
            image_region_rect.w = m_ChildRectArray[i].position.x + (m_ChildRectArray[i].rect.size * m_CanvasRect.localScale.x).x / 2;

            #region CanvasPos
            // Half the screen size in canvas units, subtracted below so the child's corners are
            // measured from the screen center.
            canvasPos = new Vector2(Screen.width, Screen.height) / m_CanvasRect.localScale.x / 2f;
            // canvasLB takes the child's left x and top y, and canvasRT its right x and bottom y,
            // both in canvas units.
            Vector2 canvasLB = (Vector2)((m_ChildRectArray[i].position / m_CanvasRect.localScale.x) + new Vector3(-m_ChildRectArray[i].rect.size.x / 2, m_ChildRectArray[i].rect.size.y / 2));
            Vector2 canvasRT = (Vector2)((m_ChildRectArray[i].position / m_CanvasRect.localScale.x) + new Vector3(m_ChildRectArray[i].rect.size.x / 2, -m_ChildRectArray[i].rect.size.y / 2));
            #endregion

            // 归一化
            dirty_mask_rect.x = (dirty_mask_rect.x - image_region_rect.y) / (m_ChildRectArray[i].rect.size * m_CanvasRect.localScale.x).y;
            // Like the line above, each mask edge is rebased to the child's bottom or left edge
            // and divided by its scaled height or width, so 0 and 1 mark the child's borders; a
            // mask bottom at 110 over a child spanning 100 to 200 becomes 0.1.
            dirty_mask_rect.y = (dirty_mask_rect.y - image_region_rect.y) / (m_ChildRectArray[i].rect.size * m_CanvasRect.localScale.x).y;
            dirty_mask_rect.z = (dirty_mask_rect.z - image_region_rect.z) / (m_ChildRectArray[i].rect.size * m_CanvasRect.localScale.x).x;
            dirty_mask_rect.w = (dirty_mask_rect.w - image_region_rect.z) / (m_ChildRectArray[i].rect.size * m_CanvasRect.localScale.x).x;

            // mask变界
            Vector4 mask_offset_rect = new Vector4();
            // Insets use the same divisor, so an inset equal to the child's scaled height moves an
            // edge by 1.
            mask_offset_rect.x = dirty_mask_rect.x - m_OffsetRect.x / (m_ChildRectArray[i].rect.size * m_CanvasRect.localScale.x).y;
            mask_offset_rect.y = dirty_mask_rect.y + m_OffsetRect.y / (m_ChildRectArray[i].rect.size * m_CanvasRect.localScale.x).y;
            mask_offset_rect.z = dirty_mask_rect.z + m_OffsetRect.z / (m_ChildRectArray[i].rect.size * m_CanvasRect.localScale.x).x;
            mask_offset_rect.w = dirty_mask_rect.w - m_OffsetRect.w / (m_ChildRectArray[i].rect.size * m_CanvasRect.localScale.x).x;

            // smooth变界
            Vector4 mask_smooth_rect = new Vector4();
            mask_smooth_rect.x = mask_offset_rect.x - m_SmoothRect.x / (m_ChildRectArray[i].rect.size * m_CanvasRect.localScale.x).y;
            mask_smooth_rect.y = mask_offset_rect.y + m_SmoothRect.y / (m_ChildRectArray[i].rect.size * m_CanvasRect.localScale.x).y;
            mask_smooth_rect.z = mask_offset_rect.z + m_SmoothRect.z / (m_ChildRectArray[i].rect.size * m_CanvasRect.localScale.x).x;
            mask_smooth_rect.w = mask_offset_rect.w - m_SmoothRect.w / (m_ChildRectArray[i].rect.size * m_CanvasRect.localScale.x).x;

            // A child whose material is already used by another child gets its own copy.
            Material childMat = m_ChildMaskableGraphicArray[i].material;
            // Each child needs its own mask vectors, so one shared material would keep only the
            // last child's values; Add returning false marks the repeat.
            if (!usedMaterials.Add(childMat)) {
                childMat = new Material(childMat);
                m_ChildMaskableGraphicArray[i].material = childMat;
                usedMaterials.Add(childMat);
            }
            P.SetSmoothMask(childMat, dirty_mask_rect, mask_offset_rect, mask_smooth_rect, canvasLB - canvasPos, canvasRT - canvasPos, m_EdgeType);
        }
    }

    #endregion
}
