/*
 * Renders a camera into a temporary render texture and shows that texture in a RawImage. Awake
 * picks the size, borrows the texture and points the camera and image at it; OnDestroy hands it
 * back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Drarador.Unity.UI
{
    public class RenderTextureHelper : MonoBehaviour
    {

        /// <summary>
        /// The default texture size is the screen size at the moment Awake runs.
        /// </summary>
        public static int StandardWidth
        {
            get
            {
                return Screen.width;
            }
        }

        public static int StandardHeight
        {
            get
            {
                return Screen.height;
            }
        }

        /// <summary>
        /// Zero keeps the screen value and any other value replaces it: width 512 and height 0 on a
        /// 1920x1080 screen give 512x1080. Read only in Awake.
        /// </summary>
        public int customizedWidth = 0;

        public int customizedHeight = 0;

        [SerializeField]
        private Camera m_ModelCamera;

        [SerializeField]
        private RawImage m_ModelRawImage;

        [SerializeField]
        private bool m_IsSetNativeSize = false;

        private RenderTexture m_RenderTexture;

        void Awake()
        {
            int _width = StandardWidth;
            int _height = StandardHeight;

            if(customizedHeight != 0)
            {
                _height = customizedHeight;
            }

            if(customizedWidth != 0)
            {
                _width = customizedWidth;
            }

            // 24 is the depth buffer bit count.
            m_RenderTexture = RenderTexture.GetTemporary(_width, _height, 24, RenderTextureFormat.ARGB32);

            if(m_ModelCamera == null)
            {
                m_ModelCamera = Camera.main;
            }

            m_ModelCamera.targetTexture = m_RenderTexture;
            m_ModelRawImage.texture = m_RenderTexture;

            if(m_IsSetNativeSize)
            {
                StartCoroutine(Character3DImageSetNativeSize());
            }
        }

        void OnDestroy()
        {
            // This returns the texture to Unity's temporary pool. The camera's targetTexture is
            // reset first so it renders to the screen again.
            if(m_ModelCamera != null && m_ModelCamera.targetTexture == m_RenderTexture)
            {
                m_ModelCamera.targetTexture = null;
            }
            RenderTexture.ReleaseTemporary(m_RenderTexture);
            m_RenderTexture = null;
        }

        /// <summary>
        /// Waits one frame, then sizes the RawImage to the render texture's pixel size.
        /// </summary>
        private IEnumerator Character3DImageSetNativeSize()
        {
            yield return 0;
            m_ModelRawImage.SetNativeSize();
        }
    }
}
