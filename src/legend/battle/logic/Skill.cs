/*
 * Turns one skill use into battle results: it checks whether a character can cast a skill, picks
 * targets, runs every combo hit and settles the damage or healing into an ActionResult.
 * ReleaseSkill builds one OneTimeResult per hit and only records damage at first. The real HP loss
 * happens in DoRealDamage, either at a hit that counts as the last one or later through
 * ReleaseSkillDoDamage. DoRealDamage calls PreDeadProcess for survival checks and
 * ProcessSkillBuffs and ProcessEventBuffs for the effects that follow. Targeting goes through
 * GetTargetByRange and then the ai_tag-driven pickers, all of which use battleManager and the
 * skillTable row, so Init and table setup must come first.
 */
namespace legend.battle.logic {
	using UnityEngine;
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// One skill instance owned by a character. Buffs are added with AddBuff and then cached by
	/// InitBuff. All randomness goes through battleManager.GetRandomG().
	/// </summary>
	public class Skill {
		public g.txt.TXTFactory.TXTskill skillTable;
		public SkillID sID;
		public int slotID; // 1 ~ 4， 0是普通攻击
		public int lv;
		public List<Buff> buffList = new List<Buff>();
		public float damageFactor = 1.0f;
		/// <summary>
		/// When true, every combo hit picks its targets again and is settled on its own, because
		/// ReleaseSkill then treats each hit as a last hit.
		/// </summary>
		public bool bFindTargetEveryTime;
		protected BattleManager battleManager;
		/// <summary>
		/// Back-row positions removed from single-target choices because of a front-row strong
		/// shield. GetTargetByRange clears and refills this list on each call.
		/// </summary>
		protected List<int> strongShield = new List<int>();
		/// <summary>
		/// Cached by InitBuff so ReleaseSkill can skip the buff lookup when the skill lacks these
		/// buffs. The flags are only ever set, never cleared.
		/// </summary>
		protected bool hasDamageUseAllMpBuff;
		protected bool hasDamageMoreBaseOnTargetMpBuff;
		protected bool hasDamageMoreIfTargetHpNotSoMuch;

		public Skill() {
		}

		public virtual TargetChooseType GetTargetChooseType() {
			return TargetChooseType.EnemySingle;
		}
		/// <summary>
		/// Only AlliesAll and EnemyAll skip manual selection; every other choose type, including
		/// the ones subclasses return, needs a target picked.
		/// </summary>
		public bool NeedsManualChooseTarget() {
			TargetChooseType type = GetTargetChooseType();
			if (type == TargetChooseType.AlliesAll || type == TargetChooseType.EnemyAll) {
				return false;
			} else {
				return true;
			}
		}
		/// <summary>
		/// Must run before any method that reads battleManager: release checks, targeting, damage
		/// settlement and the random rolls.
		/// </summary>
		public void Init(BattleManager bm) {
			battleManager = bm;
		}
		/// <summary>
		/// Must be called after all AddBuff calls, since the has* flags are set only here and
		/// ReleaseSkill trusts them before calling GetBuff.
		/// </summary>
		public void InitBuff() {
			Buff bDamageUseAllMp = GetBuff(BuffType.DamageUseAllMp);
			if (bDamageUseAllMp != null) {
				hasDamageUseAllMpBuff = true;
			}
			Buff bDamageMoreBaseOnTargetMP = GetBuff(BuffType.DamageMoreBaseOnTargetMP);
			if (bDamageMoreBaseOnTargetMP != null) {
				hasDamageMoreBaseOnTargetMpBuff = true;
			}
			Buff bDamageMoreIfTargetHpNotSoMuch = GetBuff(BuffType.DamageMoreIfTargetHpNotSoMuch);
			if (bDamageMoreIfTargetHpNotSoMuch != null) {
				hasDamageMoreIfTargetHpNotSoMuch = true;
			}
		}
		public void AddBuff(Buff buff) {
			buffList.Add(buff);
		}

		public AttackerAniType GetAniType() {
			AttackerAniType type = AttackerAniType.StandBy;
			// Reads the table row again by sID and lv instead of using the skillTable field, so
			// the result follows the current level.
			g.txt.TXTFactory.TXTskill table = SkillReader.GetInstance().GetTable((int)sID, lv);
			type = (AttackerAniType)table.move;
			return type;
		}
		public virtual string GetSpriteName() {
			string Name = "alliance_tech_13";
			return Name;
		}

		/// <summary>
		/// Starts from the table MP cost. The normal attack (slotID 0) pays that base cost
		/// unchanged. Every reduction below is computed from the base cost, not from the running
		/// value, so reductions add up linearly.
		/// </summary>
		public int GetUsingMP(Character c) {
			g.txt.TXTFactory.TXTskill table = SkillReader.GetInstance().GetTable((int)sID, lv);
			int mp = (int)skillTable.mp;
			if (slotID != 0) {
				// The MPCostReduce attribute goes through a formula to a ratio, which
				// MathHelper.ThousandPercentage applies to the base cost.
				int reduceRatio = g.formula.GFormula.runIntFormula(ConstantData.Frm_Skill_Cost_Reduce, c.cAttribute.value[CharAttrType.MPCostReduce]);
				mp = mp - MathHelper.ThousandPercentage((int)skillTable.mp, reduceRatio);
				Buff bCostLessMpWhenHPIsLow = c.GetBuff(BuffType.CostLessMpWhenHPIsLow);
				if (bCostLessMpWhenHPIsLow != null) {
					// Compares HP/MaxHP in fix64 against buffRangeValue/100. Example: HP 300 of
					// 1000 is 0.3, which is below 40/100, so the cost drops by y percent of the
					// base.
					if ((fix64)c.cAttribute.HP / (fix64)c.cAttribute.value[CharAttrType.MaxHP] < (fix64)bCostLessMpWhenHPIsLow.buffRangeValue / (fix64)100) {
						mp = mp - MathHelper.Percentage((int)skillTable.mp, bCostLessMpWhenHPIsLow.y);
					}
				}
				// The same variable is reused for a different buff: a same-row ally's
				// CostLessMpTheSameRowAlly, which takes buffRangeValue percent off the base cost.
				bCostLessMpWhenHPIsLow = c.GetTheSameRowAllyBuff(BuffType.CostLessMpTheSameRowAlly);
				if (bCostLessMpWhenHPIsLow != null) {
					mp = mp - MathHelper.Percentage((int)skillTable.mp, bCostLessMpWhenHPIsLow.buffRangeValue);
				}
				if (c.cAttribute.CostExtraMP) {
					Buff b = c.GetBuff(BuffType.CostExtraMP);
					if (null != b) {
						mp += b.buffRangeValue;
					}
				}
			}

			return mp;
		}
		/// <summary>
		/// Checks run in this order: normal-attack-only restriction, the misLeadPos restriction,
		/// then MP and the HPBomb self-damage guard. The first failing check returns false.
		/// </summary>
		public bool CanBeReleasedByCharacter(Character c) {
			if (c.cAttribute.NormalAttackOnly) {
				if (slotID != 0) {
					return false;
				}
			}
			// While misLeadPos points at a living character, only skills tagged SkillTA_Need whose
			// selectable targets include that position may be used.
			if (c.misLeadPos != -1 && !battleManager.GetCharacter(c.misLeadPos).IsDead) {//如果迷惑了而且对方没有死亡
				if (skillTable.tag_attack != (int)SkillTA.SkillTA_Need) {//如果技能不是必须处理的， 那么不能使用
					return false;
				}
				if (!GetAllTargetsThatCouldBeSelected(c.PosID).Contains(c.misLeadPos)) {//如果迷惑者不在被选者之中，那么不能使用
					return false;
				}
			}

			int usingMp = GetUsingMP(c);
			if (c.cAttribute.MP >= usingMp) {
				Debug.Log("CanBeReleasedByCharacter:" + c.cAttribute.MP + "/" + usingMp + " skillID:" + sID);
				Buff b = GetBuff(BuffType.HPBomb);
				if (b != null) {
					// The multiply is done in long so MaxHP times the percent cannot overflow int.
					// Example: MaxHP 10000 and buffRangeValue 30 give 3000, so a caster with
					// exactly 3000 HP may not cast.
					int damage = (int)((long)c.cAttribute.value[CharAttrType.MaxHP] * (long)b.buffRangeValue / 100);
					if (damage >= c.cAttribute.HP) {
						return false;
					}
				}
				return true;
			} else {
				Debug.Log("Can NOT BeReleasedByCharacter:" + c.cAttribute.MP + "/" + usingMp + " skillID:" + sID);
				return false;
			}
		}

		/// <summary>
		/// Returns the first buff of that type in insertion order, or null. Duplicate types after
		/// the first are never seen by this lookup.
		/// </summary>
		public Buff GetBuff(BuffType bType) {
			foreach (Buff b in buffList) {
				if (b.buffType == bType) {
					return b;
				}
			}
			return null;
		}

