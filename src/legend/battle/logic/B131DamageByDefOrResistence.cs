/*
 * Instant buff that sets only its trigger type; it sets no tip and overrides no effect hook.
 */
using UnityEngine;

namespace legend.battle.logic
{
    public class B131DamageByDefOrResistence : Buff
    {
        public B131DamageByDefOrResistence()
            : base()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.Instant;
        }
    }
}
