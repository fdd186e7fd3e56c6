/*
 * Shows one day of sign-in rewards: the reward icon, an optional count badge, the day label, the
 * background and an animated check mark. Refresh and OnEnable choose the check mark's trigger from
 * whether the day is already signed. PlayCheck starts the check animation, and Update reports,
 * through onSignInAnimationOver, when the animator has entered that animation's state and then
 * left it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// サインイン報酬1つ分の表示です。
/// </summary>
public class ComSignInReward : MonoBehaviour
{
    /// <summary>
    /// Defaults to a no-op so that Update can invoke it without a null check. LegendSignInIcon may
    /// replace it when it plays the check.
    /// </summary>
    public UnityAction<SignInData> onSignInAnimationOver = (SignInData signData) => {};
    [SerializeField]
    private Libra.Unity.UI.ComIcon m_Icon;
    [SerializeField]
    private Text m_TxtDay;
    [SerializeField]
    private Image m_ImgBG;
    [SerializeField]
    private Animator m_CheckAnimator;
    [SerializeField]
    private Canvas m_CheckMarkCanvas;

    private SignInData m_SignInData;

    /// <summary>
    /// Two-step tracking for the check animation: first wait for the dynamic state to begin, then
    /// wait for it to end.
    /// </summary>
    private bool m_IsStartCheck;
    private bool m_IsChecking;


    /// <summary>
    /// When the object becomes active again, this applies the same static or normal trigger choice
    /// as Refresh. It does nothing before the first Refresh.
    /// </summary>
    private void OnEnable()
    {
        if(m_SignInData != null){
            // A day counts as signed when it is at or below the signed-in count. For example, day
            // 3 with 5 days signed uses the static trigger.
            if(m_SignInData.day <= GameData.GetInstance().alreadySignInDay){

                m_CheckMarkCanvas.overrideSorting = false;
                m_CheckAnimator.SetTrigger(m_SignInData.staticAnimTrigger);
            }else{
                m_CheckMarkCanvas.overrideSorting = false;
                m_CheckAnimator.SetTrigger(m_SignInData.normalAnimTrigger);
            }
        }
    }


    private void Update(){

        if (m_SignInData != null)
        {
            if (m_IsStartCheck)
            {
                // A trigger set in PlayCheck does not change the current state on the same call,
                // so this step waits until the dynamic state is actually playing.
                AnimatorStateInfo stateInfo = m_CheckAnimator.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.IsName(m_SignInData.dynamicAnimState))
                {
                    m_IsStartCheck = false;
                    m_IsChecking = true;
                }
            }
            else if (m_IsChecking)
            {
                // Leaving the dynamic state marks the end of the animation. The callback fires
                // once, and then both flags are false.
                if (!m_CheckAnimator.GetCurrentAnimatorStateInfo(0).IsName(m_SignInData.dynamicAnimState))
                {
                    m_IsChecking = false;
                    m_CheckMarkCanvas.overrideSorting = false;
                    onSignInAnimationOver.Invoke(m_SignInData);
                }
            }
        }
    }


    /// <summary>
    /// リワードのセットアップ
    /// </summary>
    /// <param name="signinData">Sign-in data.</param>
    public void Refresh(SignInData signinData){

        m_SignInData = signinData;
        GiftData gift = signinData.giftData;
    
        m_Icon.SetupIcon(LegendItemIcon.Create(gift));

        // The count starts at 1, and the first positive amount among money, gems and energy
        // replaces it. For example, money 0 and gems 50 gives 50. The badge is only added when the
        // count is above 1.
        int count = 1;
        if(gift.moneyData != null && gift.moneyData.GetCount() > 0){
            count = gift.moneyData.GetCount();
        }else if(gift.gemData != null && gift.gemData.GetCount() > 0){
            count = gift.gemData.GetCount();
        }else if(gift.energyData != null && gift.energyData.GetCount() > 0){
            count = gift.energyData.GetCount();
        }
        if(count > 1){
            m_Icon.AddSubView("Count", new LegendSubNumIcon(count));
        }

        // The day number is passed as an argument to the localized format string.
        m_TxtDay.text = LocalizationManager.GetInstance().GetString("${UI_SYS_12}", signinData.day);

        if(signinData.day <= GameData.GetInstance().alreadySignInDay){

            m_CheckMarkCanvas.overrideSorting = false;
            m_CheckAnimator.SetTrigger(signinData.staticAnimTrigger);
        }else{
            m_CheckMarkCanvas.overrideSorting = false;
            m_CheckAnimator.SetTrigger(signinData.normalAnimTrigger);
        }

        IconHelper.SetImage(m_ImgBG, signinData.bgSpriteName);
    }


    public void PlayCheck(){
        // Sorting is overridden only while the check animation plays. Update turns it off again
        // when the animation ends.
        m_CheckMarkCanvas.overrideSorting = true;
        m_CheckAnimator.SetTrigger(m_SignInData.dynamicAnimTrigger);

        // Resetting both flags restarts the tracking even if a previous check was still being
        // followed.
        m_IsStartCheck = true;
        m_IsChecking = false;
    }
}
