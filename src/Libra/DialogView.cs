/*
 * Base for the visible part of an alert dialog. The builder copies its settings in through the
 * NotifyToSet methods and then calls NotifyToShow. A subclass draws the dialog in OnShow and
 * reports button presses through HandlePositiveBtn and HandleNegativeBtn.
 */
using System;
using UnityEngine;

namespace Libra
{
    public abstract class DialogView
    {
        protected string titleStr;
        protected string messageStr;
        protected string positiveBtnName;
        protected string negativeBtnName;
        protected int param;

        /// <summary>
        /// Both start as empty actions so a subclass can report a click before the builder has
        /// wired its handlers.
        /// </summary>
        internal Action onClickPositiveBtn = () => { };
        internal Action onClickNagetiveBtn = () => { };

        protected DialogView() { }

        internal void NotifyToSetTitle(string titleStr)
        {
            this.titleStr = titleStr;
        }

        internal void NotifyToSetMessage(string messageStr)
        {
            this.messageStr = messageStr;
        }

        internal void NotifyToSetPositiveBtn(string btnName)
        {
            this.positiveBtnName = btnName;
        }

        internal void NotifyToSetNagetiveBtn(string btnName)
        {
            this.negativeBtnName = btnName;
        }

        internal void NotifyToSetParam(int param)
        {
            this.param = param;
        }

        internal void NotifyToShow()
        {
            OnShow();
        }

        /// <summary>
        /// Reached from the builder's OnDestroy, which is the only place the subclass gets its
        /// OnCancel.
        /// </summary>
        internal void NotifyToCancel()
        {
            OnCancel();
        }

        protected void HandlePositiveBtn()
        {
            onClickPositiveBtn();
        }

        protected void HandleNegativeBtn()
        {
            onClickNagetiveBtn();
        }

        protected abstract void OnShow();
        protected abstract void OnCancel();
    }
}
