/*
 * Debug panel whose toggles change the screen resolution and target frame rate. Awake registers
 * one listener per toggle; each listener acts only when its toggle turns on, records the choice in
 * a static field and applies it. Refresh turns on the toggles that match the stored choices, so a
 * new panel opens showing the settings picked last time.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity;
using Libra.Unity.UI;

public class UIDebug : MonoBehaviour
{
    [SerializeField]
    Button m_BtnEsc;
    [SerializeField]
    Toggle m_TglResolutionLow;
    [SerializeField]
    Toggle m_TglResolutionMiddle;
    [SerializeField]
    Toggle m_TglResolutionHigh;    
    [SerializeField]
    Toggle m_TglFpsLow;
    [SerializeField]
    Toggle m_TglFpsHigh;

    /// <summary>
    /// Each assignment adds a listener rather than replacing one, so assigning twice makes a tap
    /// call both actions.
    /// </summary>
    public UnityEngine.Events.UnityAction onTapEsc { set { m_BtnEsc.onClick.AddListener(value); } }

    private enum Resolution
    {
        Low,
        Middle,
        High
    }
    private enum FPS
    {
        Low,
        High
    }

    /// <summary>
    /// Static so the last choices outlive any one panel and Refresh can restore them; both start at
    /// High.
    /// </summary>
    private static Resolution k_LastResolution = Resolution.High;
    private static FPS k_LastFPS = FPS.High;

    public void Refresh()
    {
        // Setting isOn to true on a toggle that was off raises onValueChanged. Once Awake's
        // listeners are in place, this applies the matching setting again.
        switch (k_LastResolution)
        {
            case Resolution.Low:
                m_TglResolutionLow.isOn = true;
                break; 
            case Resolution.Middle:
                m_TglResolutionMiddle.isOn = true;
                break;
            case Resolution.High:
                m_TglResolutionHigh.isOn = true;
                break;
        }
        switch (k_LastFPS)
        {
            case FPS.Low:
            m_TglFpsLow.isOn = true;
                break;
            case FPS.High:
            m_TglFpsHigh.isOn = true;
                break;
        }
    }

    void Awake()
    {

        m_TglResolutionLow.onValueChanged.AddListener(
            (bool isOn) =>
            {
                // Only the switch-on event acts; a switch-off event leaves the stored choice and
                // the screen unchanged.
                if (isOn)
                {
                    Debug.Log("aaaaaaaaaaaaaaaaaaaa");
                    k_LastResolution = Resolution.Low;
                    // Quarter of the device size with integer division, always in full-screen
                    // mode. For example, 1920 x 1080 becomes 480 x 270.
                    Screen.SetResolution(LegendRoot.GetInstance().DeviceScreenWidth / 4, LegendRoot.GetInstance().DeviceScreenHeight / 4, true);
                }
            }
            );
        m_TglResolutionMiddle.onValueChanged.AddListener(
            (bool isOn) =>
            {
                if (isOn)
                {
                    Debug.Log("bbbbbbbbbbbbbbbbbbbb");
                    k_LastResolution = Resolution.Middle;
                    // Half the device size; for example, 1920 x 1080 becomes 960 x 540.
                    Screen.SetResolution(LegendRoot.GetInstance().DeviceScreenWidth / 2, LegendRoot.GetInstance().DeviceScreenHeight / 2, true);
                }
            }
            );
        m_TglResolutionHigh.onValueChanged.AddListener(
            (bool isOn) =>
            {
                if (isOn)
                {
                    Debug.Log("ccccccccccccccccccccccc");
                    k_LastResolution = Resolution.High;
                    Screen.SetResolution(LegendRoot.GetInstance().DeviceScreenWidth, LegendRoot.GetInstance().DeviceScreenHeight, true);
                }
            }
            );
        m_TglFpsLow.onValueChanged.AddListener(
            (bool isOn) =>
            {
                if (isOn)
                {
                    Debug.Log("11111111111111111");
                    k_LastFPS = FPS.Low;
                    // The two FPS toggles set the target frame rate to 30 or 60.
                    Application.targetFrameRate = 30;
                }
            }
            );
        m_TglFpsHigh.onValueChanged.AddListener(
            (bool isOn) =>
            {
                if (isOn)
                {
                    Debug.Log("2222222222222222");
                    k_LastFPS = FPS.High;
                    Application.targetFrameRate = 60;
                }
            }
            );
    }
}
