/*
 * Shows the resource update panel: a fill bar with a percent label, plus file name, tips, speed
 * and size texts, all set by LogicLuaFramwork. The panel starts hidden in Awake and appears only
 * when SetVisbile(true) is called. The long overloads format byte counts through TransferSize
 * before setting the text.
 */
using Libra.Unity.UI;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

public class UIUpdateResource : BaseUGUI
{
    [SerializeField]
    private Image m_ImgBar;
    [SerializeField]
    private Text m_TxtProgress;
    [SerializeField]
    private Text m_TxtDownloadSpeed;
    [SerializeField]
    private Text m_TxtDownloadTips;
    [SerializeField]
    private Text m_TxtFileSize;
    [SerializeField]
    private Text m_TxtFileName;

    [SerializeField]
    private GameObject m_UpdatePanel;

    /// <summary>
    /// 设置当前下载文件名
    /// </summary>
    /// <param name="txt"></param>
    public void SetFileName(string txt)
    {
        m_TxtFileName.text = txt;
    }

    /// <summary>
    /// 设置下载提示信息
    /// </summary>
    /// <param name="txt"></param>
    public void SetDownloadTips(string txt)
    {
        m_TxtDownloadTips.text = txt;
    }

    /// <summary>
    /// 设置下载速度
    /// </summary>
    /// <param name="txt"></param>
    public void SetDownloadSpeed(string txt)
    {
        m_TxtDownloadSpeed.text = txt;
    }

    /// <summary>
    /// 设置下载速度（重载方法）
    /// </summary>
    /// <param name="byteSize"></param>
    public void SetDownloadSpeed(long byteSize)
    {
        // The formatted size is passed as the argument of the UI_LOGIN_32 localized string rather
        // than shown on its own.
        SetDownloadSpeed(LocalizationManager.GetInstance().GetString("${UI_LOGIN_32}", TransferSize(byteSize)));
    }

    /// <summary>
    /// 设置文件大小
    /// </summary>
    /// <param name="txt"></param>
    public void SetFileSize(string txt)
    {
        m_TxtFileSize.text = txt;
    }

    /// <summary>
    /// 设置文件大小（重载方法）
    /// </summary>
    /// <param name="currentSize"></param>
    /// <param name="totalSize"></param>
    public void SetFileSize(long currentSize, long totalSize)
    {
        SetFileSize(TransferSize(currentSize) + "/" + TransferSize(totalSize));
    }

    /// <summary>
    /// 设置百分比
    /// </summary>
    /// <param name="p"></param>
    public void SetPercent(float p)
    {
        m_ImgBar.fillAmount = p;
        // Truncates, so 0.456 shows 45%.
        m_TxtProgress.text = ((int)(p * 100)) + "%";
    }

    /// <summary>
    /// 设置面板显隐
    /// </summary>
    /// <param name="visible"></param>
    public void SetVisbile(bool visible)
    {
        m_UpdatePanel.SetActive(visible);
    }

    private void OnDestroy()
    {
        m_TxtFileName = null;
        m_ImgBar = null;
        m_TxtProgress = null;
    }

    private void Awake()
    {
        SetVisbile(false);
    }

    /// <summary>
    /// 转换文件大小
    /// </summary>
    /// <param name="byteSize"></param>
    /// <returns></returns>
    private string TransferSize(long byteSize)
    {
        // Integer division, so a value needs at least 2048 bytes to leave the byte branch: 1500
        // bytes shows as 1500 with the UI_LOGIN_36 unit. 3,000,000 bytes gives 2929.69 after one
        // division, and after the second it shows as 2.86 with the UI_LOGIN_37 unit.
        if (byteSize / 1024 > 1)
        {
            float size = (float)byteSize / 1024;
            if (size / 1024f > 1)
            {
                return (size / 1024).ToString("0.00") + LocalizationManager.GetInstance().GetString("${UI_LOGIN_37}");
            }
            else
            {
                return size.ToString("0.00") + LocalizationManager.GetInstance().GetString("${UI_LOGIN_35}");
            }
        }
        else
        {
            return byteSize + LocalizationManager.GetInstance().GetString("${UI_LOGIN_36}");
        }
    }
}
