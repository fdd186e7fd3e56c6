/*
 * Shows the music, sound effect and voice volume sliders. The public setters attach caller
 * handlers to the Restore button and to each slider. Every frame, Update redraws each slider's
 * percentage label and shows a mute marker when its value is exactly zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAudioPanel : MonoBehaviour
{
    [SerializeField]
    private Button m_BtnEsc;
    public UnityEngine.Events.UnityAction onTapRestore
    {
        // Assigning adds a listener to the button's click event, so assigning twice leaves both
        // handlers active.
        set { m_BtnRestore.onClick.AddListener(value); }
    }

    [SerializeField]
    private Button m_BtnRestore;
    [SerializeField]
    private Slider m_SliderBGM;
    [SerializeField]
    private Slider m_SliderSE;
    [SerializeField]
    private Slider m_SliderVoice;
    [SerializeField]
    private Text m_TxtBGM;
    [SerializeField]
    private Text m_TxtSE;
    [SerializeField]
    private Text m_TxtVoice;
    [SerializeField]
    private GameObject m_ObjBGMMute;
    [SerializeField]
    private GameObject m_ObjSEMute;
    [SerializeField]
    private GameObject m_ObjVoiceMute;

    public UnityEngine.Events.UnityAction<float> onBGMValueChanged
    {
        set { m_SliderBGM.onValueChanged.AddListener(value); }
    }

    public UnityEngine.Events.UnityAction<float> onSEValueChanged
    {
        set { m_SliderSE.onValueChanged.AddListener(value); }
    }

    public UnityEngine.Events.UnityAction<float> onVoiceValueChanged
    {
        set { m_SliderVoice.onValueChanged.AddListener(value); }
    }

    /// <summary>
    /// Setting Slider.value can invoke onValueChanged, so listeners may run with these values.
    /// </summary>
    public void Refresh(float bgmValue, float seValue, float voiceValue)
    {
        m_SliderBGM.value   = bgmValue;
        m_SliderSE.value    = seValue;
        m_SliderVoice.value = voiceValue;
    }

    void Update()
    {
        // The label is the value scaled to a whole percent, for example 0.6 becomes "60%" and
        // 0.255 becomes "26%" under the "0" format.
        m_TxtBGM.text   = (m_SliderBGM.value * 100).ToString("0") + "%";
        m_TxtSE.text    = (m_SliderSE.value * 100).ToString("0") + "%";
        m_TxtVoice.text = (m_SliderVoice.value * 100).ToString("0") + "%";

        // The mute marker appears only at exactly 0.0; a value such as 0.001 shows "0%" without
        // the marker.
        m_ObjBGMMute.SetActive(m_SliderBGM.value == 0.0f);
        m_ObjSEMute.SetActive(m_SliderSE.value == 0.0f);
        m_ObjVoiceMute.SetActive(m_SliderVoice.value == 0.0f);
    }
}
