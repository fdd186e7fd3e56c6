/*
 * Marker buff with no trigger or effect override that holds a public shieldHP integer beside its
 * tip text.
 */
using UnityEngine;

namespace legend.battle.logic
{
    public class B116DarkShield : Buff
    {
        public int shieldHP;

        public B116DarkShield()
            : base()
        {
        }

        public override void SetTriggerType()
        {
            this.triggerType = BuffTriggerType.NoTrigger;
            this.buffTip = "暗盾";
        }
    }
}
