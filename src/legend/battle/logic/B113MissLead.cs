/*
 * Marker buff with no trigger, attribute effect or hook override; it only sets its trigger type
 * and tip.
 */
using UnityEngine;

namespace legend.battle.logic
{
    public class B113MissLead : Buff
    {
        public B113MissLead()
            : base()
        {
        }

        public override void SetTriggerType()
        {
            this.triggerType = BuffTriggerType.NoTrigger;
            this.buffTip = "误导";
        }
    }
}
