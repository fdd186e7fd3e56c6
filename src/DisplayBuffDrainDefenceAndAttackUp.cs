/*
 * Before the receiver acts, shows an effect on it and sends a bullet effect from its position. The
 * scene waits until the bullet's completion callback runs.
 */
using UnityEngine;
using legend.battle.logic;

/// <summary>
/// 降低防御，提升攻击
/// </summary>
public class DisplayBuffDrainDefenceAndAttackUp : DisplayBuffBase
{
    public DisplayBuffDrainDefenceAndAttackUp()
    {

    }
    public override void DisplayBuffWhenBeforeAction()
    {
        // A buff applied to oneself, compared by reference, shows nothing and does not hold the
        // scene.
        if ((object)mBuff.buffCreator == (object)mBuff.buffReceiver)
        {
            return;
        }
        // Cleared only by the bullet's completion callback below.
        SetWaitingDisplay();
        float a = Time.time;
        SpecialSkillEffectScript.GetInstance().CreatVfxEffect("Weapon_skill_1_0",
            mReceiverActor.GetPosition(), mReceiverActor.GetRotation());
        var pos = mReceiverActor.GetPosition() + UnityEngine.Vector3.up * 5.0f;
        mSceneManager.CreatBulletEffect("Weapon_skill_1_1", string.Empty, pos, mReceiverActor.GetRotation(), 1f, mActorList[mBuff.buffCreator.PosID], 0.5f, delegate () ////施加者到目标的动画
        {
                FinishDisplay();
        });      
    }
}
