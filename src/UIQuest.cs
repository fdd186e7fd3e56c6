/*
 * Tabbed quest window view. Five toggles each show their own panel, and Awake wires them all and
 * hides the seven-day toggle once Get7Day() reaches 7. The logic layer switches tabs through
 * TODaily or TOSign, which wait two frames, and opens or closes the menu through an animator Open
 * flag that is set one frame later. Every tab handler except the seven-day one also closes the
 * seven-day panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using legend.battle.logic;

public class UIQuest : MonoBehaviour
{
    [SerializeField] private GameObject m_GoPnlDailyQuest;
    [SerializeField] private GameObject m_GoPnlWeeklyQuest;
    [SerializeField] private GameObject m_GoPnlAchievement;
    [SerializeField] private GameObject m_GoPnlSignInReward;
    [SerializeField] private GameObject m_GoPnl7DaysReward;

    [SerializeField] private Toggle m_TglDaily;
    [SerializeField] private Toggle m_TglWeekly;
    [SerializeField] private Toggle m_TglAchievement;
    [SerializeField] private Toggle m_TglSignInReward;
    [SerializeField] private Toggle m_Tgl7DaysReward;

    [SerializeField] private Button m_BtnEsc;
    [SerializeField] private Animator m_MenuAnim;

    /// <summary>
    /// This is add-only: each assignment adds another listener to the escape button.
    /// </summary>
    public UnityAction onTapEsc
    {
        set { m_BtnEsc.onClick.AddListener(value); }
    }

    /// <summary>
    /// LogicQuest reads this to decide whether an achievement update should refresh the achievement
    /// tab.
    /// </summary>
    public bool isDailyOn
    {
        get { return m_TglDaily.isOn; }
    }

    public void PlayOpen()
    {
        StartCoroutine(ReadyToPlayAnim(true));
    }

    public void PlayClose()
    {
        StartCoroutine(ReadyToPlayAnim(false));
    }

    public void Close7Days()
    {
        m_GoPnl7DaysReward.GetComponent<UI7Days>().Close();
    }

    public void SwithToDaily()
    {
        m_TglDaily.isOn = true;
    }

    public void SwithToWeely()
    {
        m_TglWeekly.isOn = true;
    }

    public void SwithToAchievement()
    {
        m_TglAchievement.isOn = true;
    }

    public void SwithToSignIn()
    {
        m_TglSignInReward.isOn = true;
    }


    private void Awake()
    {

        m_TglDaily.onValueChanged.AddListener(HandleTglDaily);
        m_TglWeekly.onValueChanged.AddListener(HandleTglWeekly);
        m_TglAchievement.onValueChanged.AddListener(HandleTglAchievement);
        m_TglSignInReward.onValueChanged.AddListener(HandleTglSignIn);
        m_Tgl7DaysReward.onValueChanged.AddListener(Handle7Days);

        // For example, Get7Day() returning 7 or more hides the seven-day toggle, while 6 keeps it
        // visible.
        if (GameData.GetInstance().Get7Day() >= 7)
        {
            m_Tgl7DaysReward.gameObject.SetActive(false);
        }
    }

    public void TODaily()
    {
        StartCoroutine(StartDaily());
    }

    public void TOSign()
    {
        StartCoroutine(StartSign());
    }

    /// <summary>
    /// The two yielded frames come before the toggle is switched on, so the tab changes only after
    /// the two frames that follow the call.
    /// </summary>
    IEnumerator StartDaily()
    {
        yield return 0;
        yield return 0;
        SwithToDaily();
    }

    IEnumerator StartSign()
    {
        yield return 0;
        yield return 0;
        SwithToSignIn();
    }

    /// <summary>
    /// The seven-day panel is closed whether the daily toggle turns on or off.
    /// </summary>
    public void HandleTglDaily(bool isOn)
    {
        m_GoPnlDailyQuest.SetActive(isOn);
        Close7Days();
    }
    
    private void HandleTglWeekly(bool isOn)
    {
        m_GoPnlWeeklyQuest.SetActive(isOn);
        Close7Days();
    }
    
    private void HandleTglAchievement(bool isOn)
    {
        m_GoPnlAchievement.SetActive(isOn);
        Close7Days();
    }
    
    private void HandleTglSignIn(bool isOn)
    {
        m_GoPnlSignInReward.SetActive(isOn);
        Close7Days();
    }

    /// <summary>
    /// The seven-day panel is shown or hidden with its toggle, and UI7Days.Open is then called on
    /// it.
    /// </summary>
    private void Handle7Days(bool isOn)
    {
        m_GoPnl7DaysReward.SetActive(isOn);
        m_GoPnl7DaysReward.GetComponent<UI7Days>().Open();
    }

    /// <summary>
    /// The one-frame wait means PlayOpen or PlayClose sets the animator's Open bool on the next
    /// frame, not during the call.
    /// </summary>
    IEnumerator ReadyToPlayAnim(bool state)
    {
        yield return 0;
        m_MenuAnim.SetBool("Open", state);
    }
}