		// 1. 计算伤害及反击后是否会死亡
		// 2. 复活判断
		protected void PreDeadProcess(Character attacker, Character c, bool lastHit, Order o, Turn turn, ActionResult ar, CharacterResult cr, SkillManager skillManager) {
			// Called from DoRealDamage after HP has already been reduced. Nothing happens unless
			// HP is at or below zero. The skill in the attacker's order slot decides whether the
			// lowest-HP follow-up type forces the last-hit path.
			if (c.cAttribute.HP <= 0) {
				Skill attackerSkill = attacker.GetSkillBySlot(o.skillSlotID, attacker.isMirroring);
				if (attackerSkill.GetTargetChooseType() == TargetChooseType.EnemySingleAnotherAttackLowestHPAfterKill) {
					lastHit = true;
				}
				if (lastHit) {
					// HP is clamped to 0 first, so the later HP == 0 test marks death unless a
					// rescue buff below raised it.
					if (c.cAttribute.HP <= 0) {
						c.cAttribute.HP = 0;
					}
					//遍历buff HPBecomeZeroBackTo1
					if (c.cAttribute.HP <= 0) {
						Buff b = c.GetBuff(BuffType.LuckyOnePointHpLeftWhenDying);
						if (b != null) {
							// Succeeds when the roll is below b.rate. It sets HP to 1 and queues a
							// display result after the hit.
							int rndRate = battleManager.GetRandomG().nextInt(0, 100);
							if (rndRate < b.rate) { //满足概率
								c.cAttribute.HP = 1;
								DoBuffResult buffResult = b.CreateDoBuffResult(c, c, 0, cr, false);
								ar.buffResultAfterHitList.Add(buffResult);
							}
						}
					}
					//遍历buff HpRecoverMaxAndDeadOneTurnLaterWhenAllyDead
					if (c.cAttribute.HP <= 0) {
						Buff b = c.GetAllyBuff(BuffType.HpRecoverMaxAndDeadOneTurnLaterWhenAllyDead);
						if (b != null) {
							// The record is indexed by PosID % 6, the slot within one side, so
							// positions on either side map to slots 0 to 5. A positive entry
							// allows one full-HP revival and is then zeroed.
							int[] alliesRecoverRecord = (b as P1193HpRecoverMaxAndDeadOneTurnLaterWhenAllyDead).alliesRecoverRecord;
							if (alliesRecoverRecord[c.PosID % 6] > 0) {
								c.cAttribute.HP = c.cAttribute.value[CharAttrType.MaxHP];
								alliesRecoverRecord[c.PosID % 6] = 0;
								DoBuffResult buffResult = b.CreateDoBuffResult(c, c, 0, cr, false);
								ar.buffResultAfterHitList.Add(buffResult);

								// After the revival, a generated level-1 buff from the same
								// creator is attached to the revived character with AfterAction
								// timing.
								Buff b2 = b.CreatePassiveGeneratedBuff(1);
								b2.buffCreator = b.buffCreator;
								b2.buffReceiver = c;
								BuffFactory.GetInstance().AddBuffTo(b2.buffCreator, b2.buffReceiver, b2, cr, ar, turn, BuffTimeType.AfterAction);
								b.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
							}
						}
					}

					if (c.cAttribute.HP == 0) {
						c.IsDead = true;
					}
				}
			}
		}

