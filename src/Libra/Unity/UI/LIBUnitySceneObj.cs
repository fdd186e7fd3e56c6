/*
 * Runs a scene change as a coroutine on the root. It waits for the fade effect, tears down the
 * current scene, UIs and unused assets, and loads the new scene. It then waits for subclass
 * preloading before fading out. The loading tips show a single progress bar split between the two
 * phases by SCENE_SIZE. Subclasses hook in through OnFadeInFinish, OnPreloadResource and
 * OnLevelLoadFinish.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

namespace Libra.Unity.UI {

    public class LIBUnitySceneObj : LIBObj {
        /// <summary>
        /// Share of the progress bar given to scene loading; preloading fills the rest.
        /// </summary>
        public static float SCENE_SIZE = 0.5f;

        IFade m_FadeEffect = null;
        ILoadingTips m_LoadingTips = null;

        LIBRoot m_Root;
        /// <summary>
        /// isLevelLoadFinish becomes true only at the end of a load coroutine. isPreloadResource
        /// and preloadPercent are the subclass's preload flag and its progress from 0 to 1.
        /// </summary>
        protected bool isLevelLoadFinish;
        protected bool isPreloadResource;
        protected float preloadPercent;

        public LIBUnitySceneObj(LIBRoot root) {
            this.m_Root = root;
        }

        protected override void OnCreate() {
            base.OnCreate();
            m_FadeEffect = UIRootScript.GetCurrentFadeEffect();
            m_LoadingTips = UIRootScript.GetCurrentLoadingTips();
        }

        protected override void OnDestroy() {
            base.OnDestroy();

            if (m_FadeEffect != null) {
                m_FadeEffect.PlayFadeIn();
            }
        }


        protected void LoadLevel(string levelName) {
            m_Root.StartCoroutine(_StartToLoadLevel(levelName));
        }

        
        protected void LoadLevelAsyncOperation(string levelName)
        {
            m_Root.StartCoroutine(_StartToLoadLevelAsyncOperation(levelName));
        }

        /// <summary>
        /// By default, preloading finishes at once. An override can leave isPreloadResource false
        /// and raise preloadPercent over later frames; the coroutine keeps waiting and reporting
        /// progress until the flag is set.
        /// </summary>
        protected virtual void OnPreloadResource() {
            isPreloadResource = true;
            preloadPercent = 1;
        }

        protected virtual void OnFadeInFinish() {
        }

        protected virtual void OnLevelLoadFinish() {
        }

        IEnumerator _StartToLoadLevel(string levelName) {

            isLevelLoadFinish = false;
            isPreloadResource = false;
            preloadPercent = 0;

            if (m_FadeEffect != null) {
                // Polls once per frame until the fade effect reports that its fade-in is done.
                while (!m_FadeEffect.IsFadeInFinish()) {
                    yield return 0;
                }
            }

            ResourcesLoad.DestroyScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

            OnFadeInFinish();
            yield return 0;

            if (m_LoadingTips != null) {
                m_LoadingTips.EnableTips();
            }

            m_Root.ClearAllUIs();
            yield return 0;

            Resources.UnloadUnusedAssets();
            yield return 0;

            AsyncOperation async = ResourcesLoad.LoadSceneAsync(levelName);

            // Scene loading fills the bar from 0 to SCENE_SIZE, so a load progress of 0.6 shows as
            // 0.3.
            while (!async.isDone) {
                if (m_LoadingTips != null) {
                    m_LoadingTips.UpdateProgress(async.progress * SCENE_SIZE);
                }

                yield return 0;
            }

            OnPreloadResource();


            // Preloading fills the rest of the bar: a preloadPercent of 0.4 shows 0.5 + 0.4 × 0.5
            // = 0.7.
            while (!isPreloadResource) {
                if (m_LoadingTips != null) {
                    m_LoadingTips.UpdateProgress(SCENE_SIZE + preloadPercent * (1 - SCENE_SIZE));
                }
                yield return 0;
            }

            OnLevelLoadFinish();
            yield return 0;


            if (m_FadeEffect != null) {
                m_FadeEffect.PlayFadeOut();
            }

            if (m_LoadingTips != null) {
                m_LoadingTips.DisableTips();
            }

            isLevelLoadFinish = true;

        }


        public static AsyncOperation async;
        /// <summary>
        /// Starts a load that is held before activation and stores it in the static async field.
        /// LoadLevelAsyncOperation's coroutine reads that field, so this must be called first.
        /// </summary>
        public static void LoadAsyncLevel(string levelName)
        {
            async = ResourcesLoad.LoadSceneAsync(levelName);
            async.allowSceneActivation = false;
            return;
        }

        IEnumerator _StartToLoadLevelAsyncOperation(string levelName)
        {

            isLevelLoadFinish = false;
            isPreloadResource = false;
            preloadPercent = 0;

            if (m_FadeEffect != null)
            {
                while (!m_FadeEffect.IsFadeInFinish())
                {
                    yield return 0;
                }
            }

            ResourcesLoad.DestroyScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

            OnFadeInFinish();
            yield return 0;

            if (m_LoadingTips != null)
            {
                m_LoadingTips.EnableTips();
            }

            m_Root.ClearAllUIs();
            yield return 0;

            Resources.UnloadUnusedAssets();
            yield return 0;

            // Allowing activation lets the held load finish; the remaining steps match
            // _StartToLoadLevel.
            async.allowSceneActivation = true;
            while (!async.isDone)
            {
                if (m_LoadingTips != null)
                {
                    m_LoadingTips.UpdateProgress(async.progress * SCENE_SIZE);
                }

                yield return 0;
            }
            OnPreloadResource();


            while (!isPreloadResource)
            {
                if (m_LoadingTips != null)
                {
                    m_LoadingTips.UpdateProgress(SCENE_SIZE + preloadPercent * (1 - SCENE_SIZE));
                }
                yield return 0;
            }

            OnLevelLoadFinish();
            yield return 0;


            if (m_FadeEffect != null)
            {
                m_FadeEffect.PlayFadeOut();
            }

            if (m_LoadingTips != null)
            {
                m_LoadingTips.DisableTips();
            }

            isLevelLoadFinish = true;
        }
    }

}
