/*
 * Runs the two-step data reset view through a PanelManager: the first confirm button opens the
 * second panel, both Esc buttons share a caller handler, and the owner wires onTapSecondConfirm
 * and reads the tick box through IsTickConfirm.
 */
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;
using Drarador.Unity.UI;

public class UIDataReset : BaseUGUI
{
    [SerializeField]
    private Button m_BtnEscFirst;
    [SerializeField]
    private Button m_BtnEscSecond;
    [SerializeField]
    private Button m_BtnFirstConfirm;
    [SerializeField]
    private Button m_BtnSecondConfirm;
    public UnityEngine.Events.UnityAction onTapSecondConfirm
    {
        set { m_BtnSecondConfirm.onClick.AddListener(value); }
    }
    /// <summary>
    /// One assignment attaches the same handler to both Esc buttons, so either step can be
    /// cancelled the same way.
    /// </summary>
    public UnityEngine.Events.UnityAction onTapEsc
    {
        set
        {
            m_BtnEscFirst.onClick.AddListener(value);
            m_BtnEscSecond.onClick.AddListener(value);
        }
    }

    [SerializeField]
    private Animator m_AnimatorFirstConfirm;
    [SerializeField]
    private Animator m_AnimatorSecondConfrim;

    [SerializeField]
    private PanelManager m_PanelManager;

    [SerializeField]
    private Toggle m_Tick;

    /// <summary>
    /// Closes the current panel without reopening the previous one.
    /// </summary>
    public void ClosePanel()
    {
        m_PanelManager.CloseCurrentWithoutOpeningLast();
    }

    public void OpenFirstPanel()
    {
        m_PanelManager.OpenPanel(m_AnimatorFirstConfirm);
    }

    public void OpenSecondPanel()
    {
        m_PanelManager.OpenPanel(m_AnimatorSecondConfrim);
    }

    /// <summary>
    /// Moving from the first step to the second is wired here at wake-up, so it works no matter
    /// what the owner attaches.
    /// </summary>
    void Awake()
    {
        m_BtnFirstConfirm.onClick.AddListener(() =>
        {
            OpenSecondPanel();
        });
    }

    public bool IsTickConfirm()
    {
        return m_Tick.isOn;
    }

    void Update()
    {
    }
}
