/*
 * Marker passive that sets no trigger, uses buffType plus 10000 as its buffID, lasts 999 turns and
 * sets presentRecoveryWhenTurnEnd, differing from the turn-start variant only in that flag.
 */
namespace legend.battle.logic
{
    /// <summary>
    /// Passive: 伙伴如果回复属性的话每回合回合结束时都会触发回复效果（自定义添加）
    /// </summary>
    public class X19001AttributeRecoveryEveryTurnEnd : Buff
    {
        public X19001AttributeRecoveryEveryTurnEnd()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            buffID = (int)buffType + 10000;
            duration = 999;
            //大于1回合则看不到buff图标
            presentRecoveryWhenTurnEnd = true;
        }
    }
}
