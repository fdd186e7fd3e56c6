/*
 * Toggle that drives a target transform's local scale and position, and the colors of a text and
 * an outline, from isOn on every frame. When on it aims at the target values and when off at the
 * start values; the transform either eases toward them or jumps.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Drarador.Unity.UI
{
    public class ToggleExtension : Toggle
    {
        #region Public Variable

        [SerializeField]
        public Transform targetTrans = null;

        [SerializeField]
        public Text targetText = null;

        [SerializeField]
        public Outline targetOutline = null;

        [SerializeField]
        public bool smoothTranform = true;

        [SerializeField]
        public Vector3 startScale = Vector3.one;

        [SerializeField]
        public Vector3 targetScale = Vector3.one;

        /// <summary>
        /// Offsets are absolute local positions, not added to the transform's starting position.
        /// </summary>
        [SerializeField]
        public Vector3 startOffset = Vector3.zero;

        [SerializeField]
        public Vector3 targetOffset = Vector3.zero;

        [SerializeField]
        public Color colorTextNormal = Color.white;

        [SerializeField]
        public Color colorTextOn = Color.black;

        [SerializeField]
        public Color colorOutlineNormal = Color.black;

        [SerializeField]
        public Color colorOutlineOn = Color.black;
        #endregion

        /// <summary>
        /// Reads isOn each frame, so changes made from code show up as well as clicks.
        /// </summary>
        protected virtual void Update()
        {
            //相应tranform动画
            if(targetTrans != null)
            {
                Vector3 targetScale_ = startScale;
                Vector3 targetOffset_ = startOffset;

                if(isOn)
                {
                    targetScale_ = this.targetScale;
                    targetOffset_ = this.targetOffset;
                }

                if(smoothTranform)
                {
                    float speed = 20;
                    // Fraction of the remaining gap closed this frame, capped at 1: at 0.016 s it
                    // is 0.32, and at 0.05 s or longer the values are reached at once.
                    float interpVelocity = Mathf.Min(1.0f, speed * Time.deltaTime); ;

                    // Each axis closes the same fraction of its gap, so the values approach the
                    // target without passing it.
                    float scaleXDelta = (targetScale_.x - targetTrans.localScale.x) * interpVelocity;
                    float scaleYDelta = (targetScale_.y - targetTrans.localScale.y) * interpVelocity;
                    float scaleZDelta = (targetScale_.z - targetTrans.localScale.z) * interpVelocity;

                    float offsetDeltaX = (targetOffset_.x - targetTrans.localPosition.x) * interpVelocity;
                    float offsetDeltaY = (targetOffset_.y - targetTrans.localPosition.y) * interpVelocity;
                    float offsetDeltaZ = (targetOffset_.z - targetTrans.localPosition.z) * interpVelocity;

                    targetTrans.localScale = targetTrans.localScale + new Vector3(scaleXDelta, scaleYDelta, scaleZDelta);
                    targetTrans.localPosition = targetTrans.localPosition + new Vector3(offsetDeltaX, offsetDeltaY, offsetDeltaZ);
                }
                else
                {
                    // Without smoothing the values for the current isOn state are applied at once.
                    targetTrans.localScale = targetScale_;
                    targetTrans.localPosition = targetOffset_;
                }
            }

            //相应text颜色
            if(targetText != null)
            {
                // Colors are written every frame, so any other change to them is replaced on the
                // next Update.
                Color targetColor = isOn ? colorTextOn : colorTextNormal;
                targetText.color = targetColor;
            }

            //相应描边颜色
            if(targetOutline != null)
            {
                Color targetColor = isOn ? colorOutlineOn : colorOutlineNormal;
                targetOutline.effectColor = targetColor;
            }
        }
    }
}
