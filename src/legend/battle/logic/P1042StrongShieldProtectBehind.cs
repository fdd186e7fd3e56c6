/*
 * An attribute buff that sets the HasStrongShield flag on its receiver. Since it is a flag,
 * applying it again changes nothing.
 */
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1042StrongShieldProtectBehind : Buff
	{
		public P1042StrongShieldProtectBehind ()
		{
		}

		public override void SetTriggerType ()
        {
            triggerType = BuffTriggerType.NoTrigger;
            isAttributeBuff = true;
		}

        public override void DoAttribute()
        {
            buffReceiver.cAttribute.HasStrongShield = true;
        }

	}
}
