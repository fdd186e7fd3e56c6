/*
 * Marker buff with no trigger and no effect override; it only sets its trigger type and tip.
 */
using UnityEngine;

namespace legend.battle.logic
{
    public class B120TeamProtectCover : Buff
    {
        public B120TeamProtectCover()
            : base()
        {
        }

        public override void SetTriggerType()
        {
            this.triggerType = BuffTriggerType.NoTrigger;
            this.buffTip = "群护罩";
        }
    }
}
