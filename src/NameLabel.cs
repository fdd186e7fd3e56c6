/*
 * Shows a character's name on a world-space canvas that follows the character's bone height every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameLabel : MonoBehaviour
{
        [SerializeField]
        private Text m_TxtName;

        private Transform m_CharObjStylePointTrans;
        private Transform m_ModelTrans;

        public void SetData (CharacterData characterData, Transform charObjTrans)
        {
                m_TxtName.text = characterData.name;
                var canvas = transform.GetComponent<Canvas> ();
                canvas.renderMode = RenderMode.WorldSpace;
                canvas.worldCamera = Camera.main;

                // The bone is looked up first directly under the character, then under "Ctr01";
                // the label is parented to whichever is found.
                m_ModelTrans = charObjTrans.FindChild ("Bip01");
                if (m_ModelTrans == null) {
                        m_ModelTrans = charObjTrans.FindChild ("Ctr01/Bip01");
                }
                transform.parent = m_ModelTrans;

                var obj = new GameObject ("CharObjStylePoint");
                m_CharObjStylePointTrans = obj.transform;
                m_CharObjStylePointTrans.parent = charObjTrans;
                m_CharObjStylePointTrans.localPosition = Vector3.zero;
                // With zero rotation, the label faces the same way as the character, unlike the
                // item label's -30 degree offset.
                m_CharObjStylePointTrans.localEulerAngles = Vector3.zero;
        }

        void Update ()
        {
                if (m_CharObjStylePointTrans != null) {
                        // 保持牌子的位置位于人物头顶
                        transform.position = new Vector3 (m_CharObjStylePointTrans.position.x, m_ModelTrans.position.y, m_CharObjStylePointTrans.position.z) + Vector3.up * 3.5f;
                        transform.rotation = m_CharObjStylePointTrans.rotation;
                        transform.localScale = new Vector3 (-0.015f, 0.015f, 1f);
                }
        }
}