		/// <summary>
		/// Pays the MP first, then builds one OneTimeResult per combo hit. Damage only goes into
		/// CharacterResult.damage here; HP changes when DoRealDamage settles a span of hits from
		/// startTime to endTime. A span ends at the final hit, at every hit when
		/// bFindTargetEveryTime is set, or early when the accumulated damage is predicted to kill.
		/// Afterwards every character at 0 HP is marked dead and the death-blow bonus is recounted.
		/// </summary>
		public virtual void ReleaseSkill(Turn turn, Order o, ActionResult ar, Character c1, List<Character> c2List, int times) 
		{
			ar.characterID = c1.PosID;
			List<Character> cList = battleManager.GetCharacterList();
			ar.oneTimeResultList = new List<OneTimeResult>();
			ar.skill = this;
			g.txt.TXTFactory.TXTskill cSkill = SkillReader.GetInstance().GetTable((int)ar.skill.sID, (int)ar.skill.lv);

			// 计算使用技能后角色的MP
			int usingMp = GetUsingMP(c1);
			int usedMP = 0;
			int usingMPDamage = 0;
			// DamageUseAllMp drains all MP and turns the MP left over after the normal cost into
			// bonus damage. Example: MP 150, cost 100, buffRangeValue 3 give usedMP 50 and a bonus
			// of 150 on every hit.
			if (hasDamageUseAllMpBuff) {
				Buff damageUseAllMp = GetBuff(BuffType.DamageUseAllMp);
				usedMP = c1.cAttribute.MP - usingMp;
				usingMp = c1.cAttribute.MP;
				usingMPDamage += usedMP * damageUseAllMp.buffRangeValue;
			}
			c1.ConsumeMP(usingMp);
			ar.costMP = usingMp;
			ar.mp = c1.cAttribute.MP;
			int startTime = 0;
			int endTime = 0;
			Debug.Log(LocalizationManager.GetInstance().GetString(c1.Name) + " 施放技能 " + LocalizationManager.GetInstance().GetString(cSkill.name) + " 连击总次数" + times);

			List<int> criticalHitTargets = new List<int>();// 连击暴击列表
			// 每次连击的施放过程
			for (int i = 0; i < times; i++) {
				// Intermediate hits are not settled right away, so their damage adds up in the
				// results until a hit with lastHit true triggers DoRealDamage.
				bool lastHit = (i == (times - 1)) || bFindTargetEveryTime;
				Debug.Log("第" + i + "次连击开始");
				OneTimeResult otResult = new OneTimeResult(ar.characterID, ar.skill.sID);
				otResult.time = i;
				ar.oneTimeResultList.Add(otResult);
				// 对计算对象都逐个执行技能逻辑
				if (bFindTargetEveryTime) {
					// c2List belongs to the caller and is cleared and refilled in place. A null
					// result from GetTargets leaves it empty, so the hit affects no one and its
					// result is removed below.
					c2List.Clear();
					List<int> targetList = GetTargets(c1.PosID);
					if (targetList != null) {
						foreach (int cId in targetList) {
							Character cEachClient = battleManager.GetCharacter(cId);
							c2List.Add(cEachClient);
						}
					}
				}
				// For this choose type, once the first target is dead the remaining hits switch to
				// the enemy with the lowest HP from battleManager.GetMinHPEnemy.
				if (GetTargetChooseType() == TargetChooseType.EnemySingleAnotherAttackLowestHPAfterKill) {
					if (c2List.Count > 0) {
						if (c2List[0].IsDead) {
							Character characterHpMin = battleManager.GetMinHPEnemy(c1.PosID);
							if (characterHpMin != null) {
								c2List.Clear();
								c2List.Add(characterHpMin);
							}
						}
					}
				}
				foreach (Character c2 in c2List) {
					// Dead targets are skipped except for Athena orders.
					if (c2.IsDead && ar.orderType != OrderType.Athena) {
						Debug.Log("目标：" + c2.Name + "已经死亡， 终止对此目标的行动");
						continue;
					}

					CharacterResult cResult = new CharacterResult();
					cResult.whichTime = i;
					cResult.receiverID = c2.PosID;
					cResult.skillType = this.sID;
					// 实施伤害 或 治疗
					if (cSkill.damage > 0) {
						// 计算伤害
						int tempUsingMPDamage = usingMPDamage;
						// The bonus is copied per target so that target-MP and target-HP bonuses
						// from one target do not carry over to the next.
						if (hasDamageMoreBaseOnTargetMpBuff) {
							Buff damageMoreBaseOnTargetMP = GetBuff(BuffType.DamageMoreBaseOnTargetMP);
							tempUsingMPDamage += c2.cAttribute.MP * damageMoreBaseOnTargetMP.buffRangeValue;
						}
						if (hasDamageMoreIfTargetHpNotSoMuch) {
							Buff damageMoreIfTargetHpNotSoMuch = GetBuff(BuffType.DamageMoreIfTargetHpNotSoMuch);
							// Adds buffPercentValue percent of the skill's base damage when the
							// target's HP ratio is below buffRangeValue/100. Example: HP 200 of
							// 1000 against 30 qualifies.
							if ((fix64)c2.cAttribute.HP / (fix64)c2.cAttribute.value[CharAttrType.MaxHP] < (fix64)damageMoreIfTargetHpNotSoMuch.buffRangeValue / (fix64)100) {
								tempUsingMPDamage += MathHelper.Percentage(cSkill.damage, damageMoreIfTargetHpNotSoMuch.buffPercentValue);
							}
						}
						Buff pysicalDamagedLessOnNeibours = c2.GetNeighborsBuff(BuffType.PysicalDamagedLessOnNeibours);
						if (pysicalDamagedLessOnNeibours != null) {
							// The neighbour damage reduction only applies when the skill attribute
							// is Physical or the raw value 5. It lowers the flat bonus by a
							// percent of the base damage.
							if (cSkill.attrribute == (int)AttributeType.Physical || cSkill.attrribute == 5) {
								tempUsingMPDamage -= MathHelper.Percentage(cSkill.damage, pysicalDamagedLessOnNeibours.buffRangeValue);
							}
						}
						//施放战技之前加战技buff 比如毁天灭地：天中天

						if (sID == SkillID.TransformGod) {
							foreach(Buff buff in buffList) {
								bool flag = (i == 0);
								if (flag) {
									cResult.miss = false;
									bool ret = buff.MeetsBuffCreateCondition(battleManager.GetRandomG(), c1, c2, skillTable.attrribute, cResult);
									flag = flag && ret;
								}
								if (flag){
									BuffFactory.GetInstance().AddBuffTo(c1, c2, buff, cResult, ar, turn, BuffTimeType.BeforeAction);
								}
							}
						} 

						int cDamage = 0;
						// DoublePhysical runs Attack twice with the flag set, using the arguments
						// 1 and 2. It then runs Attack once more with the flag cleared, using
						// whichever of the two returned the larger value; ties go to 1.
						if (cSkill.attrribute == (int)AttributeType.DoublePhysical) {
							int pAttack = c1.Attack(c2, cSkill, o, ar, cResult, lastHit, tempUsingMPDamage, true, 1);
							int mAttack = c1.Attack(c2, cSkill, o, ar, cResult, lastHit, tempUsingMPDamage, true, 2);
							if (pAttack >= mAttack) {
								cDamage = c1.Attack(c2, cSkill, o, ar, cResult, lastHit, tempUsingMPDamage, false, 1);
							} else {
								cDamage = c1.Attack(c2, cSkill, o, ar, cResult, lastHit, tempUsingMPDamage, false, 2);
							}
						} else {
							cDamage = c1.Attack(c2, cSkill, o, ar, cResult, lastHit, tempUsingMPDamage, false, -1);
						}
						// With DamageByDefOrResistence, the recorded damage is replaced by the
						// larger of the caster's own Resistence and Defence, whatever Attack
						// returned.
						if (GetBuff(BuffType.DamageByDefOrResistence) != null) {
							if (c1.cAttribute.value[CharAttrType.Resistence] > c1.cAttribute.value[CharAttrType.Defence]) {
								cResult.damage = c1.cAttribute.value[CharAttrType.Resistence];
							} else {
								cResult.damage = c1.cAttribute.value[CharAttrType.Defence];
							}
						}

					} else if (!c2.HasBuff(BuffType.Stone)) {
						// 进行治疗
						cResult.aniType = TargetAniType.Healed;
						if (cSkill.health_factor > 0) {
							int skillHealing = g.formula.GFormula.runIntFormula(ConstantData.Frm_Skill_Healing, cSkill.health_factor, c1.cAttribute.value[CharAttrType.Intelligent]);
							TempAttributeStruct healingChange = new TempAttributeStruct();
							healingChange.dataBase = skillHealing;
							healingChange.data = healingChange.dataBase;
							// Both boosts are per-thousand additions on the unboosted base.
							// Example: base 1000 with formula results 200 and 100 gives 1000 + 200
							// + 100 = 1300.
							healingChange.data += (int)((fix64)healingChange.dataBase * (fix64)g.formula.GFormula.runIntFormula(ConstantData.Frm_Skill_Healing_Effect, c1.cAttribute.value[CharAttrType.HealingBoost]) / (fix64)1000);
							healingChange.data += (int)((fix64)healingChange.dataBase * (fix64)g.formula.GFormula.runIntFormula(ConstantData.Frm_Healing_Effect, c2.cAttribute.value[CharAttrType.BeHealedBoost]) / (fix64)1000);

							foreach (Buff buff in buffList) {
								buff.DoBeforeHealAsHealer(c1.cAttribute, c2.cAttribute, healingChange, cResult, ar, turn);
							}

							// For each buff type on the healer, only the first in-effect buff runs
							// its hook. Keys are copied to a list first, so hooks may change the
							// dictionary.
							List<BuffType> buffTypeList = ToListUtil.ToList(c1.buffDicList.Keys);
							foreach (BuffType bType in buffTypeList) {
								List<Buff> bufflist = c1.GetBuffListInEffect(c1.buffDicList[bType]);
								Buff buff = null;
								if (bufflist.Count > 0) {
									buff = bufflist[0];
								}
								if (buff == null) {
									continue;
								}
								buff.DoBeforeHealAsHealer(c1.cAttribute, c2.cAttribute, healingChange, cResult, ar, turn);
							}

							buffTypeList = ToListUtil.ToList(c2.buffDicList.Keys);
							foreach (BuffType bType in buffTypeList) {
								List<Buff> bufflist = c2.GetBuffListInEffect(c2.buffDicList[bType]);
								Buff buff = null;
								if (bufflist.Count > 0) {
									buff = bufflist[0];
								}
								if (buff == null) {
									continue;
								}
								buff.DoBeforeHealAsReceiver(c1.cAttribute, c2.cAttribute, healingChange, cResult, ar, turn);
							}

							// healingChange.data is overwritten with the amount actually healed,
							// so the after-heal hooks see the real value and not the requested
							// one.
							int realHealValue = c1.Heal(c2, healingChange.data, ar, cResult, turn);
							cResult.damage = realHealValue;
							if (cResult.debugInfo != null) {
								cResult.debugInfo.heal = realHealValue;
							}
							healingChange.data = realHealValue;

							foreach (Buff buff in buffList) {
								buff.DoAfterHealAsHealer(c1.cAttribute, c2.cAttribute, healingChange, cResult, ar, turn);
							}

							foreach (Dictionary<int, BuffSignData> buffSignDataHash in c2.cAttribute.buffSignDataHash.Values) {
								foreach (BuffSignData buffSignData in buffSignDataHash.Values) {
									buffSignData.sourceBuff.DoBuffSignDataHealAsHealingReceiver(c1.cAttribute, c2.cAttribute, healingChange, cResult, ar, turn);
								}
							}
						}

					}
					cResult.isDead = c2.IsDead;
					cResult.hp = c2.cAttribute.HP;
					cResult.mp = c2.cAttribute.MP;
					cResult.skillType = sID;
					otResult.chResultList.Add(cResult);
				}
				// A hit that produced no character results is removed from the list entirely.
				// Later steps filter by each result's time field.
				if (otResult.chResultList.Count == 0) {
					Debug.Log("本次连击" + i + "没有影响任何角色， 删除");
					ar.oneTimeResultList.Remove(otResult);
				} else {
					endTime = i;
					if (GetTargetChooseType() == TargetChooseType.EnemySingleAnotherAttackLowestHPAfterKill) {
						// Predicts death from the accumulated unsettled damage against current HP.
						// A kill ends the span early so the next hit can retarget.
						if (IsStimulatedDamageMakeDead(ar, startTime, endTime, c2List[0].PosID)) {
							lastHit = true;
						}
					}
					// Athena orders never settle here; their damage is left for a later
					// ReleaseSkillDoDamage call.
					if (o.orderType == OrderType.Athena) {
						lastHit = false;
					}
					if (lastHit) {
						// DoRealDamage can move endTime: earlier when guard hits kill the guard,
						// or later when guard hits add result slots. The loop index jumps to it
						// and the next span starts just after.
						endTime = DoRealDamage(c1, ar, turn, o, criticalHitTargets, times, startTime, endTime, c2List);
						i = endTime;
						startTime = endTime + 1;
					}
				}
			}

			// Only normal attacks that deal damage regain the flat MP amount from the
			// mana-on-attack formula.
			if (o.orderType == OrderType.NormalAttack) {
				if (cSkill.damage > 0) {
					int manaAmount = g.formula.GFormula.runIntFormula(ConstantData.Frm_Mana_Rev_On_Attack);
					c1.RecoverMP(manaAmount);
				}
			}

			// Slots whose cType is None are skipped. Any other character at or below 0 HP,
			// including one hurt by a buff effect, is marked dead.
			foreach (Character c in battleManager.GetCharacterList()) {
				if (c.cType == CharacterType.None) {
					continue;
				}
				if (c.cAttribute.HP <= 0) {
					c.IsDead = true;
				}
			}
			// 重置连击死亡记录
			battleManager.battleQuestBonus.ResetDeathBlowAttackNumbers();
			// 给角色结果注入isDead信息,方便以后可以重置为正常动作
			foreach (OneTimeResult ot in ar.oneTimeResultList) {
				foreach (CharacterResult cResult in ot.chResultList) {
					if (battleManager.GetCharacter(cResult.receiverID).IsDead) {
						cResult.isDead = true;
						// 计算连击
						battleManager.battleQuestBonus.CalculatorDeathBlow(cResult);
					}
				}
			}
		}

		// 此函数只用于在显示技能施放特写期间造成连击的伤害， 注意此函数没有连击数的输入参数
		public void ReleaseSkillDoDamage(Character c1, Order o, Turn turn) {
			// Settles every hit recorded in o.ar in one call, covering the whole index range, with
			// an empty critical list, times 0 and no target list. It does nothing when the order
			// has no result or no hit list.
			ActionResult ar = o.ar;
			if (ar == null) {
				return;
			}
			if (ar.oneTimeResultList == null) {
				return;
			}
			DoRealDamage(c1, ar, turn, o, new List<int>(), 0, 0, ar.oneTimeResultList.Count - 1, null);
			foreach (Character c in battleManager.GetCharacterList()) {
				if (c.cType == CharacterType.None) {
					continue;
				}
				if (c.cAttribute.HP <= 0) {
					c.IsDead = true;
				}
			}
			// 给角色结果注入isDead信息,方便以后可以重置为正常动作
			foreach (OneTimeResult ot in ar.oneTimeResultList) {
				foreach (CharacterResult cResult in ot.chResultList) {
					if (battleManager.GetCharacter(cResult.receiverID).IsDead) {
						cResult.isDead = true;
					}
				}
			}
		}

		// 判断是不是有技能是一击必杀的主因伤害
		protected bool IsStimulatedDamageMakeDead(ActionResult ar, int fromTimes, int toTimes, int posID) {
			// Adds up the damage on posID's results inside the time window, result by result, and
			// returns true as soon as the running sum reaches the target's current HP. This works
			// because HP has not been reduced yet. Example: HP 500 and hits of 200, 200 and 150
			// return true on the third.
			int stimulatedDamage = 0;
			foreach (OneTimeResult ot in ar.oneTimeResultList) {
				if (ot.time < fromTimes || ot.time > toTimes) {
					continue;
				}
				foreach (CharacterResult cResult1 in ot.chResultList) {
					if (cResult1.receiverID != posID) {
						continue;
					}
					stimulatedDamage += cResult1.damage;
					if (stimulatedDamage >= battleManager.GetCharacter(cResult1.receiverID).cAttribute.HP) {
						return true;
					}
				}
			}
			return false;
		}

