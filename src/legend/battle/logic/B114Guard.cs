/*
 * Guard buff built on P1020Guard with its rate forced to 100; when the holder is killed, it
 * removes the BeGuarded buff from the guarded target if that target is still alive.
 */
namespace legend.battle.logic
{
    public class B114Guard : P1020Guard
    {
        public B114Guard()
            : base()
        {
        }

        public override void SetTriggerType()
        {
            base.SetTriggerType();
            // Set after base.SetTriggerType so it replaces whatever rate the parent assigned.
            rate = 100;
            buffTip = "守护";
        }

        public override void DoWhenBeKilled(CharacterResult cr, ActionResult ar, Turn turn)
        {
            if (skillTarget != null && !skillTarget.IsDead)
            {
                B115BeGuarded bbg = skillTarget.GetBuff(BuffType.BeGuarded) as B115BeGuarded;
                if (bbg != null)
                {
                    skillTarget.RemoveBuff(bbg, ar, cr, turn);
                }
            }
        }
    }
}
