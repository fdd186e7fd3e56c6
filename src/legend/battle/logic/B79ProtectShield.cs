/*
 * Gives the receiver a damage shield when applied. Its size is buffRangeValue, or, when that is
 * zero, buffPercentValue percent of all damage dealt in the current action. That size is written
 * to the Shield attribute's value and baseValue and to the receiver shield-point fields, and is
 * added to the creator's shield statistics. Removing the buff resets the receiver shield points to
 * zero.
 */
using g.utils;

namespace legend.battle.logic
{
	//{id=79, name="盾", description="获得护盾。", buff=1094}
	public class B79ProtectShield : Buff
	{
		/// <summary>
		/// Holds the shield size fixed in DoWhenCreated; CopyBuffDataFrom carries it across to a
		/// copy.
		/// </summary>
		public int shieldHP;
		public B79ProtectShield () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.NoTrigger;

			this.buffTip = "盾";
		}
		override public void CopyBuffDataFrom(Buff buff)
		{
			base.CopyBuffDataFrom(buff);
			// If the source is not a shield buff, the cast yields null and shieldHP keeps its
			// current value.
			B79ProtectShield b79 = buff as B79ProtectShield;
			if (b79 != null) {
				this.shieldHP = b79.shieldHP;
			}
		}
		override public void DoWhenCreated (CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated (cr, ar, turn);
			buffReceiver.cAttribute.HasProtectedShield = true;

			shieldHP = buffRangeValue;
			if (buffRangeValue == 0) {
				int dealDamage = 0;
				// With no action result or no hits, dealDamage stays 0, and the percent is taken
				// of zero.
				if (ar != null && ar.oneTimeResultList.Count > 0) {
					foreach (OneTimeResult otr in ar.oneTimeResultList) {
						foreach (CharacterResult chResult in otr.chResultList) {
							dealDamage += chResult.damage;
						}
					}
				}
				shieldHP = MathHelper.Percentage (dealDamage, buffPercentValue);
			}
			buffReceiver.cAttribute.value [CharAttrType.Shield] = shieldHP;
			buffReceiver.cAttribute.baseValue[CharAttrType.Shield] = buffReceiver.cAttribute.value [CharAttrType.Shield];
			receiverShieldPoint = shieldHP;
			receiverMaxShieldPoint = shieldHP;
			buffCreator.damageStatistics.shieldProduction += shieldHP;
		}
		override public void DoWhenRemoved(CharacterResult cr, ActionResult ar, Turn turn)
		{
			receiverShieldPoint = 0;
		}
	}
}
