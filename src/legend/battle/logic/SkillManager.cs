/*
 * Builds battle skills and passive buffs from the skill, buff, buff type and passivity tables.
 * CreateSkill picks a Skill subclass from the row's target choose type and sets its id and level.
 * It then initialises the skill with the battle manager, attaches a buff for each nonzero buff
 * column, and calls InitBuff once all are attached. CreatePassiveSkill turns a passivity row into
 * a permanent buff numbered from the battle manager's sequence counter. SetBattleManager has to be
 * called first, since both paths pass the stored manager on or read from it.
 */
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
	public class SkillManager
	{

		/// <summary>
		/// Used only to pass into skills and to number passive buffs; it stays null until
		/// SetBattleManager is called.
		/// </summary>
		protected BattleManager battleManager;

		public SkillManager()
		{
		}

		public void SetBattleManager (BattleManager bm)
		{
			this.battleManager = bm;
		}

		public BattleManager GetBattleManager() {
			return this.battleManager;
		}

		public Skill CreateSkill(SkillID sType, int lv) {
			// The row is chosen by skill id and level together.
			TXTskill sTable = SkillReader.GetInstance ().GetTable ((int)sType, lv);
            TargetChooseType tct = (TargetChooseType)sTable.type;

			Skill skill = null;
			// Any type without a case, including an unknown value, falls back to
			// EnemySingleSelect.
			switch (tct) {
			case TargetChooseType.EnemySingle:
				skill = new EnemySingleSelect ();
				break;
			case TargetChooseType.EnemyAnyColumn:
                skill = new EnemyAnyColumnSelect();
                break;
			case TargetChooseType.EnemyAnyRow:
                skill = new EnemyAnyRowSelect();
                break;
			case TargetChooseType.EnemySelectOneRandomOne:
				skill = new EnemySelectOneRandomOne ();
				break;
			case TargetChooseType.AlliesSingle:
                skill = new AlliesSingleSelect();
                break;
			case TargetChooseType.AlliesSingleWithOutSelf:
                skill = new AlliesSingleWithOutSelfSelect();
                break;
			case TargetChooseType.TheLowestHPAlly:
                skill = new LowestHpAllySelect();
                break;
			case TargetChooseType.AlliesBackRow:
                skill = new AlliesBackRowSelect();
                break;
			case TargetChooseType.AlliesAnyRow:
                skill = new AlliesAnyRowSelect();
                break;
			case TargetChooseType.AlliesAnyColumn:
                skill = new AlliesAnyColumnSelect();
                break;
			case TargetChooseType.EnemyAll:
                skill = new EnemyAllSelect();
                break;
			case TargetChooseType.AlliesAll:
                skill = new AlliesAllSelect();
                break;
			case TargetChooseType.EnemyRandomTwo:
				skill = new EnemyRandomTwo ();
				break;
			case TargetChooseType.EnemyFrontRow:
                skill = new EnemyFrontRowAttackSelect();
                break;
			case TargetChooseType.EnemyBackRow:
                skill = new EnemyBackRowAttackSelect();
                break;
			case TargetChooseType.EnemyAnyTwoInFrontRow:
                skill = new EnemyFrontRowNeighborSelect();
                break;
			case TargetChooseType.EnemyRandomSingle:
				skill = new EnemyRandomSingleSelect ();
				break;
			case TargetChooseType.EnemyRandomSingleInBackRow:
				skill = new EnemyRandomSingleInBackRowSelect ();
				break;
			case TargetChooseType.Self:
                skill = new RoleSelf();
                break;
			case TargetChooseType.EnemySingleAnotherAttackLowestHPAfterKill:
                skill = new EnemySingleAnotherAttackLowestHpAfterKill();
                break;
			case TargetChooseType.EnemyAnyOneInFrontRow:
				skill = new EnemyAnyOneInFrontRowSelect ();
				break;
			case TargetChooseType.EnemyAnyOneInBackRow:
				skill = new EnemyAnyOneInBackRowSelect ();
				break;
			case TargetChooseType.EnemyRandomThree:
                skill = new EnemyRandomThree();
                break;
			case TargetChooseType.AlliesSameRow:
				skill = new AlliesSameRowSelect ();
				break;
			case TargetChooseType.EnemyHpLowestTwo:
                skill = new EnemyLowestHpTwoSelect();
                break;
			case TargetChooseType.LeastHpTwoInFrontRow:
				skill = new EnemyLowestHpTwoSelect ();
				break;
			default:
				skill = new EnemySingleSelect ();
				break;
			}

			// Id and level are set before Init, so Init already sees them.
			skill.sID = sType;
			skill.lv = lv;

			skill.Init (this.battleManager);

            // Each nonzero buff column adds one buff. The buff row gives the values, its buff type
            // row gives the effect type and effect, and the skill row gives the condition,
            // duration and target for this use. skillID links the buff back to its skill.
            if (sTable.buff_1 != 0) {
				TXTbuff bTable = BuffReader.GetInstance ().GetTable (sTable.buff_1 );
				TXTbuff_type btTable = BuffTypeReader.GetInstance ().GetTable ((int)bTable.buff_type);
				Buff buff = BuffFactory.GetInstance ().CreateBuff ((BuffType)bTable.buff_type);
				buff.buffID = sTable.buff_1;
                buff.skillID = (int)skill.sID;
				buff.buffCondition = (BuffCondition)sTable.buff_1_condition;
				buff.buffRangeValue = bTable.range_value;
				buff.buffPercentValue = bTable.per_value;
                buff.x_value = bTable.x_value;
				buff.effectType = btTable.effect_type;
				buff.buffEffect = btTable.buff_effect;
                buff.duration = sTable.buff_1_turns;
				buff.buffTarget = (BuffTarget)sTable.buff_1_target;
				// UpgradeBuff receives the row and skill level after the base values are filled
				// in, and SetTriggerType runs after every field is set.
				BuffFactory.GetInstance ().UpgradeBuff (bTable, buff, lv);
				buff.SetTriggerType ();
				skill.AddBuff (buff);

				Debug.Log ("add buff  1 list in skill:" + buff.buffTip + "/" + buff.buffType + " pervalue:"+buff.buffPercentValue);
			}

			// The second column is checked on its own, so buff_2 is read even when buff_1 is 0.
			if (sTable.buff_2 != 0) {
				TXTbuff bTable = BuffReader.GetInstance ().GetTable (sTable.buff_2 );
				TXTbuff_type btTable = BuffTypeReader.GetInstance ().GetTable ((int)bTable.buff_type);
				Buff buff = BuffFactory.GetInstance ().CreateBuff ((BuffType)bTable.buff_type);
				buff.buffID = sTable.buff_2;
                buff.skillID = (int)skill.sID;
				buff.buffCondition = (BuffCondition)sTable.buff_2_condition;
				buff.buffRangeValue = bTable.range_value;
				buff.buffPercentValue = bTable.per_value;
                buff.x_value = bTable.x_value;
				buff.effectType = btTable.effect_type;
				buff.buffEffect = btTable.buff_effect;
                buff.duration = sTable.buff_2_turns;
				buff.buffTarget = (BuffTarget)sTable.buff_2_target;
				BuffFactory.GetInstance ().UpgradeBuff (bTable, buff, lv);
				buff.SetTriggerType ();
                skill.AddBuff (buff);

				Debug.Log ("add buff  2 list in skill:" + buff.buffTip + "/" + buff.buffType );
			}

			// The third column is built the same way.
			if (sTable.buff_3 != 0) {
				TXTbuff bTable = BuffReader.GetInstance ().GetTable (sTable.buff_3 );
				TXTbuff_type btTable = BuffTypeReader.GetInstance ().GetTable ((int)bTable.buff_type);
				Buff buff = BuffFactory.GetInstance ().CreateBuff ((BuffType)bTable.buff_type);
				buff.buffID = sTable.buff_3;
                buff.skillID = (int)skill.sID;
				buff.buffCondition = (BuffCondition)sTable.buff_3_condition;
				buff.buffRangeValue = bTable.range_value;
				buff.buffPercentValue = bTable.per_value;
                buff.x_value = bTable.x_value;
				buff.effectType = btTable.effect_type;
				buff.buffEffect = btTable.buff_effect;
                buff.duration = sTable.buff_3_turns;
				buff.buffTarget = (BuffTarget)sTable.buff_3_target;
				BuffFactory.GetInstance ().UpgradeBuff (bTable, buff, lv);
				buff.SetTriggerType ();
				skill.AddBuff (buff);
			}

			// Runs once after every buff is attached, so it sees the full list.
			skill.InitBuff ();

			skill.skillTable = sTable;

            return skill;
		}
			
		/// <summary>
		/// Builds a permanent passive buff from one passivity row. skillID equals the passivity id,
		/// x goes to buffRangeValue, and both duration and turns take the row's turns.
		/// </summary>
		public Buff CreatePassiveSkill(int passivityID ) {
			TXTpassivity pTable = PassivityReader.GetInstance ().GetTable (passivityID);

			Buff buff = BuffFactory.GetInstance ().CreateBuff ((BuffType)pTable.buff_type);
			buff.buffTip = pTable.name;
			buff.buffID = passivityID;
			buff.skillID = buff.buffID;
			// Post-increment gives the buff the manager's current counter and moves the manager to
			// the next value, so each passive built through this manager gets a distinct number.
			buff.buffSequenceID = this.battleManager.buffSequenceID ++;
			buff.buffRangeValue = pTable.x;
			buff.y = pTable.y;
			buff.z = pTable.z;
			buff.duration = pTable.turns;
			buff.turns = pTable.turns;
			buff.isPermernent = true;
			buff.rate = pTable.rate;

			buff.buffTipApp = pTable.name;
			buff.buffTipGen = pTable.name;

			// A rate of 0 in the row becomes 1000, so an unset rate is never left at zero.
			if (buff.rate == 0){
				buff.rate = 1000;
			}

			buff.SetTriggerType ();

			return buff;
		}
			
		public Buff CreateSoulStonePassiveSkill(int passivityID ) {

			return null;
		}
	}
}
