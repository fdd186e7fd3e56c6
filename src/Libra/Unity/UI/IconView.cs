/*
 * Holds an icon's bound data object and its ComIcon. SetupComIcon stores the component and then
 * calls OnView and OnViewFinish in that order; subclasses override these and the empty OnDestroy
 * and OnUpdate hooks.
 */
using UnityEngine;


namespace Libra.Unity.UI
{
    public class IconView
    {
        private ComIcon m_ComIcon;

        public object obj { get; set; }

        public ComIcon comIcon
        {
            get { return m_ComIcon; }
        }

        public void SetupComIcon(ComIcon comIcon)
        {
            m_ComIcon = comIcon;

            OnView();
            OnViewFinish();
        }

        public virtual void OnView() {

        }

        public virtual void OnViewFinish()
        {

        }

        public virtual void OnDestroy()
        {

        }

        public virtual void OnUpdate()
        {

        }
    }
}
