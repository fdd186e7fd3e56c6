/*
 * Builds a pop-up confirmation dialog. Callers chain setters to store an id, title, message,
 * button labels, an int parameter, a click listener and a DialogView, then launch it through the
 * UI controller. The stored values reach the view only in OnCreate, which wires the view's buttons
 * to the listener, pushes every value and shows the view. Values set after creation are therefore
 * not forwarded. OnDestroy tells the view to cancel and drops both references.
 */
using System;

namespace Libra
{
    public class AlertDialogBuilder : LIBPopUIObj
    {
        public AlertDialogBuilder(LIBUIObjController controller) : base(controller) { }

        /// <summary>
        /// Stays -1 unless SetDialogId is called; it is passed back to the listener so one listener
        /// can tell dialogs apart.
        /// </summary>
        private int m_DialogId = -1;
        private string m_TitleStr = string.Empty;
        private string m_MsgStr = string.Empty;
        private string m_PositiveBtnName = string.Empty;
        private string m_NagetiveBtnName = string.Empty;
        private int m_Param;

        private DialogView m_DialogView;
        private AlertDialog m_AlertDialog;
        private Action<AlertDialog, byte, int> m_OnDialogClick;

        public AlertDialogBuilder SetDialogId(int dialogId)
        {
            m_DialogId = dialogId;
            return this;
        }

        public AlertDialogBuilder SetTitle(string titleStr)
        {
            m_TitleStr = titleStr;
            return this;
        }

        public AlertDialogBuilder SetParam(int param)
        {
            m_Param = param;
            return this;
        }

        public AlertDialogBuilder SetMessage(string messageStr)
        {
            m_MsgStr = messageStr;
            return this;
        }

        public AlertDialogBuilder SetPositiveBtn(string btnName)
        {
            m_PositiveBtnName = btnName;
            return this;
        }

        public AlertDialogBuilder SetNagetiveBtn(string btnName)
        {
            m_NagetiveBtnName = btnName;
            return this;
        }

        public AlertDialogBuilder SetClickListener(Action<AlertDialog, byte, int> onClick)
        {
            m_OnDialogClick = onClick;
            return this;
        }

        public AlertDialogBuilder SetView(DialogView view)
        {
            m_DialogView = view;
            return this;
        }

        protected override void OnCreate()
        {
            base.OnCreate();
            m_AlertDialog = new AlertDialog();
            // Cancelling the AlertDialog finishes this pop-up, which queues it for removal by the
            // controller.
            m_AlertDialog.onCancel = () =>
            {
                Finish();
            };
            // Without a view the dialog object is still created, but nothing is shown and no
            // clicks are wired.
            if (m_DialogView != null)
            {
                // Positive clicks report 1 and negative clicks report 2 as the byte argument,
                // together with the dialog id; with no listener set, clicks do nothing.
                m_DialogView.onClickPositiveBtn = () =>
                {
                    if (m_OnDialogClick != null)
                    {
                        m_OnDialogClick(m_AlertDialog, 1, m_DialogId);
                    }
                };
                m_DialogView.onClickNagetiveBtn = () =>
                {
                    if (m_OnDialogClick != null)
                    {
                        m_OnDialogClick(m_AlertDialog, 2, m_DialogId);
                    }
                };
                m_DialogView.NotifyToSetParam(m_Param);
                m_DialogView.NotifyToSetTitle(m_TitleStr);
                m_DialogView.NotifyToSetMessage(m_MsgStr);
                m_DialogView.NotifyToSetPositiveBtn(m_PositiveBtnName);
                m_DialogView.NotifyToSetNagetiveBtn(m_NagetiveBtnName);
                m_DialogView.NotifyToShow();
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            m_AlertDialog = null;
            if (m_DialogView != null)
            {
                m_DialogView.NotifyToCancel();
            }
            m_DialogView = null;
        }
    }
}
