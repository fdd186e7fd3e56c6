/*
 * Loads the character-selection level from an asset bundle. Once it has loaded, it resets the time
 * scale, opens the main-character selection screen and starts the background music.
 */
using UnityEngine;
using Libra.Unity;
using Libra.Unity.UI;

/*****选择角色
 * */
public class LogicSelectScene : ComLevelObj
{
    protected override void OnCreate()
    {
        base.OnCreate();

        LoadLevelByAssetbundle("juesexuanze");
    }

    protected override void OnLevelLoadFinish()
    {
        base.OnLevelLoadFinish();
        // Time.timeScale is global in Unity, so a value left by an earlier scene does not carry
        // over into this one.
        Time.timeScale = 1;
        LegendRoot.GetInstance().ActiveObj(new LogicSelectMainCharacter());
        AudioManager.GetInstance().PlayMusic("Audio/BGM/City");
    }
}
