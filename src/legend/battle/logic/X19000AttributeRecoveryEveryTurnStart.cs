/*
 * Marker passive that sets no trigger, uses a buffID 10000 above its buffType and a 999-turn
 * duration, and sets presentRecoveryWhenTurnStart.
 */
namespace legend.battle.logic
{
    /// <summary>
    /// Passive: 伙伴如果回复属性的话每回合回合开始时都会触发回复效果（自定义添加）
    /// </summary>
    public class X19000AttributeRecoveryEveryTurnStart : Buff
    {

        public X19000AttributeRecoveryEveryTurnStart()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            buffID = (int)buffType + 10000;
            duration = 999; //大于1回合则看不到buff图标
            presentRecoveryWhenTurnStart = true;
        }

    }
}
