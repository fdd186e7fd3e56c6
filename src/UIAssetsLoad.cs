/*
 * Shows progress of the first asset download and the decompression after it, polling the file
 * update manager and decompressor every frame. While downloading, the bar and tip text follow
 * downloaded over needed bytes. While decompressing, a fake value is blended into the real ratio
 * so the bar keeps moving early on. The yes and no buttons of the error frame ask the manager to
 * retry or to go on, then reset the error state.
 */
using Libra.Unity.UI;
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏初期数据加载界面
/// </summary>
public class UIAssetsLoad : BaseUGUI
{
    #region Inspector
    //加载进度条
    [SerializeField]
    private Image loadingBar;

    //控制文本
    [SerializeField]
    private Text tipsText;

    //文件名文本
    [SerializeField]
    private Text filenameText;

    //错误文本框
    [SerializeField]
    private Text errorTxt;

    //错误提示框
    [SerializeField]
    private GameObject tipsFrameObj;

    //错误处理按钮
    [SerializeField]
    private Button yesButton;

    //错误处理按钮
    [SerializeField]
    private Button noButton;
    #endregion

    //不下载计数
    int dontDownLoadFrames = 0;
    /// <summary>
    /// Downloaded size from the previous frame; an unchanged size increments dontDownLoadFrames,
    /// and a change resets it.
    /// </summary>
    long lastDownSize = 0;
    private string lastUncompressFileName = string.Empty;

    //没解压计数
    int dontUncompressFrames = 0;
    
    //是否下载出错
    bool isDownloadError = false;
    //是否解压出错
    bool isUncompressError = false;

    /// <summary>
    /// fakeValue grows by 0.0025 per decompression frame until it passes this cap, which takes
    /// about 120 frames, or two seconds at the 60 fps set in Start.
    /// </summary>
    float maxFakeValue = 0.3f;
    float fakeValue = 0.0f;
    void Start()
    {
        fakeValue = 0.0f;
        UnityEngine.Application.targetFrameRate = 60;

        AddBtnDelegateEvent(yesButton.gameObject, OnYesButton);
        AddBtnDelegateEvent(noButton.gameObject, OnNoButton);
    }

