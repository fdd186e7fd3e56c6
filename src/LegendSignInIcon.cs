/*
 * Icon for one sign-in day. OnView finds the ComSignInReward inside the icon and refreshes it.
 * PlayCheck plays a sound, starts the check animation and can replace the callback that runs when
 * the animation ends.
 */
using UnityEngine;
using Libra.Unity.UI;
using UnityEngine.Events;

/// <summary>
/// サインインIcon
/// </summary>
public class LegendSignInIcon : IconView
{
    private ComSignInReward m_ComSignInReward;
    private SignInData m_SignInData;

    private LegendSignInIcon(SignInData signinData) {
        m_SignInData = signinData;
    }

    public void PlayCheck(UnityAction<SignInData> action)
    {
        AudioManager.GetInstance().PlaySound("Audio/UISFX/ME21");
        // Needs an earlier OnView, because the component reference is only set there.
        m_ComSignInReward.PlayCheck();
        // A null action keeps whatever callback the component already has, which is either the
        // default no-op or an earlier action.
        if(action != null)
        {
            m_ComSignInReward.onSignInAnimationOver = action;
        }
    }

    //表示されたとき呼ばれます。
    public override void OnView(){

        m_ComSignInReward = comIcon.GetComponentInChildren<ComSignInReward>();
        m_ComSignInReward.Refresh(m_SignInData);
    }

    public static IconView Create(SignInData signData) {

        IconView icon = new LegendSignInIcon(signData);
        icon.obj = signData;
        return icon;
    }

}
