/*
 * Shows one quest as a list row. Refresh stores the quest and fills in the name, description,
 * count, total and progress bar. It then turns on the one state object that matches the quest
 * state and rebuilds the reward icons through SetReward. Awake wires the Goto and Get buttons so
 * that each tap passes the stored quest to the public callbacks, so a tap before the first Refresh
 * passes null. The Play and Set methods only fire Animator triggers, which must match the
 * parameter names in the row's animator controller.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

// ======================================================================
public class ComQuest : ComTapObject
{
    // --------------------------------------------------
    public delegate void QuestVoid(IQuestData questData);

    // ------------------------------
    [SerializeField] private Text       m_QuestName       = null;
    [SerializeField] private Text       m_QuestDesc       = null;
    [SerializeField] private Text       m_QuestCount      = null;
    [SerializeField] private Text       m_QuestTotal      = null;
    [SerializeField] private Image      m_QuestProgress   = null;
    
    [SerializeField] private ComIconLayoutGroup m_ItemLayout = null;

    /// <summary>
    /// For each of the four handled states, Refresh turns on exactly one of these objects, as long
    /// as it is assigned in the Inspector.
    /// </summary>
    [SerializeField] private GameObject m_GoStateLock     = null;
    [SerializeField] private GameObject m_GoStateToDo     = null;
    [SerializeField] private GameObject m_GoStateFinished = null;
    [SerializeField] private GameObject m_GoStateReceived = null;

    [SerializeField] private Button     m_BtnGoto         = null;
    [SerializeField] private Button     m_BtnGet          = null;

    [SerializeField] private Animator   m_AnimQuest       = null;
    [SerializeField] private GameObject m_ObjQuestProgress = null;

    /// <summary>
    /// These default to empty lambdas, so Invoke in the button listeners is safe until someone
    /// assigns null. LegendQuestIcon replaces them on every OnView.
    /// </summary>
    public QuestVoid onTapGetReward = (IQuestData questData) => {};
    public QuestVoid onTapGoto      = (IQuestData questData) => {};

    // ------------------------------
    private IQuestData m_QuestData       = null;
    

    // ------------------------------
    public void PlayFinish()
    {
        // The trigger names are passed to the Animator exactly as spelled here, so renaming one
        // needs the same change in the controller.
        m_AnimQuest.SetTrigger("Dispear");
    }

    public void PlayMoveUp()
    {
        m_AnimQuest.SetTrigger("MoveUp");
    }

    public void PlayLabelClose()
    {
        m_AnimQuest.SetTrigger("LabelClose");
    }

    public void PlayLabelOpen()
    {
        m_AnimQuest.SetTrigger("LabelOpen");
    }

    public void SetReadyToMoveUp()
    {
        // Fires "Down" to put the row in the position that the later PlayMoveUp animation starts
        // from.
        m_AnimQuest.SetTrigger("Down");
    }

    public void SetNormal()
    {
        m_AnimQuest.SetTrigger("Normal");
    }
    // ------------------------------
    public void Refresh(IQuestData questData)
    {
        m_QuestData = questData;

        if (m_QuestName != null) m_QuestName.text  = questData.GetQuestName();
        if (m_QuestDesc != null) m_QuestDesc.text  = questData.GetQuestDesc();

        // Concatenating with string.Empty turns the integer into its text form.
        if (m_QuestCount != null) m_QuestCount.text = string.Empty + questData.GetQuestFinishCount();
        if (m_QuestTotal != null) m_QuestTotal.text = string.Empty + questData.GetQuestFinishTotal();
        // The fill is count divided by total as floats. For example, 3 of 5 gives 0.6 and 5 of 5
        // gives a full bar.
        if (m_QuestProgress != null) m_QuestProgress.fillAmount = (float)questData.GetQuestFinishCount() / (float)questData.GetQuestFinishTotal();

        // A state outside these four cases leaves the state objects, rewards and progress bar
        // exactly as the previous Refresh left them.
        switch(questData.GetQuestState())
        {
            case ConstantQuestState.Executing:
                if (m_GoStateToDo     != null) m_GoStateToDo.SetActive(true);
                if (m_GoStateFinished != null) m_GoStateFinished.SetActive(false);
                if (m_GoStateReceived != null) m_GoStateReceived.SetActive(false);
                if (m_GoStateLock != null) m_GoStateLock.SetActive(false);

                SetReward();

                // The progress bar is only shown while the quest is still being worked on. It is
                // hidden in the three other states.
                if (m_ObjQuestProgress != null) m_ObjQuestProgress.SetActive(true);
            break;

            case ConstantQuestState.Finish:
                if (m_GoStateToDo     != null) m_GoStateToDo.SetActive(false);
                if (m_GoStateFinished != null) m_GoStateFinished.SetActive(true);
                if (m_GoStateReceived != null) m_GoStateReceived.SetActive(false);
                if (m_GoStateLock != null) m_GoStateLock.SetActive(false);

                SetReward();

                if (m_ObjQuestProgress != null) m_ObjQuestProgress.SetActive(false);
            break;

            case ConstantQuestState.RewardGot:
                if (m_GoStateToDo     != null) m_GoStateToDo.SetActive(false);
                if (m_GoStateFinished != null) m_GoStateFinished.SetActive(false);
                if (m_GoStateReceived != null) m_GoStateReceived.SetActive(true);
                if (m_GoStateLock != null) m_GoStateLock.SetActive(false);

                SetReward();

                if (m_ObjQuestProgress != null) m_ObjQuestProgress.SetActive(false);
            break;

            case ConstantQuestState.Lock:
                if (m_GoStateToDo != null) m_GoStateToDo.SetActive(false);
                if (m_GoStateFinished != null) m_GoStateFinished.SetActive(false);
                if (m_GoStateReceived != null) m_GoStateReceived.SetActive(false);
                if (m_GoStateLock != null) m_GoStateLock.SetActive(true);

                // In the Lock case the progress bar is hidden before SetReward runs rather than
                // after. The final visible result is the same as in the other cases.
                if (m_ObjQuestProgress != null) m_ObjQuestProgress.SetActive(false);

                SetReward();
            break;
        }

        // This runs after the switch, so the Goto button follows the quest's link for every state.
        // It is visible only when the link is not None.
        if (m_BtnGoto != null) m_BtnGoto.gameObject.SetActive(questData.GetLink() != TaskLink.None);
    }

    // ------------------------------
    private void SetReward()
    {
        // Reads m_QuestData, so Refresh must store the quest before calling this. Item reward
        // icons come first in the layout, then character reward icons.
        m_ItemLayout.gameObject.SetActive(true);

        List<Libra.Unity.UI.IconView> iconViewList = new List<Libra.Unity.UI.IconView>();

        foreach(Libra.Unity.UI.IconView a in LegendItemIcon.Create(m_QuestData.GetItemRewardList(),      false)) iconViewList.Add(a);
        foreach(Libra.Unity.UI.IconView a in LegendCharIcon.Create(m_QuestData.GetCharacterRewardList(), false)) iconViewList.Add(a);
        
        m_ItemLayout.SetIconData(iconViewList);

        // Clearing first keeps handlers from piling up when Refresh runs again on the same row.
        m_ItemLayout.ClearUpdateHandler();
        m_ItemLayout.AddUpdateHandler(new ItemCountUpdate());
        // The flag is true only for RewardGot, so only collected rewards get the tick mask.
        m_ItemLayout.AddUpdateHandler(new MaskTickUpdate(m_QuestData.GetQuestState() == ConstantQuestState.RewardGot));
        // Build comes last, after the icon data and both handlers are in place.
        m_ItemLayout.Build();
    }

    // ------------------------------
    private void Awake()
    {
        // The lambdas read the fields when the button is clicked, not when they are registered. A
        // later Refresh or a replaced callback therefore takes effect without registering again.
        if (m_BtnGoto != null) m_BtnGoto.onClick.AddListener(() => { onTapGoto.Invoke(m_QuestData); });
        if (m_BtnGet  != null) m_BtnGet.onClick.AddListener(() => { onTapGetReward.Invoke(m_QuestData); });
    }
}