		// 结算伤害
		protected int DoRealDamage(Character c1, ActionResult ar, Turn turn, Order o, List<int> criticalHitTargets, int times, int fromTimes, int toTimes, List<Character> c2List) {
			// Settles hits with times from fromTimes to toTimes in four passes: sum Beaten damage
			// per position; run the lethal-damage shield and guard interception; split damage with
			// a same-row ally; apply HP loss with PreDeadProcess. Hits at toTimes also run the
			// skill, event and shared-damage effects. Returns the possibly moved last settled
			// time.
			int endTime = toTimes;
			// Indexed by receiverID, which assumes positions 0 to 11 across both sides.
			int[] cDamage = new int[12];
			foreach (OneTimeResult ot in ar.oneTimeResultList) {
				if (ot.time < fromTimes || ot.time > toTimes) {
					continue;
				}
				foreach (CharacterResult cResult1 in ot.chResultList) {
					if (cResult1.aniType == TargetAniType.Beaten) {
						cDamage[cResult1.receiverID] += cResult1.damage;
					}
				}
			}
			List<int> guardReceipts = new List<int>();
			// Shield and guard interception is skipped entirely when the order already carries an
			// athenaAttackGuardPos.
			if (o.athenaAttackGuardPos == -1) {
				for (int i = 0; i < 12; i++) { // 基于总的伤害处理伤害前置buff
					List<CharacterResult> crList = ar.GetCRListByPos(i, fromTimes, toTimes);
					if (crList.Count <= 0) {
						continue;
					}
					Character c = battleManager.GetCharacter(i);
					if (c.HasBuff(BuffType.HolyShield)) {
						continue;
					}
					// A MagicShield fires once per buff (alreadyTriggered) when the summed damage
					// reaches HP plus the Shield attribute.
					if (cDamage[i] >= c.cAttribute.HP + c.cAttribute.value[CharAttrType.Shield]) {
						Buff b = c.GetBuff(BuffType.MagicShield);
						if (b != null && b.alreadyTriggered == false) {
							B79ProtectShield shield = b.CreatePassiveGeneratedBuff(1) as B79ProtectShield;
							shield.buffCreator = c1;
							shield.buffReceiver = c;
							// The shield amount comes from the attacker c1's MP and MaxHP:
							// (buffRangeValue + MP / buffPercentValue) * MaxHP / 100. Example: 10,
							// MP 200, percent 20 and MaxHP 5000 give 20 * 5000 / 100 = 1000.
							int shieldValue = (int)(((fix64)shield.buffRangeValue + (fix64)c1.cAttribute.MP / (fix64)shield.buffPercentValue) * (fix64)c1.cAttribute.value[CharAttrType.MaxHP] / (fix64)100);
							shield.buffRangeValue = shieldValue;
							shield.SetTriggerType();
							bool protectAlliesFromKill = false;
							if (c.cAttribute.HP + c.cAttribute.value[CharAttrType.Shield] + shieldValue > cDamage[i]) {
								protectAlliesFromKill = true;
							}

							BuffFactory.GetInstance().AddBuffTo(shield.buffCreator, shield.buffReceiver, shield, crList[0], ar, null, BuffTimeType.BeforeAction);
							b.CreateAndSendSimpleDoBuffResult(ar, turn, crList[crList.Count - 1]);
							b.alreadyTriggered = true;
							// When the new shield is enough to survive, the guard check for this
							// position is skipped.
							if (protectAlliesFromKill) {
								continue;
							}
						}
					}
					if (cDamage[i] <= 0) {
						continue;
					}
					bool guardLastTime = true;
					Buff guardBuff = c.GetGuardBuffWhoIsQualified(ar);
					if (guardBuff != null) {
						int guadRate = battleManager.GetRandomG().nextInt(0, 100);
						// A guard buffPercentValue of 0 means the guard always steps in. Otherwise
						// the roll must be below it.
						if (guardBuff.buffPercentValue == 0 || (guardBuff.buffPercentValue != 0 && guadRate < guardBuff.buffPercentValue)) {
							foreach (CharacterResult cr in crList) {
								if (cr.whichTime >= fromTimes && cr.whichTime <= toTimes) {
									cr.damage = 0;
									cr.isGuarded = true;
								}
							}
							// A guard that already fired earlier does not send its announcement
							// result again on the first intercepted hit.
							if (guardBuff.alreadyTriggered == true) {
								guardLastTime = false;
							}
							ar.guardOrGuardedThisAction.Add(c.PosID);
							ar.guardOrGuardedThisAction.Add(guardBuff.buffCreator.PosID);
							guardBuff.alreadyTriggered = true;
							(guardBuff as P1020Guard).lastGuardPos = c.PosID;
							(guardBuff as P1020Guard).triggerAR = ar;
							guardReceipts.Add(guardBuff.buffCreator.PosID);
							// The guard creator takes a recomputed Attack for every hit in the
							// window, or for all remaining hits of the skill with the lowest-HP
							// follow-up type. The protected character's results are zeroed and
							// marked isGuarded.
							int guardTimes = toTimes;
							if (GetTargetChooseType() == TargetChooseType.EnemySingleAnotherAttackLowestHPAfterKill) {
								guardTimes = times - 1;
							}
							for (int midTime = fromTimes; midTime <= guardTimes; midTime++) {
								CharacterResult cr = new CharacterResult();
								cr.whichTime = midTime;
								cr.receiverID = guardBuff.buffCreator.PosID;
								cr.skillType = this.sID;
								cr.guardPos = c.PosID;
								bool lastHit = (midTime == guardTimes) || bFindTargetEveryTime;
								cr.damage = c1.Attack(guardBuff.buffCreator, skillTable, o, ar, cr, lastHit, 0, false, -1);
								cr.aniType = TargetAniType.Beaten;
								if (midTime == fromTimes) {
									if (guardLastTime) {
										guardBuff.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
									}
								}

								// If the guard's hits go beyond the recorded hit list, a new hit
								// slot is added with a zero-damage Beaten placeholder for the
								// protected character. Lookup by index assumes list index equals
								// hit time.
								if (midTime >= ar.oneTimeResultList.Count) {
									OneTimeResult addOtr = new OneTimeResult(ar.characterID, ar.skill.sID);
									addOtr.time = midTime;
									ar.oneTimeResultList.Add(addOtr);
									endTime = midTime;

									CharacterResult guardCr = new CharacterResult();
									guardCr.whichTime = midTime;
									guardCr.receiverID = c.PosID;
									guardCr.skillType = this.sID;
									guardCr.damage = 0;
									guardCr.aniType = TargetAniType.Beaten;
									ar.oneTimeResultList[midTime].chResultList.Add(guardCr);
								}
								
								ar.oneTimeResultList[midTime].chResultList.Add(cr);
								// Once the guard's accumulated damage would kill the guard, the
								// window ends at that hit and every later hit result is removed.
								if (IsStimulatedDamageMakeDead(ar, fromTimes, midTime, cr.receiverID)) {
									endTime = midTime;
									toTimes = endTime;
									for (int k = ar.oneTimeResultList.Count - 1; k >= 0; k--) {
										if (ar.oneTimeResultList[k].time > endTime) {
											ar.oneTimeResultList.Remove(ar.oneTimeResultList[k]);
										}
									}
									break;
								}
							}
						}
					}
				}
			}
			List<DoBuffResult> buffResultAfterHitSecondList = new List<DoBuffResult>();
			foreach (OneTimeResult ot in ar.oneTimeResultList) {
				if (ot.time < fromTimes || ot.time > toTimes) {
					continue;
				}
				for (int i = ot.chResultList.Count - 1; i >= 0; i--) {
					CharacterResult cr = ot.chResultList[i];
					if (cr.miss || cr.aniType != TargetAniType.Beaten) {// 只有被击中， 而且不是闪避才需要运行下面的代码
						continue;
					}
					Character c = battleManager.GetCharacter(cr.receiverID);
					if (c.HasBuff(BuffType.HolyShield)) {
						continue;
					}
					Buff shareDamageWithSameRowAlly = c.GetTheSameRowAllyBuff(BuffType.ShareDamageWithSameRowAlly);
					if (shareDamageWithSameRowAlly != null) {
						// Example: damage 1000 with buffRangeValue 30 moves 300 away, leaving 700.
						// With y 50 the ally receives 150, which is dealt during the last-hit step
						// below.
						int damageToShare = MathHelper.Percentage(cr.damage, shareDamageWithSameRowAlly.buffRangeValue);
						cr.damage -= damageToShare;
						damageToShare -= MathHelper.Percentage(damageToShare, shareDamageWithSameRowAlly.y); // 被分担的人受到的伤害也可以减少
						buffResultAfterHitSecondList.Add(shareDamageWithSameRowAlly.CreateDoBuffResult(shareDamageWithSameRowAlly.buffReceiver, shareDamageWithSameRowAlly.buffReceiver, damageToShare, cr, false));
					}
				}
			}
			int times1 = 0;
			int otListCount = ar.oneTimeResultList.Count;
			foreach (OneTimeResult ot in ar.oneTimeResultList) {
				if (ot.time < fromTimes || ot.time > toTimes) {
					continue;
				}
				foreach (CharacterResult cr in ot.chResultList) {
					// When a settled hit is not a miss, DamageHP runs and then PreDeadProcess with
					// lastHit forced true. Stone counts every hit but only adds damage while
					// beatenTimes is at most x_value.
					bool lastHit = (ot.time == toTimes) || (times1 == (otListCount - 1));
					Character c2 = battleManager.GetCharacter(cr.receiverID);
					if (cr.aniType == TargetAniType.Beaten) {
						if (o.athenaAttackGuardPos != -1) {
							cr.guardPos = o.athenaAttackGuardPos;
						}
						if (!cr.miss) {
							c1.DamageHP(c2, cr.damage, ar, cr, turn, (AttributeType)cr.attribute);
							PreDeadProcess(c1, c2, true, o, turn, ar, cr, c1.skillManager);
							cr.hp = c2.cAttribute.HP;
							cr.mp = c2.cAttribute.MP;
							if (c2.HasBuff(BuffType.Stone)) {
								B36Stone s = c2.GetBuff(BuffType.Stone) as B36Stone;
								if (s.beatenTimes <= s.x_value) {
									s.beatenDamages += cr.damage;
								}
								s.beatenTimes++;
							}
						}
					}
				}
				// Only results at the final time of the window run the skill buffs, event buffs
				// and damage-share payouts. Guarded results skip the skill buffs.
				if (ot.time == toTimes) { // 为了群攻的伤害飘字刷新没有移到最后一击， 放在这里执行
					foreach (CharacterResult cr in ot.chResultList) {
						Character c2 = battleManager.GetCharacter(cr.receiverID);
						if (this.sID != SkillID.TransformGod && !cr.isGuarded) {
							ProcessSkillBuffs(c1, c2, ar, cr, turn, o, true);
						}
						ProcessEventBuffs(cr.damage, c1, c2, ar, cr, turn, true, criticalHitTargets);
						if (buffResultAfterHitSecondList.Count > 0) {
							foreach (DoBuffResult buffResult in buffResultAfterHitSecondList) {
								if (buffResult.cr == cr) {
									c1.BuffAttack(buffResult.buff.buffReceiver, buffResult.resultValue, ar, turn, (AttributeType)cr.attribute);
									ar.buffResultAfterHitList.Add(buffResult);
									DoBuffResult buffResultSpecial = buffResult.buff.CreateDoBuffResult(buffResult.buff.buffReceiver, buffResult.buff.buffReceiver, buffResult.resultValue, cr, true);
									buffResultSpecial.buff.buffTipApp = "-" + buffResult.resultValue;
									buffResultSpecial.isDead = buffResult.buff.buffReceiver.IsDead;
									ar.buffResultAfterHitList.Add(buffResultSpecial);
								}
							}
						}
					}
				}
				times1++;
			}
			return endTime;
		}

