/*
 * Persistent root component that owns one LIBUIObjController and forwards UI activation,
 * cancellation and dialog building to it. Each Update first converts elapsed time into a whole
 * number of standard frames, exposed as frameToStandard, and then updates the controller.
 * SetMainLoop swaps the single main-loop object by cancelling the previous one before activating
 * the new one.
 */
using Libra.Unity.UI;
using UnityEngine;

namespace Libra.Unity
{
    public class LIBRoot : MonoBehaviour
    {
        #region frame controller
        public int standardFrame = 60;
        private LIBObj m_MainLoop;

        /// <summary>
        /// Fractional standard frames carried over between Updates, always kept below one after
        /// Update.
        /// </summary>
        private float m_FrameToStandard;
        private int m_IntFrameToStandard;  // 动画与Root的帧数差推进整数值
        public int frameToStandard { get { return m_IntFrameToStandard; } }  // 动画推进加速值
        #endregion

        private LIBUIObjController m_ObjController = new LIBUIObjController();

        public void CancelTopUI()
        {
            m_ObjController.CancelTopUI();
        }

        public void ClearAllUIs()
        {
            m_ObjController.ClearAllUIs();
        }

        public void ActiveObj(LIBObj obj)
        {
            m_ObjController.ActiveObj(obj);
        }

        public void CancelObj(LIBObj obj)
        {
            m_ObjController.CancelObj(obj);
        }

        public void SetMainLoop(LIBObj obj)
        {
            CancelObj(m_MainLoop);

            m_MainLoop = obj;
            ActiveObj(m_MainLoop);
        }

        /// <summary>
        /// 打开信息框构建器
        /// </summary>
        public AlertDialogBuilder BuildAlertDialog()
        {
            // Each call returns a new builder bound to this root's controller.
            return new AlertDialogBuilder(m_ObjController);
        }

        /// <summary>
        /// 打开信息框Prefab构造器
        /// </summary>
        public MsgBoxBuilder BuildMsgBox()
        {
            return new MsgBoxBuilder(m_ObjController);
        }

        protected virtual void Awake()
        {
            DontDestroyOnLoad(this);
        }

        protected virtual void Start()
        {
        }

        protected virtual void Update()
        {
            // The fraction is kept and the whole part is exposed: at 60 standard frames and a
            // 0.025 s frame, 1.5 accumulates, frameToStandard becomes 1 and 0.5 carries into the
            // next Update.
            m_FrameToStandard += standardFrame * Time.deltaTime;
            m_IntFrameToStandard = (int)m_FrameToStandard;
            m_FrameToStandard -= m_IntFrameToStandard;

            m_ObjController.Update();
        }
    }
}
