/*
 * On wake, gives each listed camera a screen-sized render texture and shows that same texture in
 * the RawImage at the same index. The textures are destroyed together with this object.
 */
using UnityEngine;
using UnityEngine.UI;


public class RenderTextureListHelper : MonoBehaviour
{
    public Camera[] m_ModelCameraList;
    public RawImage[] m_ModelRawImageList;
    RenderTexture[] m_RenderTexture;
    public static int StandardWidth { get { return Screen.width; } } //就是屏幕的大小
    public static int StandardHeight { get { return Screen.height; } }
	void Awake ()
	{
        int standardWidth = StandardWidth;
        int standardHeight = StandardHeight;
        // The RawImage list must be at least as long as the camera list, since it is indexed with
        // the camera index.
        m_RenderTexture = new RenderTexture[m_ModelCameraList.Length];
        for (int i = 0; i < m_ModelCameraList.Length; i++){
            m_RenderTexture[i] = new RenderTexture(standardWidth, standardHeight, 24, RenderTextureFormat.ARGB32);
            m_ModelCameraList[i].targetTexture = m_RenderTexture[i];
            m_ModelRawImageList[i].texture = m_RenderTexture[i];
        }
    }

    void OnDestroy() {
        for (int i = 0; i < m_ModelCameraList.Length; i++) Destroy(m_RenderTexture[i]);
    }
}
