/*
 * Defines passive battle effects as Buff subclasses, each choosing in SetTriggerType when the
 * engine calls it. The hooks do one of three things: add or subtract a percentage of
 * aaData.damageBase from aaData.damage, change a heal amount in a TempAttributeStruct, or apply
 * extra buffs built by CreatePassiveGeneratedBuff through BuffFactory. Aura-style effects mark
 * other characters with sign data in DoWhenCreated or DoBeforeTurn, and read that data back in the
 * DoBuffSignData hooks while the creator is alive. Most hooks share the inherited doAR field,
 * which remembers the last ActionResult they reported into. That lets a hook that fires many times
 * within one action send its summary result only once.
 */
namespace legend.battle.logic
{
	using static g.txt.TXTFactory;
	using System.Collections.Generic;

	/// <summary>
	/// Clear one random debuff before action
	/// </summary>
	public class P1108ClearDebuffBeforeAction : Buff
	{
		public P1108ClearDebuffBeforeAction () : base()
		{
		}
		
		public override void SetTriggerType ()
		{
			// Fires once per turn before the receiver acts, which is when DoBeforeAction below
			// runs.
			this.triggerType = BuffTriggerType.EveryTurnBeforeAction;
		}

		public override void DoBeforeAction (CharacterResult cr, ActionResult ar, Turn turn)
		{
			// Every debuff under every buff type goes into one flat list, so the random pick is
			// even across debuffs rather than across types. For example, two Poison entries and
			// one Slow entry give three candidates, each with a one-in-three chance.
			List<Buff> debuffList = new List<Buff> ();
			List<BuffType> keyList = ToListUtil.ToList (buffReceiver.buffDicList.Keys);
			foreach (BuffType type in keyList) {
				List<Buff> list = buffReceiver.buffDicList [type];
				for (int i = list.Count - 1; i >= 0; i--) {
					Buff b = list [i];
					if (b.isDebuff ())
						debuffList.Add (b);
				}
			}
			// With no debuffs, nothing is removed and no result is reported for this turn.
			if (debuffList.Count > 0) {
				// The index comes from the battle manager's shared generator, so this roll
				// advances the same sequence as the battle's other random effects.
				int index = battleManager.GetRandomG().nextInt (0, debuffList.Count);
				Buff b = (debuffList [index]);
				// At most one debuff is removed per turn, and the trigger is reported only after
				// the removal.
				buffReceiver.RemoveBuff (b, ar, cr, turn);
				CreateAndSendSimpleDoBuffResult (ar, turn, cr);
			}
		}
	}
	
