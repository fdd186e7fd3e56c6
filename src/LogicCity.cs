/*
 * Runs the city scene. It loads the level bundle, then, once loading finishes, speeds game time,
 * activates the city HUD and starts city music. While the scene is running, Escape asks whether to
 * quit, and only one such query can be open at a time.
 */
using Libra;
using UnityEngine;

public class LogicCity : ComLevelObj
{
    private bool isPop;

    protected override void OnCreate()
    {
        base.OnCreate();
        base.LoadLevelByAssetbundle("main_1_xiaoguai");
    }

    protected override void OnLevelLoadFinish()
    {
        base.OnLevelLoadFinish();
        // Game time runs 1.4 times faster than real time from here on.
        Time.timeScale = 1.4f;
        LegendRoot.GetInstance().ActiveObj(new LogicHUDCity());
        AudioManager.GetInstance().PlayMusic("Audio/BGM/City");
    }

    protected override bool IsNeedLaunchRollingMsg()
    {
        return true;
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        // isPop stays true until the query's callback runs, so repeated Escape presses do not
        // stack queries.
        if (Input.GetKeyDown(KeyCode.Escape) && !this.isPop)
        {
            this.isPop = true;
            LegendRoot.GetInstance().PopQueryDialog(LocalizationManager.GetInstance().GetString("${UI_SYS_84}"), delegate(AlertDialog alertDialog, byte whichBtn, int dialogID)
            {
                alertDialog.Cancel();
                this.isPop = false;
                // Only button 1 quits; any other button just closes the query and re-arms Escape.
                if (whichBtn == 1)
                {
                    Application.Quit();
                }
            }, -1, string.Empty, string.Empty);
        }
    }
}
