/*
 * Builds the system menu. Buttons finish the screen, open other screens or a mail composer through
 * LegendRoot, and the music and sound sliders feed AudioManager directly. The power-save toggle
 * switches the frame rate between 30 and 60 and records the choice as "1" or "0" in savepower.txt
 * under persistentDataPath. At the end, the view is initialized from the current volumes and frame
 * rate.
 */
using Libra.Unity.UI;
using UnityEngine;

public class LogicSystem : LIBUnityUIObj<UISystem>
{
    public LogicSystem() {}

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/System/UISystem");
        UIScript.onTapExit = () =>
        {
            Finish();
            LegendRoot.GetInstance().GotoEnterGame();
        };

        UIScript.onTapReturn = Finish;
        UIScript.onTapHandbook = () => LegendRoot.GetInstance().ActiveObj(new LogicHandbook());
        UIScript.onTapAnncouncement = () => LegendRoot.GetInstance().ActiveObj(new LogicAnnouncementList());
        UIScript.onTapMail = () =>
        {
            LogicWriteMail logicWriteMail =
                new LogicWriteMail(LocalizationManager.GetInstance().GetString("${UI_SYS_13}"));
            // The lambda captures logicWriteMail, so when the composer reports it is ready, that
            // same instance is cancelled; the title and content are not used here.
            logicWriteMail.onReadyToSendMail = (string title, string content) =>
            {
                LegendRoot.GetInstance().CancelObj(logicWriteMail);
            };
            LegendRoot.GetInstance().ActiveObj(logicWriteMail);
        };
        UIScript.onTapPlayerInfo = () => LegendRoot.GetInstance().ActiveObj(new LogicHandbook());
        UIScript.onMusicValueChanged = (float value) => AudioManager.GetInstance().SetMusicVolume(value);
        UIScript.onSoundValueChanged = (float value) => AudioManager.GetInstance().SetSoundVolume(value);

        UIScript.onSavePowerToggle = (bool bValue) =>
        {
            if (bValue) { 
                Application.targetFrameRate = 30;
                // The file is deleted before the new flag is written, so it always holds just the
                // latest single value.
                BattleAutoTestUI.DeleteLocalTxt (Application.persistentDataPath, "/savepower.txt");
                BattleAutoTestUI.SaveToLocalTxt (Application.persistentDataPath, "/savepower.txt", "1");
            }
            else {
                Application.targetFrameRate = 60;
                BattleAutoTestUI.DeleteLocalTxt (Application.persistentDataPath, "/savepower.txt");
                BattleAutoTestUI.SaveToLocalTxt (Application.persistentDataPath, "/savepower.txt", "0");
            }
            UIScript.RefreshSavePowerToggle(bValue);
        };

        UIScript.Refresh(AudioManager.GetInstance().musicVolume, AudioManager.GetInstance().soundVolume);
        // The toggle state is derived from the frame rate, not from the file: it is on only when
        // the rate is exactly 30.
        UIScript.RefreshSavePowerToggle(Application.targetFrameRate == 30);
    }

    protected override void OnDestroy ()
    {
        base.OnDestroy ();
    }

}
