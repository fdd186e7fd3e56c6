/*
 * Binds a UI object to component T of an opened prefab. When the object is destroyed, gains focus
 * or loses it, the matching UIRootPlayerScript animation plays on that prefab; each is skipped
 * while no prefab is set.
 */
using UnityEngine;

namespace Libra.Unity.UI {
    public abstract class LIBUnityUIObj<T> : LIBUIObj where T : MonoBehaviour {

        T m_UIScript;

        protected LIBUnityUIObj() { }

        protected T UIScript {
            get { return m_UIScript; }
        }

        /// <summary>
        /// Requires a prefab to be set first, since it reads UIScript.
        /// </summary>
        protected GameObject UIPrefab
        {
            get { return UIScript.gameObject; }
        }

        protected override void OnDestroy() {
            base.OnDestroy();
            if(m_UIScript != null)
                UIRootPlayerScript.PlayCloseUI(m_UIScript.gameObject);
        }

        protected override void OnGetFocus() {
            base.OnGetFocus();
            if (m_UIScript != null)
                UIRootPlayerScript.PlayResumeUIFromHide(m_UIScript.gameObject);
        }

        protected override void OnLoseFocus() {
            base.OnLoseFocus();
            if (m_UIScript != null)
                UIRootPlayerScript.PlayHideUI(m_UIScript.gameObject);
        }

        protected virtual void SetPrefab(string path,string startAnimator = "") {
            m_UIScript = UIRootPlayerScript.PlayOpenUI(path, startAnimator).GetComponent<T>();
        }

        /// <summary>
        /// Instantiates the prefab directly from Resources without going through
        /// UIRootPlayerScript's open call.
        /// </summary>
        protected virtual void SetPrefabWithResourceLoad(string path)
        {
            GameObject go = (Resources.Load(path) as GameObject);
            GameObject go1 = GameObject.Instantiate(go);
            m_UIScript = go1.GetComponent<T>();
        }
    }

}
