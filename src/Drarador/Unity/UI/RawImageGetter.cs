/*
 * Downloads an image through LIBUrl and shows it in the RawImage on the same object. LoadImage
 * stores the request in a DownloadParams, clears the current texture and restarts the coroutine;
 * the coroutine waits for the load, then either shows the texture with optional size fixes or
 * shows the URL in a tip text. OnDisable and OnEnable share b_DownloadInterupt and
 * m_DownloadParams to restart an unfinished load.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;
using Libra.Unity;

namespace Drarador.Unity.UI
{
    [RequireComponent(typeof(RawImage))]
    public class RawImageGetter : MonoBehaviour
    {
        public bool autoImgSize;
        public bool needLayoutElement;

        [SerializeField]
        private Text m_TxtUrlTips;

        private RawImage m_RawImage;
        private DownloadParams m_DownloadParams;
        private bool b_DownloadInterupt;

        public RawImage rawImage
        {
            get
            {
                return m_RawImage;
            }
        }

        public void LoadImage(string url, string imgName, string md5)
        {
            m_DownloadParams = new DownloadParams();
            m_DownloadParams.url = url;
            m_DownloadParams.imgName = imgName;
            m_DownloadParams.imgMd5 = md5;

            m_DownloadParams.rawImage = m_RawImage;
            m_DownloadParams.rawImage.texture = null;
            m_DownloadParams.txtUrl = m_TxtUrlTips;

            // Stopping coroutines first means only the latest request writes to the image.
            StopAllCoroutines();
            StartCoroutine(_StartToDownloadPNG(m_DownloadParams));
        }

        void Awake()
        {
            m_RawImage = gameObject.GetComponent<RawImage>();
        }

        /// <summary>
        /// Deactivating the GameObject stops its coroutines, so a download flagged in OnDisable
        /// starts over here with the same parameters.
        /// </summary>
        void OnEnable()
        {
            if(b_DownloadInterupt)
            {
                b_DownloadInterupt = false;
                StartCoroutine(_StartToDownloadPNG(m_DownloadParams));
            }
        }

        void OnDisable()
        {
            if(m_DownloadParams != null && !m_DownloadParams.loadFinish)
            {
                b_DownloadInterupt = true;
            }
        }

        private IEnumerator _StartToDownloadPNG(DownloadParams downloadParams)
        {
            DownloadParams p = downloadParams;

            LIBUrl urlData = LIBUrl.Create(p.url, p.imgName, p.imgMd5);
            urlData.StartLoad();
            // Polls once per frame until LIBUrl reports the load done.
            while(!urlData.isLoadOk)
            {
                yield return 0;
            }

            byte[] buffer = urlData.buffer;

            if(buffer != null)
            {
                RawImage targetImg = p.rawImage;
                Vector2 texSize = targetImg.rectTransform.sizeDelta;
                // The starting size is only a placeholder: LoadImage resizes the texture to the
                // decoded image, so tex.width and tex.height below are the image's.
                Texture2D tex = new Texture2D((int)texSize.x, (int)targetImg.rectTransform.sizeDelta.y);
                tex.LoadImage(buffer);

                targetImg.texture = tex;
                // White removes any tint so the texture shows its own colors.
                targetImg.color = Color.white;

                if(p.txtUrl != null)
                {
                    p.txtUrl.gameObject.SetActive(false);
                }

                // Marks the request finished so a later OnDisable does not flag it for restart.
                p.loadFinish = true;

                if(autoImgSize)
                {
                    targetImg.SetNativeSize();
                }

                if(needLayoutElement)
                {
                    LayoutElement le = targetImg.gameObject.GetComponent<LayoutElement>();
                    if(le == null)
                    {
                        le = targetImg.gameObject.AddComponent<LayoutElement>();
                    }
                    le.preferredWidth = tex.width;
    			    le.preferredHeight = tex.height;
                }
            }
            else
            {
                // A null buffer counts as failure, and the tip text shows url followed by imgName.
                if(p.txtUrl != null)
                {
                    p.txtUrl.text = p.url + p.imgName;
                    p.txtUrl.gameObject.SetActive(true);
                }
            }
        }

        private class DownloadParams
        {
            public string url { get; set; }
            public string imgName { get; set; }
            public string imgMd5 { get; set; }
            public RawImage rawImage { get; set; }
            public Text txtUrl { get; set; }
            public bool loadFinish { get; set; }
        }
    }
}
