/*
 * Image help view. Refresh loads the carousel for a help ID and sets the never-show toggle from
 * UserData, and the arrow buttons step the carousel.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIHelpWithImage : MonoBehaviour
{
    public ComBannerHelpWithImage m_ComBanner;
    [SerializeField]
    private Button leftArrow;
    [SerializeField]
    private Button rightArrow;
    [SerializeField]
    private Toggle m_TglNeverShow;
    [SerializeField]
    private Button m_EscBtn;
    public Button ESC
    {
        get
        {
            return m_EscBtn;
        }
    }
    public void Refresh(int helpId)
    {
        // CreateData rebuilds the data and the static m_Data on each call. An ID outside 0 to 3
        // makes the dictionary lookup throw KeyNotFoundException.
        m_ComBanner.Refresh(HelpWithImageData.CreateData().itemList[helpId]);
        m_TglNeverShow.isOn = UserData.GetInstance().doNotShowHelp[helpId];
    }
    public UnityAction<bool> onSwitchNeverShow
    {
        set
        {
            m_TglNeverShow.onValueChanged.AddListener(value);
        }
    }
    void Start()
    {
        // Turns the toggle on when Start runs. If that changes its value, listeners such as
        // onSwitchNeverShow fire.
        m_TglNeverShow.isOn = true;
        // Each arrow shows the opposite arrow after stepping; neither arrow hides itself here.
        leftArrow.onClick.AddListener(() =>
        {
            m_ComBanner.Previous();
            rightArrow.gameObject.SetActive(true);
        });
        rightArrow.onClick.AddListener(() =>
        {
            m_ComBanner.Next();
            leftArrow.gameObject.SetActive(true);
        });
    }
}