	/// <summary>
	/// Human cost less MP
	/// </summary>
	public class P1109CostLessMpTheSameRowAlly : Buff
	{
		public P1109CostLessMpTheSameRowAlly () : base()
		{
		}
		
		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}
	}
	
	/// <summary>
	/// Damge more on abnormals
	/// </summary>
	public class P1110DamageMoreOnAbnormals : Buff
	{
		public P1110DamageMoreOnAbnormals () : base()
		{
		}
		
		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}
		
		/// <summary>
		/// The bonus is taken from damageBase rather than the running damage, so several such
		/// bonuses stack by adding rather than compounding.
		/// </summary>
		public override void DoDamageAttributeBuffAsAttacker (CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr)
		{
			Character c = battleManager.GetCharacter (attrTheOther.posID);
			if (c.HasAbnormalBuff ()) {
				// For example, with damageBase 200 and buffRangeValue 30, 60 is added to damage
				// when the target has any abnormal buff.
				attrWhoHasBuff.aaData.damage += (attrWhoHasBuff.aaData.damageBase * (fix64)buffRangeValue) / 100f;
				// A multi-target or multi-hit action calls this hook again with the same ar.
				// Comparing against the cached doAR sends the summary result once per action.
				if (doAR != ar) {
					doAR = ar;
					CreateAndSendSimpleDoBuffResult (ar, null, cr);
				}
			}
		}
	}
	
	/// <summary>
	/// Weak spear share damage with other humans
	/// </summary>
	public class P1113ShareDamageWithSameRowAlly : Buff
	{
		public P1113ShareDamageWithSameRowAlly () : base()
		{
		}
		
		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}
	}
	
	/// <summary>
	/// Recover MP when ally be killed
	/// </summary>
	public class P1116RecoverMPWhenAllyBeKilled : Buff
	{
		public P1116RecoverMPWhenAllyBeKilled () : base()
		{
		}
		
		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}

		public override void DoWhenAlliesBeKilled (CharacterResult cr, ActionResult ar, Turn turn)
		{
			// Each ally death restores buffRangeValue MP. The result shows a "+value" tip and goes
			// into this action's after-hit list next to the hit that caused it.
			this.buffReceiver.RecoverMP (this.buffRangeValue);
			DoBuffResult d = CreateDoBuffResult (buffCreator, buffReceiver, this.buffRangeValue, cr, true);
			d.buff.buffTipApp = "+" + this.buffRangeValue;
			ar.buffResultAfterHitList.Add (d);
			CreateAndSendSimpleDoBuffResult (ar, turn, cr);
		}
	}
	
	/// <summary>
	/// Magic damage less on the same row allies
	/// </summary>
	public class P1121MagicDamageLessOnSameRowAlly : Buff
	{
		public P1121MagicDamageLessOnSameRowAlly () : base()
		{
		}
		
		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}

		public override void DoWhenCreated (CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated (cr, ar, turn);
			List<Character> list = battleManager.GetCharacterList ();
			foreach (Character c in list) {
				// PosID / 3 groups positions into rows of three; positions 3, 4 and 5 all give row
				// 1. The row alone decides which living characters get marked, and the creator
				// itself is left out.
				if (!c.IsDead &&
					c.PosID / 3 == this.buffCreator.PosID / 3 &&
					c.PosID != buffCreator.PosID) {
					CreateBuffSignDataOn (c);
				}
			}
		}
		
		public override void DoBuffSignDataDamageAttributeBuffAsDefender (CharacterAttribute attackerAttr, CharacterAttribute defenderAttr, ActionResult ar, BuffSignData data, Turn turn, fix64 sumLimit)
		{
			// Marks stay on their holders, but they stop reducing damage once the creator is dead.
			if (!this.buffCreator.IsDead) {
				if (attackerAttr.aaData.attribute == AttributeType.Magic ||
					attackerAttr.aaData.attribute == AttributeType.MagicAdd) {
					// The percentage comes from the sign data's data value, not this buff's own
					// buffRangeValue, and it only applies to Magic and MagicAdd attacks.
					attackerAttr.aaData.damage -= (attackerAttr.aaData.damageBase * (fix64)data.data) / 100f;
					if (doAR != ar) {
						doAR = ar;
						CreateAndSendSimpleDoBuffResult (ar, null, null);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Damage up by turn on the same row allies
	/// </summary>
	public class P1122DamageUpByTurnFromSameRowAlly : Buff
	{
		public P1122DamageUpByTurnFromSameRowAlly () : base()
		{
		}
		
		public override void SetTriggerType ()
		{
			// EveryTurn makes DoBeforeTurn run each turn, so the allies' bonus is recalculated as
			// turns pass.
			this.triggerType = BuffTriggerType.EveryTurn;
		}
		
		public override void DoBuffSignDataDamageAttributeBuffAsAttacker (CharacterAttribute attackerAttr, CharacterAttribute defenderAttr, ActionResult ar, BuffSignData data, CharacterResult cr)
		{
			// While the creator lives, a marked attacker gains data percent of its damageBase. No
			// result is reported from this hook.
			if (!this.buffCreator.IsDead) {
				Character c = battleManager.GetCharacter (attackerAttr.posID);
				fix64 addDamage = (attackerAttr.aaData.damageBase * (fix64)data.data) / 100f;
				attackerAttr.aaData.damage += addDamage;
			}
		}
		
		public override void DoBeforeTurn (CharacterResult cr, ActionResult ar, Turn turn)
		{
			bool doHit = false;
			List<Character> list = battleManager.GetCharacterList ();
			for (int i = 0; i < list.Count; i++) {
				Character c = list [i];
				// The row here comes from the list index i rather than c.PosID. The list order
				// must therefore match positions for this test to find the creator's row.
				if (!c.IsDead &&
					this.buffCreator.PosID / 3 == i / 3 &&
					this.buffCreator.PosID != i) {
					BuffSignData data = CreateBuffSignDataOn (c);
					// The bonus grows with the turn number and is capped at y. With buffRangeValue
					// 5 and y 20, turn 3 gives 15, and turn 5 gives 25, which is cut to 20.
					data.data = turn.turnID * buffRangeValue;
					if (data.data > y) {
						data.data = y;
					}
					doHit = true;
				}
			}
			// A result is sent only if at least one ally in the row was marked this turn.
			if (doHit) {
				CreateAndSendSimpleDoBuffResult (ar, turn, cr);
			}
		}
	}
	
	/// <summary>
	/// Human defence up
	/// </summary>
	public class P1125HumanDefencUpAllAllies : Buff
	{
		public P1125HumanDefencUpAllAllies () : base()
		{
		}
		
		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
			this.presentAddBuffWhenTurnStart = true;
		}

		public override void DoWhenCreated (CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated (cr, ar, turn);
			// The report is sent before marking, so it appears even when no other human teammate
			// is alive.
			CreateAndSendSimpleDoBuffResult (ar, turn, cr);
			List<Character> list = battleManager.GetCharacterList ();
			foreach (Character c in list) {
				// Only living Human teammates other than the creator are marked. Race is checked
				// only here, at creation.
				if (!c.IsDead &&
					c.cAttribute.Race == CharacterRace.Human &&
					c.IsSameTeam (buffCreator) &&
					c.PosID != buffCreator.PosID) {
					CreateBuffSignDataOn (c);
				}
			}
		}
		
		public override void DoBuffSignDataDamageAttributeBuffAsDefender (
			CharacterAttribute attackerAttr, CharacterAttribute defenderAttr, 
			ActionResult ar, BuffSignData data, Turn turn, fix64 sumLimit)
		{
			if (!this.buffCreator.IsDead) {
				// A marked defender takes data percent of damageBase less from every attack, of
				// any attribute. Nothing is reported from this hook.
				attackerAttr.aaData.damage -= (attackerAttr.aaData.damageBase * (fix64)data.data) / 100f;
			}
		}
	}
	
	/// <summary>
	/// Make target damage less this turn after attacking it
	/// </summary>
	public class P1132MakeTargetDamageLessThisTurnAfterAttackIt : Buff
	{
		public P1132MakeTargetDamageLessThisTurnAfterAttackIt () : base()
		{
		}
		
		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}

		public override void DoWhenHitSomeone (CharacterResult cr, ActionResult ar, Turn turn)
		{
			// The mark stores the current turn ID, which ties its effect to this turn only.
			BuffSignData bsd = CreateBuffSignDataOn (whoIsAttacked);
			bsd.data = turn.turnID;
			DoBuffResult card = CreateAndSendSimpleDoBuffResult (ar, turn, cr);
			// The hit character's position is added to the report's effect list so the effect is
			// shown on it.
			card.buff.receiverEffectIdList.Add (whoIsAttacked.PosID);
		}
		
		public override void DoBuffSignDataDamageAttributeBuffAsAttacker (CharacterAttribute attackerAttr, 
			CharacterAttribute defenderAttr, ActionResult ar, BuffSignData data, CharacterResult cr)
		{
			// The mark's data holds a turn ID, and the reduction uses this buff's own
			// buffRangeValue. For example, if a character is marked on turn 4, its attacks on turn
			// 4 lose buffRangeValue percent of damageBase; from turn 5 on, the mark has no effect.
			if (attackerAttr.aaData.turnID == data.data) {
				attackerAttr.aaData.damage -= (attackerAttr.aaData.damageBase * this.buffRangeValue) / 100;
			}
		}
	}
	
	
	/// <summary>
	/// Shield lasts one more turn after normal attack
	/// </summary>
	public class P1136ShieldOneMoreTurnAfterNormalAttack : Buff
	{
		public P1136ShieldOneMoreTurnAfterNormalAttack () : base()
		{
		}
		
		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}

		public override void DoWhenHitSomeone (CharacterResult cr, ActionResult ar, Turn turn)
		{
			// normal attack
			if (ar.skill.slotID == 0) {
				// Only an existing ProtectShield is extended, by one turn for each normal-attack
				// hit. Without a shield, nothing happens and nothing is reported.
				Buff b = buffReceiver.GetBuff (BuffType.ProtectShield);
				if (b != null) {
					b.duration ++;
					CreateAndSendSimpleDoBuffResult (ar, turn, cr);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Heals the ally targeted by an ally-directed skill, with whoIsAttacking acting as the healer
	/// rather than the buff's receiver.
	/// </summary>
	public class P1137RecoverAllyHPAfterSkillOnHim : Buff
	{
		public P1137RecoverAllyHPAfterSkillOnHim () : base()
		{
		}
		
		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}

		public override void DoMagicOnAllies (CharacterResult cr, ActionResult ar, Turn turn)
		{
			// The amount is buffRangeValue percent of the target's MaxHP; for example, MaxHP 3000
			// with 10 gives 300. r is then replaced by what Heal returns, and that returned value
			// is what the tip displays.
			int r = MathHelper.Percentage (this.whoIsAttacked.cAttribute.value [
				CharAttrType.MaxHP], this.buffRangeValue);
			r = this.whoIsAttacking.Heal (this.whoIsAttacked, r, ar, cr, turn);
			DoBuffResult d = CreateDoBuffResult (whoIsAttacking, whoIsAttacked, r, cr, true);
			d.buff.buffTipApp = "+" + r;
			ar.buffResultAfterHitList.Add (d);
			
			// A per-target entry is added for every ally hit, but the summary result is sent only
			// once per action.
			if (this.doAR != ar) {
				doAR = ar;
				CreateAndSendSimpleDoBuffResult (ar, turn, cr);
			}
		}
	}
	
	/// <summary>
	/// Restores buffRangeValue MP to the ally targeted by an ally-directed skill. The tip shows
	/// RecoverMP's return value, while the result itself carries 0.
	/// </summary>
	public class P1138RecoverAllyMPAfterSkillOnHim : Buff
	{
		public P1138RecoverAllyMPAfterSkillOnHim () : base()
		{
		}

		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}
		
		public override void DoMagicOnAllies (CharacterResult cr, ActionResult ar, Turn turn)
		{
			int r = this.whoIsAttacked.RecoverMP (this.buffRangeValue);
			DoBuffResult d = CreateDoBuffResult (buffCreator, whoIsAttacked, 0, cr, true);
			d.buff.buffTipApp = "+" + r;
			ar.buffResultAfterHitList.Add (d);
			
			if (this.doAR != ar) {
				doAR = ar;
				CreateAndSendSimpleDoBuffResult (ar, turn, cr);
			}
		}
	}
	
	/// <summary>
	/// Angel's aura, every ally who move after self will get two buff temporary
	/// </summary>
	public class P1140AlliesAttackUpWhoMoveAfterSelf : Buff
	{
		public P1140AlliesAttackUpWhoMoveAfterSelf () : base()
		{
			
		}

		public override void SetTriggerType ()
		{
			// Fires after the holder's action each turn, which is when DoAfterAction below runs.
			this.triggerType = BuffTriggerType.EveryTurnAfterAction;
		}

		public override void DoAfterAction (CharacterResult cr, ActionResult ar, Turn turn)
		{
			List<Character> list = battleManager.GetCharacterList ();
			foreach (Character c in list) {
				// Only living teammates who have not yet acted this turn receive the effect. Each
				// gets generated buffs 1 and 2 with AfterAction timing, credited to the holder.
				if (!c.IsDead &&
					c.IsSameTeam (this.buffReceiver) &&
					!c.cAttribute.alreadyActThisTurn) {
					Buff b = CreatePassiveGeneratedBuff (1);
					b.buffCreator = this.buffReceiver;
					b.buffReceiver = c;
					BuffFactory.GetInstance ().AddBuffTo (b.buffCreator, b.buffReceiver, b, cr, ar, turn, BuffTimeType.AfterAction);
					b = CreatePassiveGeneratedBuff (2);
					b.buffCreator = this.buffReceiver;
					b.buffReceiver = c;
					BuffFactory.GetInstance ().AddBuffTo (b.buffCreator, b.buffReceiver, b, cr, ar, turn, BuffTimeType.AfterAction);
				}
			}
			// The report is sent even when no teammate qualified.
			CreateAndSendSimpleDoBuffResult (ar, turn, cr);
		}
	}
	
	/// <summary>
	/// More HP at battle start
	/// </summary>
	public class P1143MoreHP : Buff
	{
		public P1143MoreHP () : base()
		{
			
		}
		
		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}

		public override void DoWhenCreated (CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated (cr, ar, turn);
			// The raise is computed from BaseBaseMaxHP, not from the current base value. For
			// example, BaseBaseMaxHP 2000 with 15 adds 300.
			buffReceiver.cAttribute.baseValue [CharAttrType.MaxHP] +=
				MathHelper.Percentage (this.buffReceiver.cAttribute.BaseBaseMaxHP, buffRangeValue);
			// The order matters. The base value is raised first, then copied to current MaxHP,
			// then HP is filled to it. Filling HP before the copy would set HP to the old maximum.
			buffReceiver.cAttribute.value [CharAttrType.MaxHP] =
				buffReceiver.cAttribute.baseValue [CharAttrType.MaxHP];
			buffReceiver.cAttribute.HP =
				buffReceiver.cAttribute.value [CharAttrType.MaxHP];
			
			// The result has no CharacterResult. It is queued into the turn's start list and
			// flagged for presentation at turn start.
			DoBuffResult d = CreateDoBuffResult (buffCreator, buffReceiver, 0, null, true);
			d.buff.presentRecoveryWhenTurnStart = true;
			turn.AddBuffResultAtStart (d);
		}
	}
	
	/// <summary>
	/// Magumaru get shield of HP when be attacked by someone
	/// </summary>
	public class P1144GetHPShieldAfterBeSingleAttacked : Buff
	{
		public P1144GetHPShieldAfterBeSingleAttacked () : base()
		{
		}

		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}

		public override void DoWhenBeHit (CharacterResult cr, ActionResult ar, Turn turn)
		{
			if (!buffReceiver.IsDead) {
				// Only single-target enemy skills count, and the hit must take at least y percent
				// of MaxHP. For example, with MaxHP 5000 and y 20 the threshold is 1000, so a
				// 999-damage hit adds nothing.
				if (ar.skill.GetTargetChooseType () == TargetChooseType.EnemySingle) {
					if (cr.hpDamaged >= MathHelper.Percentage (
						this.buffReceiver.cAttribute.value [CharAttrType.MaxHP], this.y)) {
						// Generated buff 1 goes onto the holder itself with AfterAction timing,
						// and a self-targeted result is added to the after-hit list.
						Buff b = CreatePassiveGeneratedBuff (1);
						b.buffCreator = buffCreator;
						b.buffReceiver = buffReceiver;
						b.selfBuffJustAdded = true;
						BuffFactory.GetInstance ().AddBuffTo (b.buffCreator, b.buffReceiver, b, cr, ar, turn, BuffTimeType.AfterAction);
						
						DoBuffResult d = CreateDoBuffResult (buffReceiver, buffReceiver, 0, cr, true);
						ar.buffResultAfterHitList.Add (d);
					}
				}
			}
		}
	}
	
	public class P1146DamageMoreOnWhoMpIsLow : Buff
	{
		public P1146DamageMoreOnWhoMpIsLow () : base()
		{
			
		}

		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}

		public override void DoDamageAttributeBuffAsAttacker (CharacterAttribute attrWhoHasBuff, 
			CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr)
		{
			// The target's MP must be strictly below buffRangeValue percent of its max MP, so MP
			// exactly at the threshold gives no bonus.
			if (attrTheOther.MP <
				MathHelper.Percentage (attrTheOther.value [CharAttrType.MaxMP], this.buffRangeValue)) {
				// Here y acts as a percent multiplier, and only its excess over 100 is added. With
				// y 150 the bonus is 50 percent of damageBase; with y 100 it is zero.
				attrWhoHasBuff.aaData.damage += 
					(attrWhoHasBuff.aaData.damageBase * (fix64)(y - 100)) / 100;
				if (doAR != ar) {
					doAR = ar;
					CreateAndSendSimpleDoBuffResult (ar, null, cr);
				}
			}
		}
	}
	
	public class P1148DamageMoreOnWhoIsBurning : Buff
	{
		public P1148DamageMoreOnWhoIsBurning () : base()
		{
			
		}

		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}

		public override void DoDamageAttributeBuffAsAttacker (CharacterAttribute attrWhoHasBuff, 
			CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr)
		{
			Character c = battleManager.GetCharacter (attrTheOther.posID);
			// Only the Burn buff type is checked; other damage-over-time types give no bonus.
			Buff b = c.GetBuff (BuffType.Burn);
			if (b != null) {
				attrWhoHasBuff.aaData.damage += 
					(attrWhoHasBuff.aaData.damageBase * (fix64)this.buffRangeValue) / 100;
				if (doAR != ar) {
					doAR = ar;
					CreateAndSendSimpleDoBuffResult (ar, null, cr);
				}
			}
		}
	}
	
	public class P1150HealMoreWhenAllyHPIsLow : Buff
	{
		public P1150HealMoreWhenAllyHPIsLow () : base()
		{
			
		}

		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}

		public override void DoBeforeHealAsHealer (
			CharacterAttribute healer, CharacterAttribute receiver, 
			TempAttributeStruct healStruct, CharacterResult cr, ActionResult ar, Turn turn)
		{
			// The ratio is computed in fix64, so it is fractional rather than integer-divided.
			// With buffRangeValue 25, HP 400 of 2000 gives 0.2, which is under 0.25 and qualifies.
			if ((fix64)receiver.HP / receiver.value [CharAttrType.MaxHP] < (fix64)this.buffRangeValue / 100) {
				// The increase is y percent of the heal's dataBase, added to the running data
				// value.
				healStruct.data += MathHelper.Percentage (healStruct.dataBase, this.y);
				if (doAR != ar) {
					doAR = ar;
					CreateAndSendSimpleDoBuffResult (ar, turn, cr);
				}
			}
		}
	}
	
	
	public class P1153CostLessMpWhenHPIsLow : Buff
	{
		public P1153CostLessMpWhenHPIsLow () : base()
		{
			
		}

		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.EveryTurnBeforeAction;
		}

		public override void DoBeforeAction (
			CharacterResult cr, ActionResult ar, Turn turn)
		{
			// Only orders that use a skill slot other than 0, while HP is below buffRangeValue
			// percent, qualify. This method only sends the report and changes no MP value itself.
			if (ar.order.skillSlotID != 0) {
				if ((fix64)buffReceiver.cAttribute.HP / buffReceiver.cAttribute.value [CharAttrType.MaxHP] <
				(fix64)this.buffRangeValue / 100) {
					CreateAndSendSimpleDoBuffResult (ar, turn, cr);
				}
			}
		}
	}
	
	public class P1155GetHealedMore : Buff
	{
		public P1155GetHealedMore () : base()
		{
		}

		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}

		public override void DoBeforeHealAsReceiver (
			CharacterAttribute healer, 
			CharacterAttribute receiver, TempAttributeStruct healStruct,
			CharacterResult cr, ActionResult ar, Turn turn)
		{
			// There is no condition: every heal received grows by buffRangeValue percent of its
			// base. For example, dataBase 500 with 20 adds 100.
			healStruct.data += MathHelper.Percentage (healStruct.dataBase, this.buffRangeValue);
			if (doAR != ar) {
				doAR = ar;
				CreateAndSendSimpleDoBuffResult (ar, turn, cr);
			}
		}
	}
	
	/// <summary>
	/// Pinzuro damage attributer when target not move yet
	/// </summary>
	public class P1156DamageMoreOnEnemyNotMovedYet : Buff
	{
		public P1156DamageMoreOnEnemyNotMovedYet () : base()
		{
		}

		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}

		public override void DoDamageAttributeBuffAsAttacker (CharacterAttribute attrWhoHasBuff, 
			CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr)
		{
			// The bonus applies only while the target has not acted this turn. The same attacker
			// gets nothing against it after it moves.
			if (!attrTheOther.alreadyActThisTurn) {
				attrWhoHasBuff.aaData.damage += 
					(attrWhoHasBuff.aaData.damageBase * this.buffRangeValue) / 100;
				if (doAR != ar) {
					doAR = ar;
					CreateAndSendSimpleDoBuffResult (ar, null, cr);
				}
			}
		}
	}

	public class P1158PysicalDamagedLessOnNeibours : Buff
	{
		public P1158PysicalDamagedLessOnNeibours () : base()
		{
		}

		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}
	}
	
	
	/// <summary>
	/// When attacked one of ally will be strengthened
	/// </summary>
	public class P1159RandomAllyAttackUpWhenBeSingleAttacked : Buff
	{
		public P1159RandomAllyAttackUpWhenBeSingleAttacked () : base()
		{
		}

		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}

		public override void DoWhenBeHit (CharacterResult cr, ActionResult ar, Turn turn)
		{
			// Only single-target enemy skills trigger this. One random ally of the creator is
			// picked, and both generated buffs go to that same ally, credited to the holder.
			if (ar.skill.GetTargetChooseType () == TargetChooseType.EnemySingle) {
				Character ally = buffCreator.GetAllyCharacterRandom ();
				Buff make = CreatePassiveGeneratedBuff (1);
				make.buffCreator = buffReceiver;
				make.buffReceiver = ally;
				// Each add is skipped when no ally was found, but the report below is still sent.
				if (make.buffReceiver != null) {
					BuffFactory.GetInstance ().AddBuffTo (make.buffCreator, make.buffReceiver, make, cr, ar, turn, BuffTimeType.AfterAction);
				}
				make = CreatePassiveGeneratedBuff (2);
				make.buffCreator = buffReceiver;
				make.buffReceiver = ally;
				if (make.buffReceiver != null) {
					BuffFactory.GetInstance ().AddBuffTo (make.buffCreator, make.buffReceiver, make, cr, ar, turn, BuffTimeType.AfterAction);
				}
				CreateAndSendSimpleDoBuffResult (ar, turn, cr);
			}
		}
	}
	
	/// <summary>
	/// One attackes gets more damaged on target who is sleeping
	/// </summary>
	public class P1160DamageMoreOnSleepings : Buff
	{
		public P1160DamageMoreOnSleepings () : base()
		{
		}

		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}

		public override void DoDamageAttributeBuffAsAttacker (CharacterAttribute attrWhoHasBuff,
			CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr)
		{
			Character c = battleManager.GetCharacter (attrTheOther.posID);
			// Either sleep variant qualifies the target for the bonus.
			if (c.HasBuff (BuffType.Sleep) ||
				c.HasBuff (BuffType.SleepNightmare)) {
				attrWhoHasBuff.aaData.damage += 
					(attrWhoHasBuff.aaData.damageBase * this.buffRangeValue) / 100;
				if (doAR != ar) {
					doAR = ar;
					CreateAndSendSimpleDoBuffResult (ar, null, cr);
				}
			}
		}
	}
	
	/// <summary>
	/// Whenever one of all allies be healed, some amount of shield be fold
	/// </summary>
	public class P1161AllyGetShieldWhenBeHealed : Buff
	{
		public P1161AllyGetShieldWhenBeHealed () : base()
		{
		}

		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
			this.isAttributeBuff = true;
		}

		public override void DoWhenCreated (CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated (cr, ar, turn);
			List<Character> list = battleManager.GetCharacterList ();
			foreach (Character c in list) {
				// Every living teammate is marked, the creator included, with no row or race
				// limit.
				if (!c.IsDead && c.IsSameTeam (buffCreator)) {
					CreateBuffSignDataOn (c);
				}
			}
		}
		
		public override void DoBuffSignDataHealAsHealingReceiver (
			CharacterAttribute healer, CharacterAttribute receiver, 
			TempAttributeStruct healStruct, CharacterResult cr, ActionResult ar, Turn turn)
		{
			if (!buffCreator.IsDead) {
				Character c = battleManager.GetCharacter (receiver.posID);
				Buff make = CreatePassiveGeneratedBuff (1);
				make.buffCreator = buffReceiver;
				make.buffReceiver = c;
				// The generated buff's own buffRangeValue is reused as a percentage of the heal's
				// current data. For example, a heal of 800 with 25 gives a value of 200. Nothing
				// is reported from this hook.
				make.buffRangeValue = MathHelper.Percentage (healStruct.data, make.buffRangeValue);
				make.selfBuffJustAdded = true;
				BuffFactory.GetInstance ().AddBuffTo (make.buffCreator, make.buffReceiver, make, cr, ar, turn, BuffTimeType.AfterAction);
			}
		}
	}
	
	/// <summary>
	/// Attack up when abnormals gone
	/// </summary>
	public class P1162AttackUpWhenAbnormalsGone : Buff
	{
		public P1162AttackUpWhenAbnormalsGone () : base()
		{
		}

		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}
		
		public override void DoWhenAbnormalsGone (CharacterResult cr, ActionResult ar, Turn turn)
		{
			Buff b = CreatePassiveGeneratedBuff (1);
			b.buffCreator = buffReceiver;
			b.buffReceiver = buffReceiver;
			b.selfBuffJustAdded = true;
			
			// A null ar means there is no action to attach to. The buffs then use WhenTurnStart
			// timing and the result goes into the turn's start list. Otherwise they use
			// AfterAction timing and the result joins the action's before-action list.
			if (ar == null) {
				BuffFactory.GetInstance ().AddBuffTo (b.buffCreator, b.buffReceiver, b, cr, ar, turn, BuffTimeType.WhenTurnStart);
			} else {
				BuffFactory.GetInstance ().AddBuffTo (b.buffCreator, b.buffReceiver, b, cr, ar, turn, BuffTimeType.AfterAction);
			}
			
			b = CreatePassiveGeneratedBuff (2);
			b.buffCreator = buffReceiver;
			b.buffReceiver = buffReceiver;
			b.selfBuffJustAdded = true;
			
			if (ar == null) {
				BuffFactory.GetInstance ().AddBuffTo (b.buffCreator, b.buffReceiver, b, cr, ar, turn, BuffTimeType.WhenTurnStart);
			} else {
				BuffFactory.GetInstance ().AddBuffTo (b.buffCreator, b.buffReceiver, b, cr, ar, turn, BuffTimeType.AfterAction);
			}
			
			if (ar != null) {
				DoBuffResult d = CreateDoBuffResult (buffCreator, buffReceiver, 0, cr, false);
				ar.buffResultListBeforeAction.Add (d);
			} else {
				DoBuffResult d = CreateDoBuffResult (buffCreator, buffReceiver, 0, cr, false);
				d.buff.presentRecoveryWhenTurnStart = true;
				turn.buffResultListAtStart.Add(d);
			}
		}
	}
	
	/// <summary>
	/// Fire element damage less
	/// </summary>
	public class P1164FireDefence : Buff
	{
		public P1164FireDefence () : base()
		{
		}

		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}
		
		public override void DoDamageAttributeBuffAsDefender (CharacterAttribute attrWhoHasBuff, 
			CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr, Turn turn)
		{
			// Only attacks whose element is FIRE are reduced, by buffRangeValue percent of the
			// attacker's damageBase.
			if (attrTheOther.aaData.element == CharacterElement.FIRE) {
				attrTheOther.aaData.damage -= 
					(attrTheOther.aaData.damageBase * (fix64)this.buffRangeValue) / 100f;
				if (doAR != ar) {
					doAR = ar;
					CreateAndSendSimpleDoBuffResult (ar, turn, cr);
				}
			}
		}
	}
	
	
	/// <summary>
	/// speed up all allies
	/// </summary>
	public class P1165SpeedUpAll : Buff
	{
		public P1165SpeedUpAll () : base()
		{
		}

		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}
		
		/// <summary>
		/// While the creator lives, each marked ally gains buffRangeValue Speed whenever this hook
		/// is applied to it.
		/// </summary>
		public override void DoBuffSignDataAttributeForAlly (Character ally, BuffSignData buffSignData)
		{
			if (!buffCreator.IsDead) {
				ally.cAttribute.value [CharAttrType.Speed] += this.buffRangeValue;
			}
		}
		
		public override void DoWhenCreated (CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated (cr, ar, turn);
			DoBuffResult d = CreateAndSendSimpleDoBuffResult (ar, turn, cr);
			List<Character> list = battleManager.GetCharacterList ();
			foreach (Character c in list) {
				if (!c.IsDead && c.IsSameTeam (buffCreator)) {
					// Each ally is marked before DoAttributeChangeByBuff runs for it, so its sign
					// data already exists during that call.
					CreateBuffSignDataOn (c);
					c.DoAttributeChangeByBuff ();
				}
			}
		}
	}
	
	/// <summary>
	/// At battle start, by chance add buffs to every enemy
	/// </summary>
	public class P1166DamageAllWhenBattleStart : Buff
	{
		public P1166DamageAllWhenBattleStart () : base()
		{
		}

		public override void SetTriggerType ()
		{
			// The buff fires every turn but acts only on turn 1. The flag has the effect presented
			// with the turn-start hits.
			this.triggerType = BuffTriggerType.EveryTurn;
			this.presentHitWhenTurnStart = true;
		}

		public override void DoBeforeTurn (CharacterResult cr, ActionResult ar, Turn turn)
		{
			if (turn.turnID == 1) {
				g.txt.TXTFactory.TXTpassivity txt = PassivityReader.GetInstance ().GetTable (this.buffID);
				
				foreach (Character c in battleManager.GetCharacterList ()) {
					if (!c.IsDead) {
						if (c.IsSameTeam (this.buffReceiver)) {
							continue;
						} else {
							// Each living enemy rolls separately against rate_hero from this
							// buffID's passivity table. For example, with rate_hero 30, a roll
							// below 30 applies generated buffs 1 and 2 to that enemy at turn
							// start.
							int r = battleManager.GetRandomG().nextInt (0, 100);
							if (r < txt.rate_hero) {
								Buff make = CreatePassiveGeneratedBuff (1);
								make.buffCreator = this.buffReceiver;
								make.buffReceiver = c;
								if (make.buffReceiver != null) {
									BuffFactory.GetInstance ().AddBuffTo (make.buffCreator, make.buffReceiver, make, cr, ar, turn, BuffTimeType.WhenTurnStart);
								}
								make = CreatePassiveGeneratedBuff (2);
								make.buffCreator = this.buffReceiver;
								make.buffReceiver = c;
								if (make.buffReceiver != null) {
									BuffFactory.GetInstance ().AddBuffTo (make.buffCreator, make.buffReceiver, make, cr, ar, turn, BuffTimeType.WhenTurnStart);
								}
							}
						}
					}
				}
				// The report is sent on turn 1 however many rolls succeeded.
				CreateAndSendSimpleDoBuffResult (ar, turn, cr);
			}
		}
	}
	
	public class P1167DamageMoreOnInteLowThanSelf : Buff
	{
		public P1167DamageMoreOnInteLowThanSelf () : base()
		{
		}

		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}

		public override void DoDamageAttributeBuffAsAttacker (CharacterAttribute attrWhoHasBuff,
			CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr)
		{
			// The target's Intelligent must be strictly lower, and the attack must be Magic or
			// MagicAdd. Equal intelligence gives no bonus.
			if (attrTheOther.value [CharAttrType.Intelligent] <
				attrWhoHasBuff.value [CharAttrType.Intelligent]) {
				if (attrWhoHasBuff.aaData.attribute == AttributeType.Magic ||
					attrWhoHasBuff.aaData.attribute == AttributeType.MagicAdd) {
					attrWhoHasBuff.aaData.damage += 
						(attrWhoHasBuff.aaData.damageBase * (fix64)this.buffRangeValue) / 100;
					if (doAR != ar) {
						doAR = ar;
						CreateAndSendSimpleDoBuffResult (ar, null, cr);
					}
				}
			}
		}
	}
	
	public class P1168DamageMoreOnMale : Buff
	{
		
		public P1168DamageMoreOnMale ()
		{
		}
		
		public override void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}
		
		public override void DoDamageAttributeBuffAsAttacker (CharacterAttribute attrWhoHasBuff,
			CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr)
		{
			// Only targets whose Sex is Male raise damage, by buffRangeValue percent of
			// damageBase, reported once per action.
			if (attrTheOther.Sex == CharacterSex.Male) {
					attrWhoHasBuff.aaData.damage += 
						(attrWhoHasBuff.aaData.damageBase * (fix64)this.buffRangeValue) / 100f;
					if (doAR != ar) {
						doAR = ar;
						CreateAndSendSimpleDoBuffResult (ar, null, cr);
					}
			}
		}
	}
}
