/*
 * Shows the team talent buff at turn start. Each occupied slot on the receiver's side spawns a 2.5
 * s effect chosen by the character's ability type. Each effect then moves to a common point above
 * the allied row, where a final effect is created.
 */
using legend.battle.logic;

/// <summary>
/// 主角团队天赋：属性提升
/// </summary>
public class DisplayBuffAttributeUpByTeamTalent : DisplayBuffBase
{
    public  DisplayBuffAttributeUpByTeamTalent()
    {

    }
    public override void DisplayBuffWhenTurnStart()
    {
        // Slots 0 to 5 hold one side and 6 to 11 the other. The loop covers the six slots on the
        // receiver's side.
        int startPos = 0;
        // The gathering point is the allied row position for the receiver's slot, raised 6 units.
        UnityEngine.Vector3 endPos = mSceneManager.ScenePerformance.GetEffectRowAndAllPos(TargetChooseType.AlliesAll, mBuff.buffReceiver.PosID) + UnityEngine.Vector3.up * 6.0f;
        if (mReceiverActor.IsEnemy())
        {
            startPos = 6;
        }
        for (int i = startPos; i < startPos + 6; i++)
        {
            if (mActorList[i] != null)
            {
                g.txt.TXTFactory.TXTcharacter character = legend.battle.logic.CharacterReader.GetInstance().GetTable((int)mActorList[i].character.cType);
                var cType = (ConstantCharacterAbilityType)character.type;
                // Defence and unmatched types fall back to Weapon_skill_4_1.
                string fxName = "Weapon_skill_4_1";
                if (cType == ConstantCharacterAbilityType.Def)
                {
                    fxName = "Weapon_skill_4_1";
                }
                else if (cType == ConstantCharacterAbilityType.Atk)
                {
                    fxName = "Weapon_skill_4_2";
                }
                else if (cType == ConstantCharacterAbilityType.Avg)
                {
                    fxName = "Weapon_skill_4_3";
                }
                else if (cType == ConstantCharacterAbilityType.Sup)
                {
                    fxName = "Weapon_skill_4_4";
                }
                var effect = SpecialSkillEffectScript.GetInstance().CreatVfxEffectByLife(fxName, mActorList[i].GetOnHitPos(), mActorList[i].GetRotation(), 2.5f);
                // The move takes 2.5 s, the same as the effect's life, so each effect reaches the
                // gathering point as it expires.
                mSceneManager.StartCoroutine(mSceneManager.MoveToTargetPos(effect.transform, endPos, 2.5f));
            }
        }
        mSceneManager.CreatVFXPerfab("Weapon_skill_4_0", endPos, UnityEngine.Quaternion.identity);
    }
}
