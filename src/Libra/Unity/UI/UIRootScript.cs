/*
 * Holds static references to a UI root's named child containers, its UI camera and the root
 * RectTransform, all captured in Awake. Static helpers load prefabs into those containers, swap
 * the fade, loading-tip and mouse-effect panels, convert screen positions and adjust the root
 * CanvasScaler. Every helper depends on Awake having run on an instance with UIs, Fade,
 * LoadingTips, MouseEffect and UICamera children; if several instances exist, the last Awake wins.
 * Placement goes through _SetPrefab and _SetTransformChild, which stretch each child to fill its
 * parent.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Drarador.Unity.UI;

namespace Libra.Unity.UI
{
    public class UIRootScript : MonoBehaviour
    {
        /// <summary>
        /// Reference resolution used by SetDefaultScreenScale and checked by IsDefaultScreenScale.
        /// </summary>
        public static int DefaultScreenXScale = 960;
        public static int DefaultScreenYScale = 640;

        private static Transform k_DefaultUIParent;
        private static Transform k_FadeParent;
        private static Transform k_LoadingTipsParent;
        private static Transform k_MouseEffectParent;

        private static IFade k_CurrentFade;
        private static ILoadingTips k_LoadingTips;
        private static IMouseEffect k_MouseEffect;
        private static Camera k_UICamera;
        private static RectTransform k_RootRectTrans;

        public static float UIScreenWidth
        {
            get
            {
                // Width of the root RectTransform taken from its sizeDelta; UIScreenHeight reads
                // the y component the same way.
                return k_RootRectTrans.sizeDelta.x;
            }
        }

        public static float UIScreenHeight
        {
            get
            {
                return k_RootRectTrans.sizeDelta.y;
            }
        }

        public static Vector2 GetGameScreenPos(RectTransform rectTrans)
        {
            // The UI camera first projects the RectTransform's world position into device pixels.
            Vector3 devicePos = k_UICamera.WorldToScreenPoint(rectTrans.position);
            Vector2 hd = GetGameScreenPosFromDevicePos(devicePos);
            return hd;
        }

        public static Vector2 GetGameScreenPosFromDevicePos(Vector3 deviceScreenPos)
        {
            // Scales device pixels into root canvas units and drops z: on a 1920-pixel-wide screen
            // with a 960-unit-wide root, device x 480 maps to 240.
            Vector2 gameScreenPos = new Vector3(deviceScreenPos.x * k_RootRectTrans.sizeDelta.x / UnityEngine.Screen.width,
                deviceScreenPos.y * k_RootRectTrans.sizeDelta.y / UnityEngine.Screen.height);
            return gameScreenPos;
        }

        public static ILoadingTips GetCurrentLoadingTips()
        {
            return k_LoadingTips;
        }

        public static void SetupLoadingTips(ILoadingTips loadingTips)
        {
            k_LoadingTips = loadingTips;
            // Without a LoadingTips container only the reference is stored; otherwise the
            // container is emptied and the new panel is stretched into it.
            if (k_LoadingTipsParent != null)
            {
                _ClearTransformChildren(k_LoadingTipsParent);
                _SetTransformChild(k_LoadingTipsParent, k_LoadingTips.GetRectTransform());
            }
        }

        public static IFade GetCurrentFadeEffect()
        {
            return k_CurrentFade;
        }

        public static void DeleteFadeEffect()
        {
            if (k_FadeParent != null)
                _ClearTransformChildren(k_FadeParent);
        }

        public static void SetFadeEffect(IFade fade)
        {
            // The new fade is stored before the container is cleared, and its RectTransform is
            // then stretched into the Fade container.
            k_CurrentFade = fade;
            DeleteFadeEffect();
            _SetTransformChild(k_FadeParent, k_CurrentFade.GetRectTransform());
        }

        public static IMouseEffect GetCurrentMouseEffect()
        {
            return k_MouseEffect;
        }

        public static void SetupMouseEffect(IMouseEffect mouseEffect)
        {
            k_MouseEffect = mouseEffect;
            // Passing null only clears the stored reference; whatever panel sits under MouseEffect
            // stays in place.
            if (k_MouseEffect != null)
            {
                _ClearTransformChildren(k_MouseEffectParent);
                _SetTransformChild(k_MouseEffectParent, mouseEffect.GetRectTransform());
                // The MouseEffect container must carry a MouseEffectPanel, which is handed the new
                // effect.
                k_MouseEffectParent.gameObject.GetComponent<MouseEffectPanel>().SetMouseEffect(mouseEffect);
            }
        }

        public static GameObject AddPrefabComponentTo(string path, Transform parent)
        {
            GameObject go = ResourcesLoad.LoadAsset(path);
            // Strips the (Clone) suffix Unity appends to instantiated copies, so names match the
            // plain names SearchUI compares against.
            if (go != null)
                go.name = go.name.Replace("(Clone)", string.Empty);
            if (go != null && parent != null)
                _SetPrefab(go, parent);
            return go;
        }

        public static GameObject InstallUIPrefab(string path)
        {
            GameObject prefab = null;

            prefab = ResourcesLoad.LoadAsset(path);
            if (prefab != null)
                prefab.name = prefab.name.Replace("(Clone)", string.Empty);

            if (prefab != null)
            {
                RectTransform hold = _SetPrefab(prefab, k_DefaultUIParent);
                GraphicRaycaster ray = hold.gameObject.GetComponent<GraphicRaycaster>();
                CanvasScaler scaler = hold.gameObject.GetComponent<CanvasScaler>();
                Canvas can = hold.gameObject.GetComponent<Canvas>();
                // GraphicRaycaster and CanvasScaler both require a Canvas, so they are removed
                // before the Canvas itself. The UI then draws through the root canvas instead of
                // its own.
                if (ray != null)
                    DestroyImmediate(ray);
                if (scaler != null)
                    DestroyImmediate(scaler);
                if (can != null)
                    DestroyImmediate(can);
            }

            return prefab;
        }

        public static void UninstallUIPrefab(GameObject uiPrefab)
        {
            // PlayCloseUI and _Uninstall both end here, leaving the release of the object to
            // ResourcesLoad.
            ResourcesLoad.UnloadAsset(uiPrefab);
        }

        public static GameObject SearchUI(string uiName)
        {
            // Only direct children of the UIs container are checked, by exact name, and the first
            // match or null is returned.
            int length = k_DefaultUIParent.childCount;
            for (int i = 0; i < length; i++)
            {
                Transform trans = k_DefaultUIParent.GetChild(i);
                if (trans.name.Equals(uiName))
                    return trans.gameObject;
            }
            return null;
        }

        public static void SetScreenScale(int x, int y)
        {
            // The root object must carry a CanvasScaler, and the same holds for the other scale
            // helpers.
            CanvasScaler canvasScaler = k_RootRectTrans.GetComponent<CanvasScaler>();
            canvasScaler.referenceResolution = new Vector2(x, y);
        }

        public static void SetDefaultScreenScale()
        {
            SetScreenScale(DefaultScreenXScale, DefaultScreenYScale);
        }

        public static bool IsDefaultScreenScale()
        {
            CanvasScaler canvasScaler = k_RootRectTrans.GetComponent<CanvasScaler>();
            // Vector2 equality in Unity tolerates tiny floating-point differences.
            return canvasScaler.referenceResolution == new Vector2(DefaultScreenXScale, DefaultScreenYScale);
        }

        public static void SetScreenMatchMode(CanvasScaler.ScreenMatchMode matchMode)
        {
            CanvasScaler canvasScaler = k_RootRectTrans.GetComponent<CanvasScaler>();
            canvasScaler.screenMatchMode = matchMode;
        }

        private static RectTransform _SetPrefab(GameObject prefab, Transform parent)
        {
            if (null == prefab)
                return null;

            // The cast requires the prefab root to have a RectTransform; a plain Transform throws
            // InvalidCastException.
            RectTransform hold = (RectTransform)prefab.transform;

            // 如果本身带全屏属性则删除
            CanvasScaler f = prefab.GetComponent<CanvasScaler>();
            if (f != null)
                Destroy(f);

            CanvasGroup cg = prefab.GetComponent<CanvasGroup>();
            // Every placed prefab ends up with a CanvasGroup, added here when absent.
            if (cg == null)
                prefab.AddComponent<CanvasGroup>();

            _SetTransformChild(parent, hold);

            return hold;
        }

        private static void _ClearTransformChildren(Transform trans)
        {
            int length = trans.childCount;
            // Destroys children from the last index down, so each GetChild index stays valid while
            // earlier children are removed immediately.
            for (int i = length - 1; i >= 0; i--)
            {
                DestroyImmediate(trans.GetChild(i).gameObject);
            }
        }

        private static void _SetTransformChild(Transform parent, RectTransform child)
        {
            RectTransform hold = child;
            // Stretch anchors with zero position and sizeDelta make the child exactly fill its
            // parent; under a 960x640 parent it also becomes 960x640 at scale one.
            hold.SetParent(parent);
            hold.localScale = Vector3.one;
            hold.anchorMin = Vector2.zero;
            hold.anchorMax = Vector2.one;
            hold.anchoredPosition = Vector2.zero;
            hold.sizeDelta = Vector2.zero;
        }

        protected virtual void Awake()
        {
            // Containers are found by child name. A missing container leaves its field null, and a
            // missing UICamera child throws.
            k_DefaultUIParent = base.transform.Find("UIs");
            k_FadeParent = base.transform.Find("Fade");
            k_LoadingTipsParent = base.transform.Find("LoadingTips");
            k_MouseEffectParent = base.transform.Find("MouseEffect");
            k_UICamera = base.transform.Find("UICamera").GetComponent<Camera>();
            // transform.root is the topmost ancestor, which may lie above this object, and the
            // cast needs it to be a RectTransform.
            k_RootRectTrans = (RectTransform)base.transform.root;

            // Keeps the whole UI root across scene loads, so the static references keep pointing
            // at live objects.
            DontDestroyOnLoad(base.gameObject);
        }
    }
}
