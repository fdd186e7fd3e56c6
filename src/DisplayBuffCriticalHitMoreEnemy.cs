/*
 * After a hit, shows a 1.5 s effect at the receiver, parented to it so it follows the receiver's
 * movement.
 */
using legend.battle.logic;
using UnityEngine;

/// <summary>
/// 提升暴击伤害次数
/// </summary>
public class DisplayBuffCriticalHitMoreEnemy : DisplayBuffBase
{
    public DisplayBuffCriticalHitMoreEnemy()
    {

    }

    public override void DisplayBuffWhenAfterHit()
    {
        GameObject obj = SpecialSkillEffectScript.GetInstance().CreatVfxEffectByLife("Weapon_skill_3_0", mReceiverActor.GetPosition(), mReceiverActor.GetRotation(), 1.5f);
        obj.transform.SetParent(mReceiverActor.GetTransform());
    }
}
