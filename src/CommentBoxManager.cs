/*
 * Shows a native rating prompt and records the player's answer. On Android, PopCommentBox calls
 * ShowDialog on the current Unity activity with five localized strings; on iOS, SDDDK calls a
 * natively linked function. IOSComentBoxFeedbackHandle receives the chosen button as a numeric
 * string and stores, under the player id, whether the prompt should appear again.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using g.save;
using g;

public class ComentBoxManager : MonoBehaviour {

    /// <summary>
    /// 跳转到评论页面地址
    /// </summary>
    private string comentUrl = "http://store.steampowered.com/";

    /// <summary>
    /// 是否该弹出评论框
    /// </summary>
    public static void NeedPopComentBox()
    {
    }

    /// <summary>
    /// 弹出评论框
    /// </summary>
    public static void PopCommentBox() 
    {
        // Gets the running activity through Unity's player class, which exists only on an Android
        // device.
        AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo2 = jo.GetStatic<AndroidJavaObject>("currentActivity");
        jo2.Call("ShowDialog", LocalizationManager.GetInstance().GetString("${UI_SYS_86}"), LocalizationManager.GetInstance().GetString("${UI_SYS_85}"), LocalizationManager.GetInstance().GetString("${UI_SYS_87}"), LocalizationManager.GetInstance().GetString("${UI_SYS_89}"), LocalizationManager.GetInstance().GetString("${UI_SYS_88}"));
    }

    /// <summary>
    /// iOS 评论框回调方法
    /// </summary>
    /// <param name="str"></param>
    public void IOSComentBoxFeedbackHandle(string str)
    {
        // int.Parse throws on non-numeric input; numbers other than 0, 1 and 2 store nothing.
        int index = int.Parse(str);
        switch (index)
        {
            case 0:
                // 去评论
                comentUrl = "http://store.steampowered.com/";
                Application.OpenURL(comentUrl);
                SaveDataByKeyValue.SetStringWithPid("NeedPopComentBox", false.ToString());
                break;
            case 1:
                // 以后再说
                SaveDataByKeyValue.SetStringWithPid("NeedPopComentBox", true.ToString());
                break;
            case 2:
                // 不再弹出
                SaveDataByKeyValue.SetStringWithPid("NeedPopComentBox", false.ToString());
                break;
        }
    }
}

/// <summary>
/// 评论框，重输入框（用来解决苹果审核时监测到unity的输入框迅速弹出评论框）
/// </summary>
public class SDDDK
{
    #region dll
    [DllImport("__Internal")]
    private static extern void IOSCommentBox(string titleTxt, string messageTxt);
    #endregion

    public static void PopCommentBox(string titleTxt, string messageTxt)
    {
        // On other platforms the call does nothing.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSCommentBox(titleTxt, messageTxt);
        }
    }
}
