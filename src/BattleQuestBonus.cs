/*
 * Builds up to three bonus objectives for a level from the level table, collects battle statistics
 * as the battle reports them, and checks each objective on request. The constructor reads the
 * level row and creates one Quest per mission slot. Each Quest parses its value string, and a
 * SpecifyDebuff quest writes its debuff type back into the owner. During battle,
 * AddCurrentTurnCount, SetDebuffMissionFinish and CalculatorDeathBlow update counters or set
 * isFinish flags through SetQuestFinish. GetQuestBonusFinshStatus then tests each quest against
 * those values and the live character list.
 */
using System;
using System.Collections.Generic;

using g.txt;
using legend.battle.logic;
public class BattleQuestBonus
{
		/// <summary>
		/// Quests are kept in mission-slot order, and GetQuestBonusFinshStatus uses that order for
		/// its result indexes. If the level row is missing, the list stays empty.
		/// </summary>
		private List<Quest> mBQuest = new List<Quest>();
		private BattleManager mBattleM;
		
		public int turnCount;
		/// <summary>
		/// Best run seen so far, counted as consecutive enemy kills by the same skill id;
		/// mTempOneAttackDownCount holds the run in progress.
		/// </summary>
		public int mOneAttackDownCount;
		private int mTempOneAttackDownCount;
		
		/// <summary>
		/// Zero means no run has started yet.
		/// </summary>
		private SkillID mOneAttackskillId;
		
		/// <summary>
		/// Largest summed damage of one such run; mTempOneAttackDamange holds the running sum.
		/// </summary>
		public int mOneAttackDamange;
		private int mTempOneAttackDamange;
		
		public BuffType SpecifyDebuffType;
		public BattleQuestBonus(BattleManager bm,int levelId)
		{
				mBattleM = bm;
				// When lv is null no quests are created, so every status slot reports false.
				g.txt.TXTFactory.TXTlevel lv = LevelReader.GetInstance().GetTable(levelId);
				if(lv!=null)
				{
						Quest q =new Quest(lv.mission1_id,lv.mission1_value,this);
						mBQuest.Add(q);
						q = new Quest(lv.mission2_id,lv.mission2_value,this);
						mBQuest.Add(q);
						q = new Quest(lv.mission3_id,lv.mission3_value,this);
						mBQuest.Add(q);
						
				}
		}
		/// <summary>
		/// 判断关卡任务是否完成
		/// </summary>
		public  bool IsBonusObjectiveComplete(Quest quest)
		{
				List<Character> chaList= mBattleM.GetCharacterList();
				switch(quest.mType)
				{
						case EMissionType.LimitedTurn:
						{
								// With a target of 10, turnCount 10 passes and 11 fails.
								return turnCount <= quest.questTargetNum;
						}
						case EMissionType.TeamAlive:
						{
								int count =0;
								foreach(Character c in chaList)
								{
										if(!c.IsEnemy() && !c.IsDead)
										{
												count++;
										}
								}
								return count >= quest.questTargetNum;
						}
						// These are flags set by SetQuestFinish, and once set they stay true.
						case EMissionType.DeathBlowBySingleAttack:
						case EMissionType.DeathBlowByAoe:
						case EMissionType.SpecifyDebuff:
						{
								return quest.isFinish;
						}
						case EMissionType.LimitedTeamMemCount:
						{
								int count =0;
								foreach(Character c in chaList)
								{
										// Allies with a non-null Name are counted whether they are
										// alive or dead.
										if(!c.IsEnemy() && c.Name != null)
										{
												count++;
										}
								}
								return count <= quest.questTargetNum;
						}
						case EMissionType.LimitedQualityTeam:
						{
								bool isOk = true;
								foreach(Character c in chaList)
								{
										if(!c.IsEnemy() && c.Name != null)
										{
												g.txt.TXTFactory.TXTcharacter tc =CharacterReader.GetInstance().GetTable((int)c.cType);
												// A single ally above the target fails the whole
												// quest; with target 3, one ally of rare 4 gives
												// false.
												if(tc.rare >quest.questTargetNum)
												{
														isOk = false;
												}
										}
								}
								return isOk;
						}
						case EMissionType.SpecifyTeam:
						{
								bool isOk = true;
								List<short> lis= new List<short>();
								foreach(Character c in chaList)
								{
										if(!c.IsEnemy() && c.Name != null)
										{
												lis.Add(CharacterReader.GetInstance().GetTable((int)c.cType).group);
										}
								}
								// A comma-separated value requires every listed group among the
								// allies, so "2,5" needs groups 2 and 5. Otherwise the single
								// target number must be present.
								if(quest.value!=null)
								{
										foreach(short val in quest.value)
										{
												if(!lis.Contains(val))
												{
														isOk = false;
														break;
												}
										}
								}
								else if(!lis.Contains((short)quest.questTargetNum))
								{
										isOk = false;
								}
								return isOk;
						}
						case EMissionType.OneAttackDown:
						{
								return mOneAttackDownCount>=quest.questTargetNum;
						}
						case EMissionType.OneAttackDamage:
						{
								return mOneAttackDamange>=quest.questTargetNum;
						}
						// Mission types not handled above count as complete.
						default :
						{
								return true;
						}
				}
		}
		public bool[] GetQuestBonusFinshStatus()
		{
				int i = 0;
				// There are always three slots, and slots with no quest stay false.
				bool[] isFinish = new bool[3];
				foreach(Quest q in mBQuest)
				{
						if(IsBonusObjectiveComplete(q))
						{
								isFinish[i] = true;
						}
						i ++;
				}
				return isFinish;
		}
		