    void Update()
    {
        FileUpdateManager manage = FileUpdateManager.GetInstance();

        if (!manage.GetIsUncompressing())
        {
            if (lastDownSize == manage.GetNowDownSize())
            {
                dontDownLoadFrames++;
            }
            else
            {
                dontDownLoadFrames = 0;
            }

            string downSizeTips = string.Empty;
            // Integer division of the byte count, so sizes over 1024 KB are shown in MB; 2,000,000
            // bytes is 1953 KB, so that tip reads in MB.
            if (manage.GetNeedDownSize() / 1024 > 1024)
            {
                downSizeTips = "(" + ((float)manage.GetNowDownSize() / 1024.0f / 1024.0f).ToString("0.00") + "MB/" + ((float)manage.GetNeedDownSize() / 1024.0f / 1024.0f).ToString("0.00") + "MB)";
            }
            else
            {
                downSizeTips = "(" + ((float)manage.GetNowDownSize() / 1024.0f).ToString("0.00") + "KB/" + ((float)manage.GetNeedDownSize() / 1024.0f).ToString("0.00") + "KB)";
            }

            if(!ConstantData.ShowDownLoadProcess)
            {
                // Every 0 in the localized string is replaced by the percent; for example, 512 KB
                // of 2048 KB gives 25.00.
                tipsText.text = LocalizationManager.GetInstance().GetString("${UI_LOGIN_4}", "0").Replace("0", ((float)manage.GetNowDownSize() * 100 / (float)manage.GetNeedDownSize()).ToString("0.00"));
            }
            else
            {
                tipsText.text = LocalizationManager.GetInstance().GetString("${UI_LOGIN_4}", "0").Replace("0", ((float)manage.GetNowDownSize() * 100 / (float)manage.GetNeedDownSize()).ToString("0.00")) + downSizeTips;
            }

            if (manage.GetDownSpeed() / 1024 <= 1024)
            {
                filenameText.text = ((float)manage.GetDownSpeed() / 1024.0f).ToString("0.00") + "KB/s";
            }
            else
            {
                filenameText.text = ((float)manage.GetDownSpeed() / 1024.0f / 1024.0f).ToString("0.00") + "MB/s";
            }
            

            // 因文字显示限制，没填写此处
            filenameText.text = string.Empty;

            // The same downloaded-over-needed ratio as the percent, in the 0 to 1 range the fill
            // expects.
            loadingBar.fillAmount = (float)manage.GetNowDownSize() * 1.0f / (float)manage.GetNeedDownSize();
            lastDownSize = manage.GetNowDownSize();
        }
        else
        {
            if(lastUncompressFileName == Uncompress.getInstance().nowFileName)
            {
                dontUncompressFrames++;
            }
            else
            {
                dontUncompressFrames = 0;
            }
            
            if(fakeValue < maxFakeValue)
            {
                fakeValue += 0.0025f;
            }

            float progressRate = (float)Uncompress.getInstance().nowCount * 1.0f / (float)Uncompress.getInstance().allCount;
            // Until real progress passes fakeValue scaled to 0..1, the bar shows 70 percent of the
            // real ratio plus fakeValue; 10 of 100 files with fakeValue 0.15 gives 0.07 + 0.15 =
            // 0.22. Once fakeValue reaches its cap the blend always applies, mapping real progress
            // onto about 0.3 to 1.0.
            if(progressRate <= fakeValue / maxFakeValue)
            {
                progressRate = (float)Uncompress.getInstance().nowCount * 1.0f / (float)Uncompress.getInstance().allCount * 0.7f + fakeValue;
            }
            // The percent is truncated, so 0.229 shows 22.
            tipsText.text = LocalizationManager.GetInstance().GetString("${UI_LOGIN_3}", "0").Replace("0", (int)(progressRate * 100) + string.Empty); ;           
            filenameText.text = string.Empty;
            loadingBar.fillAmount = progressRate;
            lastUncompressFileName = Uncompress.getInstance().nowFileName;
        }

        // Checked last, so the network message overrides the file name text set by either branch.
        if(FileUpdateManager.GetInstance().GetIsNetBroken())
        {
            filenameText.text = LocalizationManager.GetInstance().GetString("${UI_LOGIN_58}") + "(no network)";
        }
    }
    
    /// <summary>
    /// 是否按钮响应回调方法
    /// </summary>
    public void OnYesButton(GameObject obj)
    {
        FileUpdateManager manage = FileUpdateManager.GetInstance();
        // The two flags are checked independently, so one press can restart both decompression and
        // download if both are set.
        if (isUncompressError == true)
        {
            manage.RestartUncompress();

            dontDownLoadFrames = 0;
            dontUncompressFrames = 0;
            errorTxt.text = string.Empty;
            isUncompressError = false;

            tipsFrameObj.SetActive(false);
        }

        if (isDownloadError == true)
        {
            Debug.LogError("youbian");
            manage.RestartWhenMistake();

            dontDownLoadFrames = 0;
            dontUncompressFrames = 0;
            errorTxt.text = string.Empty;
            isDownloadError = false;

            tipsFrameObj.SetActive(false);
        }
    }

    /// <summary>
    /// 否按钮响应回调方法
    /// </summary>
    public void OnNoButton(GameObject obj)
    {
        // Clears only the download error flag; isUncompressError is left as it is.
        FileUpdateManager manage = FileUpdateManager.GetInstance();
        Debug.LogError("zuobian");
        manage.GoOnUpdate();

        dontDownLoadFrames = 0;
        dontUncompressFrames = 0;
        errorTxt.text = string.Empty;
        isDownloadError = false;

        tipsFrameObj.SetActive(false);
    }
}
