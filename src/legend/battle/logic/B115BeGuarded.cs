/*
 * Marker buff with no trigger and no effect override; it only sets its trigger type and tip.
 */
using UnityEngine;

namespace legend.battle.logic
{
    public class B115BeGuarded : Buff
    {
        public B115BeGuarded()
            : base()
        {
        }

        public override void SetTriggerType()
        {
            this.triggerType = BuffTriggerType.NoTrigger;
            this.buffTip = "被守护";
        }
    }
}