		/// <summary>
		/// 统计回合数
		/// </summary>
		/// <param name="current">Current.</param>
		public void AddCurrentTurnCount(int current)
		{
				// The argument is added to the running total, not assigned.
				this.turnCount += current;
		}
		/// <summary>
		/// 施加Debuff
		/// </summary>
		/// <param name="buffType">Buff type.</param>
		public void SetDebuffMissionFinish(BuffType buffType)
		{
				if(buffType == this.SpecifyDebuffType)
				{
						SetQuestFinish(EMissionType.SpecifyDebuff);
				}
				
		}
		/// <summary>
		/// 一击必杀统计
		/// </summary>
		public void CalculatorDeathBlow(CharacterResult cr)
		{
				// Only results whose receiver is an enemy are counted; this method does not read
				// cr.isDead.
				if(mBattleM.GetCharacter(cr.receiverID).IsEnemy())
				{
						// The skill's level-1 row decides the range. Any range other than "A" or
						// "F" counts for the single-attack mission, and "A" counts for the area
						// mission.
						string range = SkillReader.GetInstance().GetTable((int)cr.skillType, 1).range;
						if(range !="A" && range != "F")
						{
								SetQuestFinish(EMissionType.DeathBlowBySingleAttack);
						}
						if(range == "A")
						{
								SetQuestFinish(EMissionType.DeathBlowByAoe);
						}
						if(mOneAttackskillId == 0)
						{
								mOneAttackskillId = cr.skillType;
						}
						
						// A kill with the same skill extends the run. Kills by skills X, X, Y give
						// running counts 1, 2, 1 and a best of 2.
						if(mOneAttackskillId == cr.skillType)
						{
								mTempOneAttackDownCount++;
								mTempOneAttackDamange +=cr.damage;
						}
						else
						{
								// A different skill restarts the run, starting from this kill.
								mOneAttackskillId = cr.skillType;
								
								mTempOneAttackDownCount = 0;
								mTempOneAttackDamange = 0;
								
								mTempOneAttackDownCount++;
								mTempOneAttackDamange +=cr.damage;
						}
						
						if(mTempOneAttackDownCount > mOneAttackDownCount)
						{
								mOneAttackDownCount = mTempOneAttackDownCount;
						}
						if(mTempOneAttackDamange > mOneAttackDamange)
						{
								mOneAttackDamange = mTempOneAttackDamange;
						}
				}
		}
		
		public void ResetDeathBlowAttackNumbers()
		{
				// Only the running values are cleared; the best counts and damage are kept.
				mTempOneAttackDownCount = 0;
				mTempOneAttackDamange = 0;
		}
		
		public void SetQuestFinish(EMissionType mType)
		{
				// Only the first quest of the matching type is marked.
				foreach(Quest q in mBQuest)
				{
						if(q.mType == mType)
						{
								q.isFinish= true;;
								break;
						}
				}
		}
		
		/// <summary>
		/// Values match the mission ids in the level table, which the Quest constructor casts
		/// directly.
		/// </summary>
		public enum EMissionType
		{
				LimitedTurn = 1,
				TeamAlive = 2,
				DeathBlowBySingleAttack = 3,
				DeathBlowByAoe = 4,
				LimitedTeamMemCount = 5,
				LimitedQualityTeam = 6,
				SpecifyTeam = 7,
				OneAttackDown = 8,
				OneAttackDamage = 9,
				SpecifyDebuff = 10,
		}
		public class Quest
		{
				public EMissionType mType;
				public int questTargetNum;
				public List<int> value;
				
				public bool isFinish;
				public Quest(int missionType,string _value,BattleQuestBonus bqb)
				{
						this.mType = (EMissionType)missionType;
						// An empty string leaves questTargetNum at 0 and value null. A comma list
						// fills value and leaves questTargetNum at 0. int.Parse throws on a
						// non-numeric part.
						if(_value!=string.Empty)
						{
								if(_value.Contains(","))
								{
										string[] ss = _value.Split(new char[]{','});
										value = new List<int>();
										for(int i=0;i<ss.Length;i++)
										{
												value.Add(int.Parse(ss[i]));
										}
								}
								else
								{
										questTargetNum = int.Parse(_value);
								}
						}
						// The debuff type comes from questTargetNum. If there are several
						// SpecifyDebuff quests, the last one constructed wins.
						if(mType == EMissionType.SpecifyDebuff)
						{
								bqb.SpecifyDebuffType = (BuffType)questTargetNum;
						}
				}
		}
}
