/*
 * When the object wakes, it loads a sprite into the attached Image based on the active scene's
 * name, so one mask object shows different art per scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
using UnityEngine.SceneManagement;

[RequireComponent (typeof(Image))]
public class DynamicUIMask : MonoBehaviour
{
    private Image m_ImgMask;

    void Awake ()
    {
        m_ImgMask = GetComponent<Image>();
        string curSceneName = SceneManager.GetActiveScene().name;
        string projectImgName = string.Empty;
        if (curSceneName.Equals("main_1_xiaoguai"))
        {
            projectImgName = "main";
        }
        else if (curSceneName.Equals("Level_map"))
        {
            projectImgName = "level";
        }
        else
        {
            // Any scene other than the two named ones gets this image.
            projectImgName = "mask_black";
        }
        PNGs.SetImage(m_ImgMask, projectImgName, true);
    }
}
