/*
 * Builds a world-space label with an item's name and icon, parented under a character, and each
 * frame places it above that character at a fixed yaw offset.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

public class ItemNameLabel : MonoBehaviour
{
        [SerializeField]
        private Text m_TxtName;

        [SerializeField]
        private ComIcon m_icon;

        [SerializeField]
        private Image m_imgBg;

        public Vector3  upPos = Vector3.up * 3.5f;
        public float textScale = 0.8f;
        public float updatePosTime;

        private Transform m_ModelTrans;
        private Transform m_CharObjStylePointTrans;

        protected float startTime;

        public void SetData(BaseTxtItemData itemData,Transform charObjTrans,bool isBack)
        {
            startTime = Time.time;
            m_TxtName.text = itemData.name;
            var canvas = transform.GetComponent<Canvas>();
            canvas.renderMode = RenderMode.WorldSpace;
            canvas.worldCamera = Camera.main;

            m_ModelTrans = charObjTrans;
            // Parenting happens even when charObjTrans is null; in that case no helper point is
            // made, and Update leaves the label where it is.
            transform.parent = charObjTrans;

            if (charObjTrans != null)
                {
                // The helper sits at the character's origin, so its position equals the
                // character's; only its -30 degree yaw differs, and the label copies that yaw in
                // Update.
                var obj = new GameObject("CharObjStylePoint");
                m_CharObjStylePointTrans = obj.transform;
                m_CharObjStylePointTrans.parent = charObjTrans;
                m_CharObjStylePointTrans.localPosition = Vector3.zero;
                m_CharObjStylePointTrans.localEulerAngles = new Vector3(0, -30, 0);
            }

            LegendItemIcon itemIcon = null;

            if (isBack)
            {
                // The back-style icon is shown without the background image.
                itemIcon = (LegendItemIcon)LegendItemIcon.CreateBack(itemData);
                m_imgBg.gameObject.SetActive(false);
            }
            else
            {
                itemIcon = (LegendItemIcon)LegendItemIcon.Create((IItemData)itemData, false);
            }
            m_imgBg.rectTransform.localScale = Vector3.one * textScale;
            itemIcon.enableLongTouchForDetail = false;
            m_icon.SetupIcon (itemIcon);
        }

        void Update ()
        {
                if (m_CharObjStylePointTrans != null) {
                        // 保持牌子的位置位于人物头顶
                        transform.position = new Vector3 (m_CharObjStylePointTrans.position.x, m_ModelTrans.position.y, m_CharObjStylePointTrans.position.z) + upPos;
                        transform.rotation = m_CharObjStylePointTrans.rotation;
                        transform.localScale = new Vector3 (-0.015f, 0.015f, 1f);
                }
        }
}
