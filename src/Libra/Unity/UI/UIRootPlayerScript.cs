/*
 * Extends the UI root with static open, hide, resume and close operations. Objects with an
 * Animator are animated through a UIPlayerManager; objects without one just have their active
 * state toggled. Opened objects go into a static list that HideAllUI and ResumeAllUIFromHide walk
 * and that PlayCloseUI removes from. Awake must run before any of these calls, because it finds or
 * creates the UIPlayerManager that they all use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Drarador.Unity.UI;

namespace Libra.Unity.UI
{
    public class UIRootPlayerScript : UIRootScript
    {
        /// <summary>
        /// Set in Awake and used by every static play and query method here.
        /// </summary>
        private static UIPlayerManager k_UIPlayerManager;
        /// <summary>
        /// Objects opened through PlayOpenUI, in opening order; opening the same object twice lists
        /// it twice.
        /// </summary>
        private static List<GameObject> k_CurrentPrefabList = new List<GameObject>();

        /// <summary>
        /// Returns the live list rather than a copy, so changes made by callers alter the tracking.
        /// </summary>
        public static List<GameObject> GetCurrentPrefabList()
        {
            return k_CurrentPrefabList;
        }

        public static void HideAllUI(params GameObject[] without)
        {
            foreach (GameObject prefab in k_CurrentPrefabList)
            {
                bool findResult = false;
                // Exclusions are matched with Equals; calling with no arguments hides every
                // tracked UI.
                foreach (GameObject go in without)
                {
                    if (prefab.Equals(go))
                    {
                        findResult = true;
                        break;
                    }
                }
                if (!findResult)
                    PlayHideUI(prefab);
            }
        }

        public static void ResumeAllUIFromHide()
        {
            // Resume is applied to every tracked object, including those HideAllUI skipped through
            // its exclusions.
            foreach (GameObject prefab in k_CurrentPrefabList)
            {
                PlayResumeUIFromHide(prefab);
            }
        }

        #region PlayUI
        public static void PlayHideUI(GameObject prefab)
        {
            Animator suitableAnimator = prefab.GetComponent<Animator>();
            if (suitableAnimator == null)
                prefab.gameObject.SetActive(false);
            else
                k_UIPlayerManager.PlayHide(suitableAnimator);
        }

        public static void PlayResumeUIFromHide(GameObject prefab)
        {
            Animator suitableAnimator = prefab.GetComponent<Animator>();
            if (suitableAnimator == null)
                prefab.gameObject.SetActive(true);
            else
                k_UIPlayerManager.PlayResumeFromHide(suitableAnimator);
        }

        public static GameObject PlayOpenUI(GameObject prefab, string specifiedAnim = "")
        {
            Animator suitableAnimator = prefab.GetComponent<Animator>();
            if (suitableAnimator == null)
                prefab.gameObject.SetActive(true);
            else
            {
                // A non-empty specifiedAnim swaps the Animator's controller before the open
                // animation plays.
                if (!string.IsNullOrEmpty(specifiedAnim))
                    Animators.SetRuntimeAnimatorController(suitableAnimator, specifiedAnim);
                k_UIPlayerManager.PlayOpen(suitableAnimator);
            }

            // The object is tracked whether or not it animates, so later hide and resume calls
            // reach it.
            k_CurrentPrefabList.Add(prefab);

            return prefab;
        }

        public static GameObject PlayOpenUI(string path, string specifiedAnim = "")
        {
            GameObject prefab = InstallUIPrefab(path);
            return PlayOpenUI(prefab, specifiedAnim);
        }

        public static void PlayCloseUI(GameObject go)
        {
            Animator suitableAnimator = go.GetComponent<Animator>();
            // An object without an Animator, or whose Animator is in the hidden state, is unloaded
            // at once instead of playing a close animation.
            if (suitableAnimator == null || k_UIPlayerManager.IsHide(suitableAnimator))
            {
                UninstallUIPrefab(go);
            }
            else
            {
                // Passes _Uninstall as the callback; it unloads the Animator's GameObject through
                // UninstallUIPrefab.
                k_UIPlayerManager.PlayClosed(suitableAnimator, false, _Uninstall);
            }

            // Removes only the first occurrence, and also runs for objects that never went through
            // PlayOpenUI.
            k_CurrentPrefabList.Remove(go);
        }

        public static bool IsUIOpen(Animator anim)
        {
            return k_UIPlayerManager.IsOpen(anim);
        }

        public static bool IsUIOpen(GameObject uiGo)
        {
            Animator suitableAnimator = uiGo.GetComponent<Animator>();
            // An object without an Animator reports false here, and likewise in the hide and
            // closed queries.
            return suitableAnimator == null ? false : IsUIOpen(suitableAnimator);
        }

        public static bool IsUIHide(Animator anim)
        {
            return k_UIPlayerManager.IsHide(anim);
        }

        public static bool IsUIHide(GameObject uiGo)
        {
            Animator suitableAnimator = uiGo.GetComponent<Animator>();
            return suitableAnimator == null ? false : IsUIHide(suitableAnimator);
        }

        public static bool IsUIClosed(Animator anim)
        {
            return k_UIPlayerManager.IsClosed(anim);
        }

        public static bool IsUIClosed(GameObject uiGo)
        {
            Animator suitableAnimator = uiGo.GetComponent<Animator>();
            return suitableAnimator == null ? false : IsUIClosed(suitableAnimator);
        }

        private static void _Uninstall(Animator anim)
        {
            UninstallUIPrefab(anim.gameObject);
        }
        #endregion

        protected override void Awake()
        {
            // The base Awake runs first, so the UI containers and camera are set before the player
            // manager is looked up.
            base.Awake();

            // Reuses a UIPlayerManager found on this object or its children; otherwise a child
            // GameObject is created to carry a new one.
            k_UIPlayerManager = this.GetComponentInChildren<UIPlayerManager>();
            if (k_UIPlayerManager == null)
            {
                GameObject uiPlayerManager = new GameObject("UIPlayerMananger");
                uiPlayerManager.transform.SetParent(base.transform);
                k_UIPlayerManager = uiPlayerManager.AddComponent<UIPlayerManager>();
            }
        }
    }
}
