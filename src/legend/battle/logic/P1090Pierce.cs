/*
 * Follow-through damage: when the holder hits someone and a living character stands behind the
 * target, that character takes the same cr.damage. The damage goes through BuffAttack with the
 * attacking skill's attribute type. A '-' result with death state is queued after the hit, and a
 * simple result is sent.
 */
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1090Pierce : global::legend.battle.logic.Buff
	{
		public P1090Pierce()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.NoTrigger;
		}
		public override void DoWhenHitSomeone(global::legend.battle.logic.CharacterResult cr, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.Turn turn)
		{
			int iD = this.buffID;
			global::g.txt.TXTFactory.TXTpassivity table = global::legend.battle.logic.PassivityReader.GetInstance().GetTable(iD);
			global::legend.battle.logic.Character characterBehind = this.whoIsAttacked.GetCharacterBehind();
			// Nothing happens if no one is behind the target or that character is already dead.
			if (characterBehind!=null)
			{
				if (!characterBehind.IsDead)
				{
					// The skill is found from cr.skillType and the attacker's isMirroring flag.
					// Its attrribute becomes the attribute type of the extra damage.
					global::g.txt.TXTFactory.TXTskill skillTable = this.whoIsAttacking.GetSkill((int)cr.skillType, this.whoIsAttacking.isMirroring).skillTable;
					this.buffAttackAttributeType = (AttributeType)skillTable.attrribute;
					this.whoIsAttacking.BuffAttack(characterBehind, cr.damage, ar, turn, this.buffAttackAttributeType);
					// The result records cr.damage as passed in, not any value worked out inside
					// BuffAttack.
					global::legend.battle.logic.DoBuffResult doBuffResult = this.CreateDoBuffResult(this.whoIsAttacking, characterBehind, cr.damage, cr, true);
					// IsDead is read after BuffAttack, so the result shows whether this extra hit
					// was lethal.
					doBuffResult.isDead = characterBehind.IsDead;
					doBuffResult.buff.buffTipApp = "-" + cr.damage;
					ar.buffResultAfterHitList.Add(doBuffResult);
					this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
				}
			}
		}
	}
}
