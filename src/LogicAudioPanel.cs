/*
 * Binds the audio panel to AudioManager: each slider callback sets the matching music, sound or
 * voice volume as it changes, and the restore button resets all three to defaults. The sliders are
 * refreshed from AudioManager on creation and after a restore.
 */
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;

public class LogicAudioPanel : LIBUnityUIObj<UIAudioPanel>
{
    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/System/UIAudioPanel");
        UIScript.onTapRestore = delegate
        {
            // Restore defaults are 0.6 for music and 0.7 for sound and voice; _RefreshUI then
            // moves the sliders to match.
            AudioManager.GetInstance().SetMusicVolume(0.6f);
            AudioManager.GetInstance().SetSoundVolume(0.7f);
            AudioManager.GetInstance().SetVoiceVolume(0.7f);
            _RefreshUI();
        };
        UIScript.onBGMValueChanged = delegate(float value)
        {
            AudioManager.GetInstance().SetMusicVolume(value);
        };
        UIScript.onSEValueChanged = delegate(float value)
        {
            AudioManager.GetInstance().SetSoundVolume(value);
        };
        UIScript.onVoiceValueChanged = delegate(float value)
        {
            AudioManager.GetInstance().SetVoiceVolume(value);
        };
        _RefreshUI();
    }

    private void _RefreshUI()
    {
        // Volumes are read back from AudioManager and cast to float before being pushed into the
        // sliders.
        UIScript.Refresh((float)AudioManager.GetInstance().musicVolume, (float)AudioManager.GetInstance().soundVolume, (float)AudioManager.GetInstance().voiceVolume);
    }
}