		// 1. 攻击前设置状态， 会使得攻击前的技能特效播放时就拥有buff状态
		// 2. 攻击后设置状态， 会使得攻击后播放的技能特效播放时就拥有buff状态
		protected void ProcessSkillBuffs(Character c1, Character c2, ActionResult ar, CharacterResult cr, Turn turn, Order o, bool trigger) { // 由技能触发的buff, 与进攻有关
			// Each skill buff must pass its create condition. During an Athena guard action only
			// AttackNow may still apply. A buff whose sound entry has hitted 1 marks the result as
			// debuffHit.
			foreach (Buff buff in buffList) {
				bool buffTrigger = trigger;
				if (buffTrigger) {
					bool ret = buff.MeetsBuffCreateCondition(battleManager.GetRandomG(), c1, c2, skillTable.attrribute, cr);
					buffTrigger = buffTrigger && ret;
				}
				if (o.athenaAttackGuardPos != -1 && buff.buffType != BuffType.AttackNow) {
					buffTrigger = false;
				}
				if (buffTrigger) {
					BuffFactory.GetInstance().AddBuffTo(c1, c2, buff, cr, ar, turn, BuffTimeType.AfterAction);
					var se = SkillSoundReader.GetInstance().GetTable(SkillSoundReader.GetInstance().GetBuffEffectKey(buff));
					if (se != null) {
						if (se.hitted == 1) {
							if (cr != null) {
								cr.debuffHit = true;	
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Beaten results drive drain, MP regain, dodge hooks, be-hit hooks, stone burst, thorns,
		/// kill recovery, hit and kill hooks on the attacker, and ally-death hooks. Any other
		/// result is a support effect, which only runs the caster's DoMagicOnAllies for a same-team
		/// target. Throughout, a hook fires when nextInt(0, 100) is below buff.rate or when rate is
		/// 0.
		/// </summary>
		protected void ProcessEventBuffs(int damage, Character c1, Character c2, ActionResult ar, CharacterResult cr, Turn turn, bool lastHit, List<int> criticalHitTargets) {
			if (cr.aniType == TargetAniType.Beaten) {
				if (damage > 0) {
					if (c1.cAttribute.value[CharAttrType.DrainHP] > 0) { //吸血
						// Drain heals the attacker by damage times the drain formula per thousand,
						// done in long. Example: 2000 damage with a formula result of 150 heals
						// 300.
						int rate = (int)((long)damage * (long)g.formula.GFormula.runIntFormula(ConstantData.Frm_Drain, c1.cAttribute.value[CharAttrType.DrainHP]) / 1000L);
						c1.Heal(c1, rate, ar, cr, turn);
						Buff drain = BuffFactory.GetInstance().CreateBuff(BuffType.DrainHPByDamagePercent);
						drain.SetTriggerType();
						drain.buffCreator = c1;
						drain.buffReceiver = c1;
						drain.resultValue = rate;
						drain.buffTipApp = "+" + rate;
						DoBuffResult drainBuffResult = drain.CreateDoBuffResult(drain.buffCreator, drain.buffReceiver, drain.resultValue, cr, true);
						ar.buffResultAfterHitList.Add(drainBuffResult);
					}
				}
				// The target's MP regain uses the damage it took across the whole action, as a
				// percent of MaxHP. Example: 1200 of 6000 is 20. The flag array is shared with the
				// attacker's crit regain below, one entry per position.
				if (!ar.recoveredMpThisAction[c2.PosID]) { // 每次行动只能回复一次
					int totalDamageDoneByOthers = 0;
					foreach (OneTimeResult otr in ar.oneTimeResultList) {
						foreach (CharacterResult crs in otr.chResultList) {
							if (crs.receiverID == c2.PosID) {
								totalDamageDoneByOthers += crs.damage;
							}
						}
					}
					if (totalDamageDoneByOthers > 0) {
						int percent = totalDamageDoneByOthers * 100 / c2.cAttribute.value[CharAttrType.MaxHP];
						int manaAmount = g.formula.GFormula.runIntFormula(ConstantData.Frm_Mana_Rev_On_Hit, percent);
						c2.RecoverMP(manaAmount);
					}
					ar.recoveredMpThisAction[c2.PosID] = true;
				}

				if (turn.GetCurrentOrder().orderType == OrderType.NormalAttack) {
					if (cr.isCriticalHit) {
						if (!ar.recoveredMpThisAction[c1.PosID]) {
							c1.RecoverMP(g.formula.GFormula.runIntFormula(ConstantData.Frm_Crit_Mana_Rev));
							ar.recoveredMpThisAction[c1.PosID] = true;
						}
					}
				}

				if (lastHit) {
					if (c2.cAttribute.HP <= 0 ) {
						c1.RecoverMP(g.formula.GFormula.runIntFormula(ConstantData.Frm_Mana_Rev_On_Defeat));
					}
				}

				// On a miss, the first in-effect buff of each of the target's types gets its dodge
				// hook, with attacker and target set on the buff first.
				if (cr.miss) {
					List<BuffType> buffTypeList = ToListUtil.ToList(c2.buffDicList.Keys);
					foreach (BuffType bType in buffTypeList) {
						// first 我总是取出buff列表里面的第一个数据， buff序列前端是必须优先处理的buff
						// 0级的buff列表里面没有数据, 但是是技能产生的，不是放置的， 所以还是不能被取出来使用
						List<Buff> bufflist = c2.GetBuffListInEffect(c2.buffDicList[bType]);
						Buff buff = null;
						if (bufflist.Count > 0) {
							buff = bufflist[0];
						}
						if (buff == null) {
							continue;
						}
						buff.whoIsAttacking = c1;
						buff.whoIsAttacked = c2;
						int rndRate = battleManager.GetRandomG().nextInt(0, 100);
						if (rndRate < buff.rate || buff.rate == 0) {
							buff.DoWhenDodge(cr, ar, turn);
						}
					}
				}

				// Stays true only if every result for this receiver in the whole action is a miss.
				// That gates the stone burst and all hit-only hooks below.
				bool noFurtherHitOrMiss = true;
				foreach (OneTimeResult ot in ar.oneTimeResultList) {
					foreach (CharacterResult cr1 in ot.chResultList) {
						if (cr1.receiverID == cr.receiverID) {
							if ((cr1.miss == false)) {
								noFurtherHitOrMiss = false;
							}
						}
					}
				}
			
				if (lastHit) { // 处理复仇产生的免疫buff, 要求统一受击时处理
					// Permanent buffs run on normal attacks only if the attacker cannot see
					// through or has passives off, the target has passives on, and the target is
					// not Stone. Sleep, SleepNightmare and Curse always run. Non-permanent buffs
					// run on normal attacks.
					bool canPlayPassiveSkill = (c1.cAttribute.CanSeeThrough == false || c1.passiveSkillEnabled == false) && c2.passiveSkillEnabled && !c2.HasBuff(BuffType.Stone);
					List<BuffType> buffTypeList = ToListUtil.ToList(c2.buffDicList.Keys);
					foreach (BuffType bType in buffTypeList) {
						List<Buff> bufflist = c2.GetBuffListInEffect(c2.buffDicList[bType]);
						Buff buff = null;
						if (bufflist.Count > 0) {
							buff = bufflist[0];
						}
						if (buff == null) {
							continue;
						}
						bool trigger = false;
						// 虽然是可以触发复仇时间的那个技能产生的buff, 只有在睡眠的时候才会被触发， 其他状态则不触发
						// 睡梦噬魂目标产生的睡梦里restore damage
						// 睡梦噬魂目标产生的睡眠状态
						// Curse目标从诅咒产生的睡梦里重复拿到restore damage
						if (buff.buffType == BuffType.Sleep || buff.buffType == BuffType.SleepNightmare  || buff.buffType == BuffType.Curse) {
							trigger = true;
						} else if (turn.GetCurrentOrder().orderType == OrderType.NormalAttack) {
							if (buff.isPermernent) {
								if (canPlayPassiveSkill) {
									trigger = true;
								}
							} else {
								trigger = true;
							}
						}
						if (trigger) {
							buff.whoIsAttacking = c1;
							buff.whoIsAttacked = c2;
							int rndRate = battleManager.GetRandomG().nextInt(0, 100);
							if (rndRate < buff.rate || buff.rate == 0) {
								buff.DoWhenBeHitNoMatterMissOrNot(cr, ar, turn);
							}
						}
					}
				}
				if (!noFurtherHitOrMiss) {
					B36Stone s = c2.GetBuff(BuffType.Stone) as B36Stone;
					// Once beatenTimes reaches x_value, the gathered damage is scaled to
					// buffPercentValue percent and dealt to the stoned character, and the Stone
					// buff is removed.
					if (s != null && s.beatenTimes >= s.x_value) {
						s.beatenDamages = MathHelper.Percentage(s.beatenDamages, s.buffPercentValue); 
						c1.BuffAttack(c2, s.beatenDamages, ar, turn, AttributeType.Buff);
						DoBuffResult doBuffResult = s.CreateDoBuffResult(c2, c2, s.beatenDamages, cr, true);
						doBuffResult.isDead = c2.IsDead;
						doBuffResult.buff.buffTipApp = "-" + s.beatenDamages;
						ar.buffResultAfterHitList.Add(doBuffResult);
						c2.RemoveBuff(s, ar, cr, turn);
					}
					if (lastHit) {// 处理痛苦转移等phase 2 产生的buff， 要求统一受击时处理
						bool canPlayPassiveSkill = (c1.cAttribute.CanSeeThrough == false || c1.passiveSkillEnabled == false) && c2.passiveSkillEnabled && !c2.HasBuff(BuffType.Stone);
						List<BuffType> buffTypeList = ToListUtil.ToList(c2.buffDicList.Keys);
						foreach (BuffType bType in buffTypeList) {
							List<Buff> bufflist = c2.GetBuffListInEffect(c2.buffDicList[bType]);
							Buff buff = null;
							if (bufflist.Count > 0) {
								buff = bufflist[0];
							}
							if (buff == null) {
								continue;
							}
							bool trigger = false;
							if (buff.buffType == BuffType.Sleep || buff.buffType == BuffType.SleepNightmare || buff.buffType == BuffType.Curse) {
								trigger = true;
							} else if (turn.GetCurrentOrder().orderType == OrderType.NormalAttack) {
								if (buff.isPermernent) {
									if (canPlayPassiveSkill) {
										trigger = true;
									}
								} else {
									trigger = true;
								}
							}
							if (trigger) {
								buff.whoIsAttacking = c1;
								buff.whoIsAttacked = c2;
								int rndRate = battleManager.GetRandomG().nextInt(0, 100);
								if (rndRate < buff.rate || buff.rate == 0) {
									buff.DoWhenBeHit(cr, ar, turn);
								}
								if (c2.IsDead) {
									rndRate = battleManager.GetRandomG().nextInt(0, 100);
									if (rndRate < buff.rate || buff.rate == 0) {
										buff.DoWhenBeKilled(cr, ar, turn);
									}
								}
							}
						}
						if (c2.cAttribute.value[CharAttrType.Thorn] > 0) {
							// Thorns reflect the target's damage from the whole action times the
							// thorn formula per thousand. This applies only for Physical or raw
							// attribute 5.
							if (cr.attribute == (int)AttributeType.Physical || cr.attribute == 5) {
								//反伤的伤害应当来自于所有receiver为自己，对象是敌人（反伤）的伤害总合
								int damageSum = 0;
								foreach (OneTimeResult ot in ar.oneTimeResultList) {
									foreach (CharacterResult crs in ot.chResultList) {
										if (crs.receiverID == cr.receiverID) {
											damageSum += crs.damage;
										}
									}
								}
								int thornDamage = (int)((long)damageSum * (long)g.formula.GFormula.runIntFormula(ConstantData.Frm_Thorns_Damage, c2.cAttribute.value[CharAttrType.Thorn]) / 1000L);
								c2.BuffAttack(c1, thornDamage, ar, turn, AttributeType.Buff);
								Buff thorn = BuffFactory.GetInstance().CreateBuff(BuffType.ThornHurtTarget); 
								thorn.SetTriggerType();
								thorn.buffCreator = c2;
								thorn.buffReceiver = c1;
								thorn.resultValue = thornDamage;
								DoBuffResult thornBuffResult = thorn.CreateDoBuffResult(c1, c1, thornDamage, cr, true);
								thornBuffResult.buff.buffTipApp = "-" + thornDamage;
								thornBuffResult.isDead = c1.IsDead;
								ar.buffResultAfterHitList.Add(thornBuffResult);
							}
						}
						int killRecovery = c1.cAttribute.value[CharAttrType.KillRecovery];
						if (killRecovery > 0 && c2.IsDead) {
							int realHealValue = c1.Heal(c1, killRecovery, ar, cr, turn);
							Buff b = BuffFactory.GetInstance().CreateBuff(BuffType.RecoverHPMPWhenMakeAnKilling);
							b.SetTriggerType();
							b.buffCreator = c1;
							b.buffReceiver = c1;
							b.resultValue = realHealValue;
							b.buffTipApp = "+" + realHealValue;
							DoBuffResult drainBuffResult = b.CreateDoBuffResult(b.buffCreator, b.buffReceiver, b.resultValue, cr, true);
							ar.buffResultAfterHitList.Add(drainBuffResult);
						}
						
						// Attacker hit and kill hooks run only on normal attacks, when the target
						// cannot see through or has passives off and the attacker has passives on
						// and is not Stone.
						if (c2.cAttribute.CanSeeThrough == false || c2.passiveSkillEnabled == false) {
							if (lastHit && c1.passiveSkillEnabled && !c1.HasBuff(BuffType.Stone)) {
								List<BuffType> buffTypeList1 = ToListUtil.ToList(c1.buffDicList.Keys);
								foreach (BuffType bType in buffTypeList1) {
									List<Buff> bufflist = c1.GetBuffListInEffect(c1.buffDicList[bType]);
									Buff buff = null;
									if (bufflist.Count > 0) {
										buff = bufflist[0];
									}
									if (buff == null) {
										continue;
									}
									if (turn.GetCurrentOrder().orderType == OrderType.NormalAttack) {
										buff.whoIsAttacking = c1;
										buff.whoIsAttacked = c2;
										int rndRate = battleManager.GetRandomG().nextInt(0, 100);
										if (rndRate < buff.rate || buff.rate == 0) {
											buff.DoWhenHitSomeone(cr, ar, turn);
										}
										if (buff.triggerType == BuffTriggerType.WhenKillSomeOne) { //259吸魂术， 进攻对手，吸收对手的MP
											if (c2.IsDead) {
												rndRate = battleManager.GetRandomG().nextInt(0, 100);
												if (rndRate < buff.rate || buff.rate == 0) {
													buff.whoIsAttacking = c1;
													buff.whoIsAttacked = c2;
													buff.DoWhenKillSomeone(cr, ar, turn);
												}
											}
										}
									}
								}
							}
						}
					
						// When the target died, every other living-passive, non-Stone teammate
						// gets DoWhenAlliesBeKilled on the first in-effect buff of each type.
						if (c2.IsDead) {
							List<Character> cList1 = battleManager.GetCharacterList();
							foreach (Character c in cList1) {
								if (c.IsSameTeam(c2)) {
									bool canPlayPassiveSkill1 = c.passiveSkillEnabled && !c.HasBuff(BuffType.Stone);
									if (canPlayPassiveSkill1 && c.PosID != c2.PosID) {
										List<BuffType> buffTypeList1 = ToListUtil.ToList(c.buffDicList.Keys);
										foreach (BuffType bType in buffTypeList1) {
											List<Buff> bufflist = c.GetBuffListInEffect(c.buffDicList[bType]);
											Buff buff = null;
											if (bufflist.Count > 0) {
												buff = bufflist[0];
											}
											if (buff == null) {
												continue;
											}
											int rndRate = battleManager.GetRandomG().nextInt(0, 100);
											if (rndRate < buff.rate || buff.rate == 0) {
												buff.whoIsAttacking = c1;
												buff.whoIsAttacked = c2;
												buff.DoWhenAlliesBeKilled(cr, ar, turn);
											}
										}
									}
								}
							}
						}
					}
				}
			} else {
				if (c2.IsSameTeam(c1)) { // 相同队伍才会有加buff的效果
					List<BuffType> buffTypeList = ToListUtil.ToList(c1.buffDicList.Keys);
					foreach (BuffType bType in buffTypeList) {
						List<Buff> bufflist = c1.GetBuffListInEffect(c1.buffDicList[bType]);
						Buff buff = null;
						if (bufflist.Count > 0) {
							buff = bufflist[0];
						}
						if (buff == null) {
							continue;
						}
						buff.whoIsAttacking = c1;
						buff.whoIsAttacked = c2;
						buff.DoMagicOnAllies(cr, ar, turn);
					}
				}
			}
		}

		public string GetRange() {
			return skillTable.range;
		}
		public List<int> GetStrongShieldTargets() {
			return strongShield;
		}

		/// <summary>
		/// Searches the opposing side: positions 6 to 11 for casters below 6, otherwise 0 to 5. The
		/// first three slots of a side sit in front of the next three, as the i + 3 shielding below
		/// shows. Dead or stoned characters are never returned.
		/// </summary>
		public List<int> GetTargetByRange(int charID) {
			int startPos = charID < 6 ? 6 : 0;
			int limitPos = charID < 6 ? 2 : 8;
			List<int> targets = new List<int>();
			for (int i = startPos; i < startPos + 6; i++) {
				// While battleManager.IsAnyFrontRowAllDead(startPos) is false, range "S" stops
				// after the first three slots. Range "M" does the same only for casters above
				// limitPos. Example: caster 4 has start 6 and limit 2, so "M" keeps 6 to 8.
				if (!battleManager.IsAnyFrontRowAllDead(startPos)) {
					if (skillTable.range.Equals("S") && i > startPos + 2) {
						break;
					}
					if (skillTable.range.Equals("M") && charID > limitPos && i > startPos + 2) {
						break;
					}
				}
				if (!battleManager.GetCharacter(i).IsDeadOrStone()) {
					targets.Add(i);
				}
			}
			strongShield.Clear();
			Character c = battleManager.GetCharacter(charID);
			// Unless the caster can see through, single-target skills cannot pick a back slot
			// whose front slot holds a living strong-shield holder. Those slots go into
			// strongShield instead.
			if (c.cAttribute.CanSeeThrough == false) {
				for (int i = startPos; i < startPos + 3; i++) {
					Character cs = battleManager.GetCharacter(i);
					if (cs != null && !cs.IsDeadOrStone()) {
						if (cs.cAttribute.HasStrongShield) {
							if (IsSingle()) {
								if (targets.Contains(i + 3)) {
									targets.Remove(i + 3);
									strongShield.Add(i + 3);
								}
							}
						}
					}
				}
			}
			// A living misleader that is in range becomes the only target.
			if (c.misLeadPos != -1 && !battleManager.GetCharacter(c.misLeadPos).IsDead && targets.Contains(c.misLeadPos)) {
				targets.Clear();
				targets.Add(c.misLeadPos);
			}
			return targets;
		}

		public virtual List<int> GetTargetsManually(int targetID, int charID) {
			List<int> targets = new List<int>();
			targets.Add(targetID);
			return targets;
		}

		/// <summary>
		/// Picks one target from the selectable set using the ai_tag rules, with enemy-controlled
		/// casters on the smaller rule set. Returns null instead of an empty list when nothing can
		/// be chosen.
		/// </summary>
		public virtual List<int> GetTargets(int charID) {
			int target = -1;
			List<int> targets = GetAllTargetsThatCouldBeSelected(charID);
			Character c = battleManager.GetCharacter(charID);
			if (targets.Count > 0) {
				if (c.IsEnemy()) {
					target = GetTargetByEnemyOrderAILogic(c, targets);
				} else {
					target = GetTargetByOrderAILogic(c, targets);
				}
			}
			if (target == -1) {
				return null;
			}
			List<int> listTarget = new List<int>();
			listTarget.Add(target);
			return listTarget;
		}

		public bool IsSingle() {
			return (GetTargetChooseType() == TargetChooseType.EnemySingle || GetTargetChooseType() == TargetChooseType.EnemySelectOneRandomOne);
		}

		/// <summary>
		/// Always uses the player-side ai_tag picker, whatever side the caster is on, and returns
		/// null when nothing qualifies.
		/// </summary>
		public virtual List<int> GetMinHpEnemy(int charID) {
			int target = -1;
			List<int> targets = GetAllTargetsThatCouldBeSelected(charID);
			Character c = battleManager.GetCharacter(charID);
			if (targets.Count > 0) {
				target = GetTargetByOrderAILogic(c, targets);
			}
			if (target == -1) {
				return null;
			}
			List<int> listTarget = new List<int>();
			listTarget.Add(target);
			return listTarget;
		}
	
		public virtual List<int> GetAllTargetsThatCouldBeSelected(int charID) {	// 这个函数所计算枚举的内容为，可以被选取的所有目标，但并不意味着一定都会被此技能命中
			return GetTargetByRange(charID);	// 射程计算函数
		}

		/// <summary>
		/// True for the ally-side choose types listed, including Self and TheLowestHPAlly.
		/// </summary>
		public bool IsAllices() {
			return GetTargetChooseType() == TargetChooseType.AlliesSingle 
				|| GetTargetChooseType() == TargetChooseType.AlliesAnyRow 
				|| GetTargetChooseType() == TargetChooseType.AlliesBackRow 
				|| GetTargetChooseType() == TargetChooseType.AlliesAnyColumn 
				|| GetTargetChooseType() == TargetChooseType.AlliesAll 
				|| GetTargetChooseType() == TargetChooseType.Self 
				|| GetTargetChooseType() == TargetChooseType.AlliesSingleWithOutSelf
				|| GetTargetChooseType() == TargetChooseType.AlliesSameRow
				|| GetTargetChooseType() == TargetChooseType.TheLowestHPAlly;
		}
		/// <summary>
		/// Chooses uniformly among all living characters on both sides except the caster, so allies
		/// can be picked.
		/// </summary>
		public virtual List<int> GetTargetsWhenInChaos(int charID) {
			List<int> allTargets = new List<int>();
			List<int> targets = new List<int>();
			Character c;
			for (int i = 0; i < 12; i++) {
				c = battleManager.GetCharacter(i);
				if (c.IsDead || c.PosID == charID) {
					continue;
				}
				allTargets.Add(i);
			}
			int rnd = battleManager.GetRandomG().nextInt(0, allTargets.Count);
			targets.Add(allTargets[rnd]);
			return targets;
		}
		/// <summary>
		/// Compares the raw table move value against the animation types counted as attacks from a
		/// distance.
		/// </summary>
		public bool IsLongRangeAttack() {
			if (skillTable.move == (int)AttackerAniType.Ranged_Attack
				|| skillTable.move == (int)AttackerAniType.Wind_Force
				|| skillTable.move == (int)AttackerAniType.Cast_Magic
				|| skillTable.move == (int)AttackerAniType.Run_Attack) {
				return true;
			}
			return false;
		}

		public bool IsMoveToAttack() {
			// Besides the named animation types, the raw move values 9, 13 and 14 also count.
			if (skillTable.move == (int)AttackerAniType.Chop
				|| skillTable.move == (int)AttackerAniType.Shuriken_Throw
				|| skillTable.move == (int)AttackerAniType.Charge_Attack
				|| skillTable.move == 9
				|| skillTable.move == 13
				|| skillTable.move == 14
				|| skillTable.move == (int)AttackerAniType.Effect_2_Draws_Enemy
				|| skillTable.move == (int)AttackerAniType.Effect_2_Pull_Enemy) {
				return true;
			}
			return false;
		}
		/// <summary>
		/// Charge_Attack plus the raw move values 8, 9 and 10. IsChargeMiddleAttack matches only 8
		/// and 9.
		/// </summary>
		public bool IsChargeAttack() {
			if (skillTable.move == (int)AttackerAniType.Charge_Attack
				|| skillTable.move == 10
				|| skillTable.move == 8
				|| skillTable.move == 9) {
				return true;
			}
			return false;
		}

		public bool IsChargeMiddleAttack() {
			if (skillTable.move == 8
				|| skillTable.move == 9) {
				return true;
			}
			return false;
		}
		/// <summary>
		/// Scores each target by simulated damage over MaxHP, with zero for HolyShield targets when
		/// the skill is not the normal attack. The caller's list is sorted descending in place, and
		/// a random target is picked among those tied for the top score.
		/// </summary>
		protected virtual int GetMaxSimulateDamageHpRatioTarget(Character c, List<int> targets) {
			int target = -1;
			Dictionary<int, fix64> damageTest = new Dictionary<int, fix64>();
			Character targetCharacter;
			fix64 ratio;
			for (int i = 0; i < targets.Count; i++) {
				targetCharacter = battleManager.GetCharacter(targets[i]);
				ratio = (fix64)c.GetSimulateDamage(targetCharacter, this) / (fix64)targetCharacter.cAttribute.value[CharAttrType.MaxHP];
				if (slotID != 0) {
					if (targetCharacter.HasBuff(BuffType.HolyShield)) {
						ratio = (fix64)0;
					}
				}
				damageTest.Add(targets[i], ratio);
			}
			for (int i = 0; i < targets.Count - 1; i++) {
				for (int j = i + 1; j < targets.Count; j++) {
					if (damageTest[targets[j]] > damageTest[targets[i]]) {
						int temp = targets[j];
						targets[j] = targets[i];
						targets[i] = temp;
					}
				}
			}
			List<int> newTargets = new List<int>();
			for (int i = 0; i < targets.Count; i++) {
				if (i == 0) {
					newTargets.Add(targets[i]);
				} else {
					if (damageTest[targets[i]] < damageTest[targets[i - 1]]) {
						break;
					} else {
						newTargets.Add(targets[i]);
					}
				}
			}
			if (newTargets.Count == 1) {
				target = newTargets[0];
			} else if (newTargets.Count > 1) {
				int rndIndex = battleManager.GetRandomG().nextInt(0, newTargets.Count);
				target = newTargets[rndIndex];
			}
			return target;
		}

		/// <summary>
		/// The start value of 100 lets any real HP ratio replace it. The strict comparison keeps
		/// the first target on ties, and an empty list gives -1.
		/// </summary>
		protected int GetLeastHpRatioTarget(List<int> targets) {
			fix64 minHpRatio = (fix64)100;
			int target = -1;
			for (int i = 0; i < targets.Count; i++) {
				Character targetCharacter = battleManager.GetCharacter(targets[i]);
				fix64 hpRatio = (fix64)targetCharacter.cAttribute.HP / (fix64)targetCharacter.cAttribute.value[CharAttrType.MaxHP];
				if (hpRatio < minHpRatio) {
					minHpRatio = hpRatio;
					target = targets[i];
				}
			}
			return target;
		}

		/// <summary>
		/// For every skill buff each target gets a score. Already having that buff type resets the
		/// score to 0, dropping earlier buffs' points. Otherwise it gains Strength, Intelligent,
		/// Speed, or for defence types the missing-HP fraction times 5000. Example: HP 400 of 1000
		/// adds 3000. Returns a random top-tie, or -1 when the best score is below 0 or the list is
		/// empty.
		/// </summary>
		protected int GetBestAttributeBuffSkillTarget(List<int> targets) {
			int[] buffStatus = new int[targets.Count];
			int j;
			for (j = 0; j < buffStatus.Length; j++) {
				buffStatus[j] = 0;
			}
			foreach (Buff b in buffList) {
				for (j = 0; j < targets.Count; j++) {
					Character cs = battleManager.GetCharacter(targets[j]);
					bool bFind = false;
					if (cs.HasBuff(b.buffType)) {
						bFind = true;
						buffStatus[j] = 0;
					}
					if (!bFind) {
						if (b.attributeFieldType == AttributeFieldType.Attack) {
							buffStatus[j] += cs.cAttribute.value[CharAttrType.Strength];
						} else if (b.attributeFieldType == AttributeFieldType.PhysicalDefence) {
							buffStatus[j] += (int)(((fix64)1 - (fix64)cs.cAttribute.HP / (fix64)cs.cAttribute.value[CharAttrType.MaxHP]) * (fix64)5000);
						} else if (b.attributeFieldType == AttributeFieldType.MagicAttack) {
							buffStatus[j] += cs.cAttribute.value[CharAttrType.Intelligent];
						} else if (b.attributeFieldType == AttributeFieldType.MagicDefence) {
							buffStatus[j] += (int)(((fix64)1 - (fix64)cs.cAttribute.HP / (fix64)cs.cAttribute.value[CharAttrType.MaxHP]) * (fix64)5000);
						} else if (b.attributeFieldType == AttributeFieldType.Speed) {
							buffStatus[j] += cs.cAttribute.value[CharAttrType.Speed];
						}
					}
				}
			}
			List<KeyValuePair<int, int>> listBuffStatusSorted = new List<KeyValuePair<int, int>>();
			for (int i = 0; i < targets.Count; i++) {
				KeyValuePair<int, int> kvp = new KeyValuePair<int, int>(targets[i], buffStatus[i]);
				listBuffStatusSorted.Add(kvp);
			}
			for (int i = 0; i < listBuffStatusSorted.Count - 1; i++) {
				for (int k = i + 1; k < listBuffStatusSorted.Count; k++) {
					if (listBuffStatusSorted[k].Value > listBuffStatusSorted[i].Value) {
						KeyValuePair<int, int> temp = listBuffStatusSorted[k];
						listBuffStatusSorted[k] = listBuffStatusSorted[i];
						listBuffStatusSorted[i] = temp;
					}
				}
			}
			int maxValue = 0;
			List<int> listMax = new List<int>();
			for (int i = 0; i < listBuffStatusSorted.Count; i++) {
				if (listBuffStatusSorted[i].Value < maxValue) {
					break;
				}
				listMax.Add(listBuffStatusSorted[i].Key);
				maxValue = listBuffStatusSorted[i].Value;
			}
			if (listMax.Count == 0) {
				return -1;
			}
			int maxTarget = battleManager.GetRandomG().nextInt(0, listMax.Count);
			return listMax[maxTarget];
		}

		// 当至少能够命中一个单位的时候才能施放
		public bool CheckBuffTarget(List<int> targets) {
			// Scores like GetBestAttributeBuffSkillTarget, but an existing buff sets the score to
			// -100 and defence types add Defence or Resistence. Returns true only when the best
			// score is at least 0. Example: one target already holding the only buff gives -100
			// and false.
			int[] buffStatus = new int[targets.Count];
			int j;
			for (j = 0; j < buffStatus.Length; j++) {
				buffStatus[j] = 0;
			}
			foreach (Buff b in buffList) {
				for (j = 0; j < targets.Count; j++) {
					Character tc = battleManager.GetCharacter(targets[j]);
					bool bFind = false;
					if (tc.HasBuff(b.buffType)) {
						bFind = true;
						buffStatus[j] = -100;
					}
					if (!bFind) {
						if (b.attributeFieldType == AttributeFieldType.Attack) {
							buffStatus[j] += tc.cAttribute.value[CharAttrType.Strength];
						} else if (b.attributeFieldType == AttributeFieldType.PhysicalDefence) {
							buffStatus[j] += tc.cAttribute.value[CharAttrType.Defence];
						} else if (b.attributeFieldType == AttributeFieldType.MagicAttack) {
							buffStatus[j] += tc.cAttribute.value[CharAttrType.Intelligent];
						} else if (b.attributeFieldType == AttributeFieldType.MagicDefence) {
							buffStatus[j] += tc.cAttribute.value[CharAttrType.Resistence];
						} else if (b.attributeFieldType == AttributeFieldType.Speed) {
							buffStatus[j] += tc.cAttribute.value[CharAttrType.Speed];
						}
					}
				}
			}
			List<KeyValuePair<int, int>> listBuffStatusSorted = new List<KeyValuePair<int, int>>();
			for (int i = 0; i < targets.Count; i++) {
				KeyValuePair<int, int> kvp = new KeyValuePair<int, int>(i, buffStatus[i]);
				listBuffStatusSorted.Add(kvp);
			}
			for (int i = 0; i < listBuffStatusSorted.Count - 1; i++) {
				for (int k = i + 1; k < listBuffStatusSorted.Count; k++) {
					if (listBuffStatusSorted[k].Value > listBuffStatusSorted[i].Value) {
						KeyValuePair<int, int> temp = listBuffStatusSorted[k];
						listBuffStatusSorted[k] = listBuffStatusSorted[i];
						listBuffStatusSorted[i] = temp;
					}
				}
			}
			int maxValue = 0;
			List<int> listMax = new List<int>();
			for (int i = 0; i < listBuffStatusSorted.Count; i++) {
				if (listBuffStatusSorted[i].Value < maxValue) {
					break;
				}
				listMax.Add(listBuffStatusSorted[i].Key);
				maxValue = listBuffStatusSorted[i].Value;
			}
			if (listMax.Count == 0) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Strict comparison keeps the first of tied targets. When every MP is 0 the first entry is
		/// returned, so callers pass a non-empty list.
		/// </summary>
		protected int GetMaxMpTarget(List<int> targets) {
			int maxIndex = 0;
			int maxMp = 0;
			for (int i = 0; i < targets.Count; i++) {
				Character targetCharacter = battleManager.GetCharacter(targets[i]);
				if (targetCharacter.cAttribute.MP > maxMp) {
					maxMp = targetCharacter.cAttribute.MP;
					maxIndex = i;
				}
			}
			return targets[maxIndex];
		}

		protected int GetRandomTarget(List<int> targets) {
			int index = battleManager.GetRandomG().nextInt(0, targets.Count);
			return targets[index];
		}

		/// <summary>
		/// Uses absolute HP, not the ratio, keeps the first on ties, and returns -1 for an empty
		/// list.
		/// </summary>
		protected int GetTargetByMinHpEnemy(Character c, List<int> targets) {
			int target = -1;
			if (targets.Count > 0) {
				int minHp = int.MaxValue;
				int minHpEnemyPos = -1;
				for (int i = 0; i < targets.Count; i++) {
					Character targetCharacter = battleManager.GetCharacter(targets[i]);
					int hp = targetCharacter.cAttribute.HP;
					if (hp < minHp) {
						minHp = hp;
						minHpEnemyPos = targets[i];
					}
				}
				target = minHpEnemyPos;
			}
			return target;
		}

		/// <summary>
		/// ai_tag 1 picks by simulated damage ratio, 2 by lowest HP ratio, 3 by buff score, 4 by
		/// highest MP. Every other value, including 0, 5 and 50, picks at random. Some pickers can
		/// still return -1.
		/// </summary>
		protected int GetTargetByOrderAILogic(Character c, List<int> targets) {
			int target = -1;
			if (targets.Count > 0) {
				if (skillTable.ai_tag == 1) {
					target = GetMaxSimulateDamageHpRatioTarget(c, targets);
				} else if (skillTable.ai_tag == 2) { //最低的 生命首位
					target = GetLeastHpRatioTarget(targets);
				} else if (skillTable.ai_tag == 3) {
					target = GetBestAttributeBuffSkillTarget(targets);
				} else if (skillTable.ai_tag == 4) {
					target = GetMaxMpTarget(targets);
				} else if (skillTable.ai_tag == 5) {
					target = GetRandomTarget(targets);
				} else if (skillTable.ai_tag == 50) { // = 50 ai_tag 为特殊用法， 此技能使用了2次随机选择一个给具体的ai逻辑
					target = GetRandomTarget(targets); 
				} else if (skillTable.ai_tag == 0) { // = 0 ai_tag 为未定义， 则默认为随机选择一个
					target = GetRandomTarget(targets);
				} else {
					target = GetRandomTarget(targets);
				}
			}
			return target;
		}

		/// <summary>
		/// Enemy-controlled casters honour only ai_tag 2 and 3; every other value picks at random.
		/// </summary>
		protected int GetTargetByEnemyOrderAILogic(Character c, List<int> targets) {
			int target = -1;
			if (targets.Count > 0) {
				if (skillTable.ai_tag == 2) {
					target = GetLeastHpRatioTarget(targets);
				} else if (skillTable.ai_tag == 3) {
					target = GetBestAttributeBuffSkillTarget(targets);
				} else {
					target = GetRandomTarget(targets);
				}
			} 
			return target;
		}
	}
}
