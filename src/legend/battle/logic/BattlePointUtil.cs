/*
 * Turns character, enemy and equipment stats into one integer battle point by running named
 * GFormula formulas in a fixed pipeline. Each public method reads the character row, takes the
 * main attribute from the first skill's level-1 row (9 when there is none), counts passive skills,
 * and runs "character_attr" per stat. equipmentBattlePoint and equipmentSecondAttr add equipment
 * bonuses into caller-owned locals passed by ref. Each stat then goes through its own battle-point
 * formula, and "battle_point" combines them. All methods are static and share no state; they
 * differ only in where stats and equipment come from.
 */
using System;
using System.Collections.Generic;

using com.tellaren.legend.net.protocol;

using g.txt;
using static g.txt.TXTFactory;
using g.formula;

namespace legend.battle.logic
{
	/// <summary>
	/// Battle point util.
	/// 
	/// Calc battle point using character and equipment's attribution 
	/// 
	/// </summary>
	public class BattlePointUtil
	{
		public BattlePointUtil ()
		{
		}

        /// <summary>
        /// Linear search by the item's instance id (PItem.id), not its table itemId. Returns the
        /// first match, or null when the list has none, so an equipped id missing from the list
        /// adds nothing.
        /// </summary>
        private static PItem FindItem(List<PItem> cItems, int equipmentId)
        {
            for (var i = 0; i < cItems.Count; i++)
            {
                if (cItems[i].id == equipmentId)
                {
                    return cItems[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Adds one secondary roll to the running totals. Ids 1 to 6 go to the hp, str, inte, def,
        /// res or spd total, and every id, known or not, is also added to the overall total.
        /// Example: aid 2 with value 15 adds 15 to str and 15 to the overall; aid 7 with value 5
        /// adds 5 to the overall only.
        /// </summary>
        static void equipmentSecondAttr(short aid, short value,
                                        ref int equip_second_attr_hp_4,
                                        ref int equip_second_attr_str_4,
                                        ref int equip_second_attr_inte_4,
                                        ref int equip_second_attr_def_4,
                                        ref int equip_second_attr_res_4,
                                        ref int equip_second_attr_spd_4,
                                        ref int eauip_second_attr_4)
        {
            switch (aid)
            {
                case 1:
                    equip_second_attr_hp_4 += value;
                    break;
                case 2:
                    equip_second_attr_str_4 += value;
                    break;
                case 3:
                    equip_second_attr_inte_4 += value;
                    break;
                case 4:
                    equip_second_attr_def_4 += value;
                    break;
                case 5:
                    equip_second_attr_res_4 += value;
                    break;
                case 6:
                    equip_second_attr_spd_4 += value;
                    break;
                default:break;
            }
            // This sits outside the switch, so unmatched ids still count toward the overall total
            // that feeds equip_battle_point_without_mainattr.
            eauip_second_attr_4 += value;
        }

        /// <summary>
        /// Adds one equipped item to the caller's accumulators. Base hp, str, inte, def and res
        /// come from the item's equipment row, and the secondary rolls come from the item instance.
        /// Every total is passed by ref and only added to, so one call per slot sums all slots into
        /// the same locals.
        /// </summary>
        static void equipmentBattlePoint(List<PItem> cItems, int equipmentID,
                                 ref int equip_base_hp_4,
			ref int equip_base_str_4,
			ref int equip_base_inte_4,
			ref int equip_base_def_4,
                                         ref int equip_base_res_4,
                                         ref int equip_second_attr_hp_4,
                                         ref int equip_second_attr_str_4,
                                         ref int equip_second_attr_inte_4,
                                         ref int equip_second_attr_def_4,
                                         ref int equip_second_attr_res_4,
                                         ref int equip_second_attr_spd_4,
                                         ref int eauip_second_attr_4) {
			// An id of zero or below marks an empty slot, which adds nothing.
			if (equipmentID > 0) {
                PItem it = FindItem(cItems, equipmentID);
				if (it == null) {return;}
				// The row is looked up by itemId, and the cast throws if that row is not an
				// equipment row. Base stats have no speed, so speed comes only from secondary
				// attributes.
				TXTequipment eTable = (TXTequipment)ItemReader.GetInstance().GetTable(it.itemId);
                equip_base_hp_4 += eTable.hp;
				equip_base_str_4 += eTable.str;
				equip_base_inte_4 += eTable.inte;
				equip_base_def_4 += eTable.def;
                equip_base_res_4 += eTable.res;

                // The equipment row fixes which attribute the built-in secondary stat is, and the
                // rolled amount is stored on the item.
                equipmentSecondAttr(eTable.specific_secondary_attribute_id, it.specificSecondaryAttributeValue,
                                    ref equip_second_attr_hp_4,
                                    ref equip_second_attr_str_4,
                                    ref equip_second_attr_inte_4,
                                    ref equip_second_attr_def_4,
                                    ref equip_second_attr_res_4,
                                    ref equip_second_attr_spd_4,
                                    ref eauip_second_attr_4);
                
                // Base and built-in secondary values are already added, so an item with no extra
                // rolls loses nothing by returning here.
                if (it.secondaryId == null) {
                    return;
                }

                for (int i = 0; i < it.secondaryId.Length; i++)
                {
                    // The sbyte id widens to short for equipmentSecondAttr.
                    sbyte aid = it.secondaryId[i];

                    short value = 0;
                    // Values pair with ids by index, and an id with no matching value counts as 0,
                    // which adds nothing. Example: ids [1,3] with values [40] add 40 to hp and 0
                    // to inte.
                    if (it.secondaryValue != null && it.secondaryValue.Length>i)
                    {
                        value = it.secondaryValue[i];
                    }
                    equipmentSecondAttr(aid, value,
                                        ref equip_second_attr_hp_4,
                                        ref equip_second_attr_str_4,
                                        ref equip_second_attr_inte_4,
                                        ref equip_second_attr_def_4,
                                        ref equip_second_attr_res_4,
                                        ref equip_second_attr_spd_4,
                                        ref eauip_second_attr_4);
                }
			}
		}


		/// <summary>
		/// Battle point of an enemy row with no equipment. percent scales each base stat before
		/// "character_attr", which gets zero growth, zero plus and the enemy's own level. Example:
		/// str 200 with percent 1.5 enters as 300. Only the first skill is read from the character
		/// row named by eTable.no.
		/// </summary>
		public static int GetEnemyBattlePoint(int enemyID, double percent = 1) {
			// Both rows come from the singleton readers, which must already hold this enemy and
			// its character.
			TXTenemy eTable = EnemyReader.GetInstance ().GetTable (enemyID);
			TXTcharacter cTable = CharacterReader.GetInstance().GetTable(eTable.no);

			// The main attribute stays 9 when the first skill has no level-1 row.
			int mainAttr = 9;
			TXTskill skillT_1=SkillReader.GetInstance().GetTable(cTable.skill_1,1);
			if(skillT_1!=null){
				mainAttr = skillT_1.attrribute;
			}

			int passiveSkillNum = 0;

			// The passive count is the number of ';'-separated parts. "a;b" gives 2, and an empty
			// string still gives 1 because Split returns one empty part.
			string[] pSkill = eTable.pskill.Split(';');
			passiveSkillNum = pSkill.Length;

			int hp_point = (int)GFormula.runFormula("character_attr",eTable.hp*percent, 0, 0, eTable.lv);	
			int att_point = (int)GFormula.runFormula("character_attr",eTable.str*percent, 0, 0, eTable.lv);	
			int inte_point = (int)GFormula.runFormula("character_attr",eTable.inte*percent, 0, 0, eTable.lv);	
			int def_point = (int)GFormula.runFormula("character_attr",eTable.def*percent, 0, 0, eTable.lv);	
            int res_point = (int)GFormula.runFormula("character_attr", eTable.res * percent, 0, 0, eTable.lv);	

			// Enemies have no enhancement or equipment, so those formula arguments are zero.
			int hp_battle_point =(int)GFormula.runFormula("hp_battle_point",hp_point,0,0,0);	
			int att_battle_point =(int)GFormula.runFormula("str_battle_point",att_point,0,0,0);	
			int inte_battle_point =(int)GFormula.runFormula("inte_battle_point",inte_point,0,0,0);	
			int def_battle_point =(int)GFormula.runFormula("def_battle_point",def_point,0,0,0);	
            int res_battle_point = (int)GFormula.runFormula("res_battle_point", res_point, 0, 0, 0);

            // For enemies, the equipment term passed to "battle_point" is zero.
            int count_battel_point = (int)GFormula.runFormula("battle_point",	
				hp_battle_point,att_battle_point,inte_battle_point,def_battle_point,res_battle_point,
				0,passiveSkillNum,mainAttr);


           return count_battel_point;
		}


		/// <summary>
		/// Battle point of a player character with its four equipment slots, which are looked up by
		/// instance id in itemList. Each percent scales the computed stat point just before its
		/// battle-point formula, not the base stat as in the enemy version. The defaults of 1 leave
		/// values unchanged.
		/// </summary>
		public static int GetCharacterBattlePoint(PCharacter pCharacter, List<PItem> itemList,
                                                  double hpPercent = 1, double atkPercent = 1, double defPercent = 1,
                                                  double intePercent = 1, double resPercent = 1) {
			TXTcharacter cTable = CharacterReader.GetInstance().GetTable(pCharacter.characterId);

			// 9 is the fallback when the first skill has no level-1 row.
			int mainAttr = 9;
			TXTskill skillT_1=SkillReader.GetInstance().GetTable(cTable.skill_1,1);
			if(skillT_1!=null){
				mainAttr = skillT_1.attrribute;
			}

			// Gains one for each passive that passes the checks below, so it ends between 0 and 3.
			int passiveSkillNum = 0;
			// Base equipment totals per stat, summed over all four slots by equipmentBattlePoint.
			int equip_base_hp_4 = 0;
			int equip_base_str_4 = 0;
			int equip_base_inte_4 = 0;
			int equip_base_def_4 = 0;
            int equip_base_res_4 = 0;

            // Secondary totals per stat plus the overall eauip_second_attr_4; speed appears only
            // among these.
            int equip_second_attr_hp_4 = 0;
            int equip_second_attr_str_4 = 0;
            int equip_second_attr_inte_4 = 0;
            int equip_second_attr_def_4 = 0;
            int equip_second_attr_res_4 = 0;
            int equip_second_attr_spd_4 = 0;
            int eauip_second_attr_4 = 0;

			// The first passive counts whenever it is configured. The second and third also need
			// plus at or above the unlock levels from the formulas, cast to sbyte for the
			// comparison. Example: plus 3 with unlock levels 2 and 5, and all three configured,
			// gives 2.
			if(cTable.p_skill_1>0){
				passiveSkillNum++;
			}
			if(cTable.p_skill_2>0&&pCharacter.plus >= (sbyte)GFormula.runFormula("second_p_skill_unlock_plus_lv")){
				passiveSkillNum++;
			}
			if(cTable.p_skill_3>0&&pCharacter.plus >= (sbyte)GFormula.runFormula("third_p_skill_unlock_plus_lv")){
				passiveSkillNum++;
			}


			// Each stat point comes from the base, growth, plus and level.
			int hp_point =  (int)GFormula.runFormula( "character_attr" ,
				cTable.hp, cTable.hp_grow, pCharacter.plus, pCharacter.lv);

			int att_point = (int)GFormula.runFormula( "character_attr" ,
				cTable.str, cTable.str_grow, pCharacter.plus, pCharacter.lv);

			int inte_point = (int)GFormula.runFormula( "character_attr" ,
				cTable.inte, cTable.inte_grow, pCharacter.plus, pCharacter.lv);

            int def_point = (int)GFormula.runFormula("character_attr",cTable.def,cTable.def_grow,pCharacter.plus,pCharacter.lv);
			int res_point = (int)GFormula.runFormula("character_attr",cTable.res,cTable.res_grow,pCharacter.plus,pCharacter.lv);	

            // All four slots feed the same ref accumulators, so slot order does not change the
            // sums. An empty or unlisted slot adds nothing.
            equipmentBattlePoint(itemList, pCharacter.equipment1,
                        ref equip_base_hp_4,
			            ref equip_base_str_4,
			            ref equip_base_inte_4,
			            ref equip_base_def_4,
                        ref equip_base_res_4,
                        ref equip_second_attr_hp_4,
                        ref equip_second_attr_str_4,
                        ref equip_second_attr_inte_4,
                        ref equip_second_attr_def_4,
                        ref equip_second_attr_res_4,
                        ref equip_second_attr_spd_4,
                        ref eauip_second_attr_4);

            equipmentBattlePoint(itemList, pCharacter.equipment2,
                                 ref equip_base_hp_4,
			                     ref equip_base_str_4,
			                     ref equip_base_inte_4,
			                     ref equip_base_def_4,
                                 ref equip_base_res_4,
                        ref equip_second_attr_hp_4,
                        ref equip_second_attr_str_4,
                        ref equip_second_attr_inte_4,
                        ref equip_second_attr_def_4,
                        ref equip_second_attr_res_4,
                        ref equip_second_attr_spd_4,
                        ref eauip_second_attr_4);

            equipmentBattlePoint(itemList, pCharacter.equipment3,
                                 ref equip_base_hp_4,
			                     ref equip_base_str_4,
			                     ref equip_base_inte_4,
			                     ref equip_base_def_4,
                                 ref equip_base_res_4,
                        ref equip_second_attr_hp_4,
                        ref equip_second_attr_str_4,
                        ref equip_second_attr_inte_4,
                        ref equip_second_attr_def_4,
                        ref equip_second_attr_res_4,
                        ref equip_second_attr_spd_4,
                        ref eauip_second_attr_4);

            equipmentBattlePoint(itemList, pCharacter.equipment4,
                                 ref equip_base_hp_4,
			                     ref equip_base_str_4,
			                     ref equip_base_inte_4,
			                     ref equip_base_def_4,
                                 ref equip_base_res_4,
                        ref equip_second_attr_hp_4,
                        ref equip_second_attr_str_4,
                        ref equip_second_attr_inte_4,
                        ref equip_second_attr_def_4,
                        ref equip_second_attr_res_4,
                        ref equip_second_attr_spd_4,
                        ref eauip_second_attr_4);

            // Each stat formula combines the scaled point, the character's enhancement value, and
            // that stat's base and secondary equipment totals. The int cast truncates toward zero.
            int hp_battle_point = (int)GFormula.runFormula("hp_battle_point", hp_point * hpPercent, pCharacter.encHp, equip_base_hp_4, equip_second_attr_hp_4);	
			int att_battle_point = (int)GFormula.runFormula("str_battle_point",att_point*atkPercent,pCharacter.encStr,equip_base_str_4, equip_second_attr_str_4);	
			int inte_battle_point = (int)GFormula.runFormula("inte_battle_point",inte_point*intePercent,pCharacter.encInt,equip_base_inte_4, equip_second_attr_inte_4);	
			int def_battle_point = (int)GFormula.runFormula("def_battle_point",def_point*defPercent,pCharacter.encDef,equip_base_def_4, equip_second_attr_def_4);	
            int res_battle_point = (int)GFormula.runFormula("res_battle_point", res_point * resPercent, pCharacter.encRes, equip_base_res_4, equip_second_attr_res_4);

            // Every secondary total feeds this separate equipment term, including speed and the
            // overall total that also holds unknown ids.
            int equip_battle_point_without_mainattr = (int)GFormula.runFormula("equip_battle_point_without_mainattr",
                eauip_second_attr_4, equip_second_attr_hp_4, equip_second_attr_str_4, equip_second_attr_inte_4, equip_second_attr_def_4, equip_second_attr_res_4, equip_second_attr_spd_4);	

            // Combines the five stat points, the equipment term, the passive count and the main
            // attribute into the result.
            int count_battel_point = (int)GFormula.runFormula("battle_point",	
                hp_battle_point, att_battle_point, inte_battle_point, def_battle_point, res_battle_point, equip_battle_point_without_mainattr,
				passiveSkillNum,mainAttr);
            return count_battel_point;
		}


		/// <summary>
		/// Battle point as if the character wore only the given item. Its equipment1 to equipment4
		/// slots are ignored and no percent scaling applies. The item is used directly, without the
		/// id above zero check or the list lookup, and its itemId must name an equipment row for
		/// the cast.
		/// </summary>
		public static int GetCharacterWithEquipmentBattlePoint(PCharacter pCharacter, PItem item) {

            TXTcharacter cTable = CharacterReader.GetInstance().GetTable(pCharacter.characterId);

            int mainAttr = 9;
			TXTskill skillT_1=SkillReader.GetInstance().GetTable(cTable.skill_1,1);
            if (skillT_1 != null)
            {
                mainAttr = skillT_1.attrribute;
            }

            // Stat points use base, growth, plus and level exactly as GetCharacterBattlePoint
            // does.
            int hp_point = (int)GFormula.runFormula("character_attr",
				cTable.hp, cTable.hp_grow, pCharacter.plus, pCharacter.lv);

			int att_point = (int)GFormula.runFormula("character_attr",
				cTable.str, cTable.str_grow, pCharacter.plus, pCharacter.lv);

			int inte_point = (int)GFormula.runFormula("character_attr",
				cTable.inte, cTable.inte_grow, pCharacter.plus, pCharacter.lv);

            int def_point = (int)GFormula.runFormula("character_attr", cTable.def, cTable.def_grow, pCharacter.plus, pCharacter.lv);
            int res_point = (int)GFormula.runFormula("character_attr", cTable.res, cTable.res_grow, pCharacter.plus, pCharacter.lv);	

            // Uses the same unlock rule as GetCharacterBattlePoint, so the count is between 0 and
            // 3.
            int passiveSkillNum = 0;
			if(cTable.p_skill_1>0){
				passiveSkillNum++;
			}
			if(cTable.p_skill_2>0&&pCharacter.plus >= (sbyte)GFormula.runFormula("second_p_skill_unlock_plus_lv")){
				passiveSkillNum++;
			}
			if(cTable.p_skill_3>0&&pCharacter.plus >= (sbyte)GFormula.runFormula("third_p_skill_unlock_plus_lv")){
				passiveSkillNum++;
			}

			int equip_base_hp_4 = 0;
			int equip_base_str_4 = 0;
			int equip_base_inte_4 = 0;
			int equip_base_def_4 = 0;
            int equip_base_res_4 = 0;

            int equip_second_attr_hp_4 = 0;
            int equip_second_attr_str_4 = 0;
            int equip_second_attr_inte_4 = 0;
            int equip_second_attr_def_4 = 0;
            int equip_second_attr_res_4 = 0;
            int equip_second_attr_spd_4 = 0;
            int eauip_second_attr_4 = 0;


			// Does inline, for a single item, the same adding that equipmentBattlePoint does per
			// slot.
			TXTequipment eTable =(TXTequipment) ItemReader.GetInstance().GetTable(item.itemId);
            equip_base_hp_4 += eTable.hp;
            equip_base_str_4 += eTable.str;
            equip_base_inte_4 += eTable.inte;
            equip_base_def_4 += eTable.def;
            equip_base_res_4 += eTable.res;

            // The built-in secondary stat is added before the extra rolls, but order does not
            // matter because everything is summed.
            equipmentSecondAttr(eTable.specific_secondary_attribute_id, item.specificSecondaryAttributeValue,
                                    ref equip_second_attr_hp_4,
                                    ref equip_second_attr_str_4,
                                    ref equip_second_attr_inte_4,
                                    ref equip_second_attr_def_4,
                                    ref equip_second_attr_res_4,
                                    ref equip_second_attr_spd_4,
                                    ref eauip_second_attr_4);

            // Extra rolls are optional. Values pair with ids by index, and a missing value counts
            // as 0.
            if (item.secondaryId != null)
            {
                for (int i = 0; i < item.secondaryId.Length; i++)
                {
                    sbyte aid = item.secondaryId[i];

                    short value = 0;
                    if (item.secondaryValue != null && item.secondaryValue.Length > i)
                    {
                        value = item.secondaryValue[i];
                    }
                    equipmentSecondAttr(aid, value,
                                        ref equip_second_attr_hp_4,
                                        ref equip_second_attr_str_4,
                                        ref equip_second_attr_inte_4,
                                        ref equip_second_attr_def_4,
                                        ref equip_second_attr_res_4,
                                        ref equip_second_attr_spd_4,
                                        ref eauip_second_attr_4);
                }
            }
			
			// Points are unscaled, since this method takes no percents.
			int hp_battle_point = (int)GFormula.runFormula("hp_battle_point",hp_point,pCharacter.encHp, equip_base_hp_4, equip_second_attr_hp_4);	
			int att_battle_point = (int)GFormula.runFormula("str_battle_point",att_point,pCharacter.encStr,equip_base_str_4, equip_second_attr_str_4);	
			int inte_battle_point = (int)GFormula.runFormula("inte_battle_point",inte_point,pCharacter.encInt,equip_base_inte_4, equip_second_attr_inte_4);	
			int def_battle_point = (int)GFormula.runFormula("def_battle_point",def_point,pCharacter.encDef,equip_base_def_4, equip_second_attr_def_4);	
            int res_battle_point = (int)GFormula.runFormula("res_battle_point", res_point, pCharacter.encRes, equip_base_res_4, equip_second_attr_res_4);

            int equip_battle_point_without_mainattr = (int)GFormula.runFormula("equip_battle_point_without_mainattr",
                eauip_second_attr_4, equip_second_attr_hp_4, equip_second_attr_str_4, equip_second_attr_inte_4, equip_second_attr_def_4, equip_second_attr_res_4, equip_second_attr_spd_4);	

            int count_battel_point = (int)GFormula.runFormula("battle_point",
                hp_battle_point, att_battle_point, inte_battle_point, def_battle_point, res_battle_point, equip_battle_point_without_mainattr,
				passiveSkillNum, mainAttr);
            return count_battel_point;
		}



		/// <summary>
		/// Works like GetCharacterBattlePoint without percents, except that each computed stat
		/// point is replaced by the matching cAttribute value when that value is nonzero. A zero
		/// keeps the formula result. Example: a strength of 500 in cAttribute makes att_point 500
		/// whatever the level or plus.
		/// </summary>
		public static int GetChallengeEnemyBattlePoint(PCharacter pCharacter, List<PItem> itemList, CharacterAttribute cAttribute ){

            TXTcharacter cTable = CharacterReader.GetInstance().GetTable(pCharacter.characterId);

            int mainAttr = 9;
			TXTskill skillT_1=SkillReader.GetInstance().GetTable(cTable.skill_1,1);
			if(skillT_1!=null){
				mainAttr = skillT_1.attrribute;
			}

            // The passive count still comes from the table and plus and is not overridden by
            // cAttribute.
            int passiveSkillNum = 0;
			int equip_base_hp_4 = 0;
			int equip_base_str_4 = 0;
			int equip_base_inte_4 = 0;
			int equip_base_def_4 = 0;
            int equip_base_res_4 = 0;

            int equip_second_attr_hp_4 = 0;
            int equip_second_attr_str_4 = 0;
            int equip_second_attr_inte_4 = 0;
            int equip_second_attr_def_4 = 0;
            int equip_second_attr_res_4 = 0;
            int equip_second_attr_spd_4 = 0;
            int eauip_second_attr_4 = 0;


            if (cTable.p_skill_1 > 0)
            {
                passiveSkillNum++;
            }
            if (cTable.p_skill_2 > 0 && pCharacter.plus >= (sbyte)GFormula.runFormula("second_p_skill_unlock_plus_lv"))
            {
                passiveSkillNum++;
            }
            if (cTable.p_skill_3 > 0 && pCharacter.plus >= (sbyte)GFormula.runFormula("third_p_skill_unlock_plus_lv"))
            {
                passiveSkillNum++;
            }

            int hp_point = (int)GFormula.runFormula("character_attr",
				cTable.hp, cTable.hp_grow, pCharacter.plus, pCharacter.lv);
			// HP comes from cAttribute.HP, and the other four stats come from baseValue indexed by
			// CharAttrType.
			if (cAttribute.HP != 0) {
				hp_point = cAttribute.HP;
			}

			int att_point = (int)GFormula.runFormula("character_attr",
				cTable.str, cTable.str_grow, pCharacter.plus, pCharacter.lv);
			if(cAttribute.baseValue[CharAttrType.Strength] != 0){
				att_point = cAttribute.baseValue[CharAttrType.Strength];
			}

			int inte_point = (int)GFormula.runFormula("character_attr",
				cTable.inte, cTable.inte_grow, pCharacter.plus, pCharacter.lv);
			if(cAttribute.baseValue[CharAttrType.Intelligent] != 0){
				inte_point = cAttribute.baseValue[CharAttrType.Intelligent];
			}

            int def_point = (int)GFormula.runFormula("character_attr", cTable.def, cTable.def_grow, pCharacter.plus, pCharacter.lv);
			if(cAttribute.baseValue[CharAttrType.Defence] != 0){
				def_point = cAttribute.baseValue[CharAttrType.Defence];
			}

            int res_point = (int)GFormula.runFormula("character_attr", cTable.res, cTable.res_grow, pCharacter.plus, pCharacter.lv);	
			if(cAttribute.baseValue[CharAttrType.Resistence] != 0){
				res_point = cAttribute.baseValue[CharAttrType.Resistence];
			}

            // Equipment still comes from the character's own slots, so overridden stats still get
            // equipment bonuses added.
            equipmentBattlePoint(itemList, pCharacter.equipment1,
                        ref equip_base_hp_4,
			            ref equip_base_str_4,
			            ref equip_base_inte_4,
			            ref equip_base_def_4,
                        ref equip_base_res_4,
                        ref equip_second_attr_hp_4,
                        ref equip_second_attr_str_4,
                        ref equip_second_attr_inte_4,
                        ref equip_second_attr_def_4,
                        ref equip_second_attr_res_4,
                        ref equip_second_attr_spd_4,
                        ref eauip_second_attr_4);

            equipmentBattlePoint(itemList, pCharacter.equipment2,
                                 ref equip_base_hp_4,
			                     ref equip_base_str_4,
			                     ref equip_base_inte_4,
			                     ref equip_base_def_4,
                                 ref equip_base_res_4,
                        ref equip_second_attr_hp_4,
                        ref equip_second_attr_str_4,
                        ref equip_second_attr_inte_4,
                        ref equip_second_attr_def_4,
                        ref equip_second_attr_res_4,
                        ref equip_second_attr_spd_4,
                        ref eauip_second_attr_4);

            equipmentBattlePoint(itemList, pCharacter.equipment3,
                                 ref equip_base_hp_4,
			                     ref equip_base_str_4,
			                     ref equip_base_inte_4,
			                     ref equip_base_def_4,
                                 ref equip_base_res_4,
                        ref equip_second_attr_hp_4,
                        ref equip_second_attr_str_4,
                        ref equip_second_attr_inte_4,
                        ref equip_second_attr_def_4,
                        ref equip_second_attr_res_4,
                        ref equip_second_attr_spd_4,
                        ref eauip_second_attr_4);

            equipmentBattlePoint(itemList, pCharacter.equipment4,
                                 ref equip_base_hp_4,
			                     ref equip_base_str_4,
			                     ref equip_base_inte_4,
			                     ref equip_base_def_4,
                                 ref equip_base_res_4,
                        ref equip_second_attr_hp_4,
                        ref equip_second_attr_str_4,
                        ref equip_second_attr_inte_4,
                        ref equip_second_attr_def_4,
                        ref equip_second_attr_res_4,
                        ref equip_second_attr_spd_4,
                        ref eauip_second_attr_4);

            // Enhancement values come from pCharacter even when a base point was overridden.
            int hp_battle_point = (int)GFormula.runFormula("hp_battle_point", hp_point, pCharacter.encHp, equip_base_hp_4, equip_second_attr_hp_4);	
			int att_battle_point = (int)GFormula.runFormula("str_battle_point",att_point,pCharacter.encStr,equip_base_str_4, equip_second_attr_str_4);	
			int inte_battle_point = (int)GFormula.runFormula("inte_battle_point",inte_point,pCharacter.encInt,equip_base_inte_4, equip_second_attr_inte_4);	
			int def_battle_point = (int)GFormula.runFormula("def_battle_point",def_point,pCharacter.encDef,equip_base_def_4, equip_second_attr_def_4);	
            int res_battle_point = (int)GFormula.runFormula("res_battle_point", res_point, pCharacter.encRes, equip_base_res_4, equip_second_attr_res_4);

            int equip_battle_point_without_mainattr = (int)GFormula.runFormula("equip_battle_point_without_mainattr",
                eauip_second_attr_4, equip_second_attr_hp_4, equip_second_attr_str_4, equip_second_attr_inte_4, equip_second_attr_def_4, equip_second_attr_res_4, equip_second_attr_spd_4);	

            int count_battel_point = (int)GFormula.runFormula("battle_point",
                hp_battle_point, att_battle_point, inte_battle_point, def_battle_point, res_battle_point, equip_battle_point_without_mainattr,
                passiveSkillNum, mainAttr);


            return count_battel_point;
		
		
		}

		
	}
}
