/*
 * Shows the login plugin's status in one text label: loading, preparing an update, download
 * percentage, and unpacked-now-loading. The label is cleared when init finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILogin : Libra.Unity.UI.BaseUGUI
{
    [SerializeField]
    private Text txtLabel;

	// Use this for initialization
	void Start () 
	{
        txtLabel.text = "载入登录插件...";
	}

    public void NotifyToInitFinish()
    {
        txtLabel.text = string.Empty;
    }

    public void NotifyToReadyToDownloadResource()
    {
        txtLabel.text = "准备更新登录插件...";
    }

    public void NotifyToUpdateDownProgress(float progress)
    {
        // progress is a fraction, so 0.5 shows 50%.
        txtLabel.text = "下载登录插件中 " + progress*100 + "%";
    }

    public void NotifyToDownloadResourceFinish()
    {
        txtLabel.text = "登录插件解压完毕，正在载入插件";
    }
}
