/*
 * Builds and resets a battle character's numeric attributes from table rows, enhancement values
 * and equipment. Three dictionaries keyed by CharAttrType hold the figures. baseValue is the built
 * total, and selfValue keeps the character's own stats before enhancements and equipment wherever
 * a branch records them. value is the working copy that ClearChange refills from baseValue.
 * Construction zero-fills all three, then each table branch writes baseValue, calls ClearChange
 * and sets MaxHP, HP, MaxMP and MP explicitly; WeakenAttribute and dungeonEnemyAbilityUp later
 * rescale baseValue in per-mille steps and restart HP at the new maximum.
 */
using System;

using static g.txt.TXTFactory;
using System.Collections.Generic;

namespace legend.battle.logic
{
    /// <summary>
    /// The zero-fill at the start of each constructor puts a key for every CharAttrType in all
    /// three dictionaries, so later indexer reads and += work; an equipment ability id with no
    /// matching enum member has no key, and the += on it throws KeyNotFoundException.
    /// </summary>
    public class CharacterAttribute
    {
        /// <summary>
        /// 基础属性
        /// </summary>
        public Dictionary<CharAttrType, int> value = new Dictionary<CharAttrType, int>();

        /// <summary>
        /// 基本属性
        /// </summary>
        public Dictionary<CharAttrType, int> baseValue = new Dictionary<CharAttrType, int>();

        /// <summary>
        /// 记录当前角色自身值，用来给队长技体系提供非Buff驱动的数据驱动支撑
        /// </summary>
        public Dictionary<CharAttrType, int> selfValue = new Dictionary<CharAttrType, int>();

        /// <summary>
        /// Hp
        /// </summary>
        public int HP { get; set; }

        /// <summary>
        /// Mp
        /// </summary>
        public int MP { get; set; }


        /// <summary>
        /// 角色属性
        /// </summary>
        public CharacterElement Element;

        /// <summary>
        /// 角色种族
        /// </summary>
        public CharacterRace Race;

        /// <summary>
        /// 角色性别
        /// </summary>
        public CharacterSex Sex;

        /// <summary>
        /// 锁定站排
        /// </summary>
        public bool IsAtFirstRow = false;

        /// <summary>
        /// 强制先手
        /// </summary>
        public bool IsFirstHand = false;

        /// <summary>
        /// 不闪避
        /// </summary>
        public bool NoDodge = false;

        /// <summary>
        /// 无法释放主动技能
        /// </summary>
        public bool NormalAttackOnly = false;

        /// <summary>
        /// 行动前花费双倍MP  卡巴安震撼环改为必杀时消耗双倍mp
        /// </summary>
        public bool CostExtraMP = false;

        /// <summary>
        /// 行动前不需要花费MP
        /// </summary>
        public bool CostLessMP = false;

        /// <summary>
        /// 聪明面具，无视职业系副属性
        /// </summary>
        public bool CanSeeThrough = false;

        /// <summary>
        /// 法力绯红用 致命伤害免疫盾
        /// </summary>
        public bool HasStrongShield = false;

        /// <summary>
        /// 基本保护盾 对所有伤害都有保护
        /// </summary>
        public bool HasProtectedShield = false;

        /// <summary>
        /// 有重生技能
        /// </summary>
        public bool HasRebornSkill = false;

        /// <summary>
        /// 行动计数，天命狩使用 2021/4/23新增
        /// </summary>
        public bool alreadyActThisTurn = false;

        /// <summary>
        /// 属性抗性
        /// </summary>
        public int[] ElementResist = new int[6];

        /// <summary>
        /// 当前人物的站位置，横向ID 0，1，2
        /// </summary>
        public int posID = 0;

        /// <summary>
        /// 当前人物当前攻击ui效果和音效
        /// </summary>
        public AttackAttributeStruct aaData;

        /// <summary>
        /// 角色BUFF签名数据
        /// </summary>
        public Dictionary<BuffType, Dictionary<int, BuffSignData>> buffSignDataHash = new Dictionary<BuffType, Dictionary<int, BuffSignData>>();

        /// <summary>
        /// 角色装备包含的技能
        /// </summary>
        public List<int> equipmentSkills = new List<int>();

        /// <summary>
        /// 角色灵魂石包含的技能
        /// </summary>
        public List<int> soulStoneSkills = new List<int>();

        /// <summary>
        /// 角色初始HP
        /// </summary>
        public int BaseBaseMaxHP = 0;

        /// <summary>
        /// CharacterAttribute
        /// </summary>
        /// <param name="charTableType">角色表</param>
        /// <param name="level">等级</param>
        /// <param name="pcharacter">玩家自建角色Pcharacter</param>
        /// <param name="ownership">角色归属</param>
        /// <see cref="CharacterOwnership"/>
        public CharacterAttribute(
            CharacterTableType charTableType,
            int characterID,
            int enemyID,
            int level,
            int posID,
            com.tellaren.legend.net.protocol.PCharacter pcharacter,
            CharacterOwnership ownership = CharacterOwnership.Self)
        {
            // localtest模式下，用character表作为enemy的数据
            if (LocalTestApp.GetInstance().localTest && !LocalTestApp.GetInstance().isLoadLevelTxt)
            {
                // With local test on and level text not loaded, an Enemy request is rebuilt from
                // the Character table, so characterID is used and enemyID is ignored.
                charTableType = CharacterTableType.Character;
            }

            // baseValue is zeroed first and the other two copy from it, so all three start
            // identical at zero.
            foreach (CharAttrType item in Enum.GetValues(typeof(CharAttrType)))
            {
                baseValue[item] = 0;
                selfValue[item] = baseValue[item];
                value[item] = baseValue[item];
            }

            // There is no default case: any table type other than Character or Enemy leaves every
            // attribute at zero, with HP and MP at 0 and ClearChange never called.
            switch (charTableType)
            {
                case CharacterTableType.Character:
                    // The Character branch reads its base and growth stats from this row;
                    // pcharacter is dereferenced below, so it must not be null here.
                    TXTcharacter char_tb = CharacterReader.GetInstance().GetTable(characterID);

                    this.posID = posID;

                    // plusAttrParam stays 0 when plus is 0 or negative, so the formula then gets
                    // no awakening bonus.
                    int plusAttrParam = 0;
                    if (pcharacter.plus > 0)
                    {
                        plusAttrParam = GetPlusAttrParam(characterID, pcharacter.plus);
                    }

                    // 基本属性
                    baseValue[CharAttrType.Strength] = (int)g.formula.GFormula.runIntFormula(ConstantData.Frm_CharacterAttr, new int[] { char_tb.str, char_tb.str_grow, plusAttrParam, level });
                    // selfValue is captured before encStr is added and before equipment, e.g.
                    // formula 120 and encStr 15 give selfValue 120 and baseValue 135, which
                    // equipment then raises further.
                    selfValue[CharAttrType.Strength] = baseValue[CharAttrType.Strength];
                    baseValue[CharAttrType.Strength] = baseValue[CharAttrType.Strength] + pcharacter.encStr;

                    baseValue[CharAttrType.Defence] = (int)g.formula.GFormula.runIntFormula(ConstantData.Frm_CharacterAttr, new int[] { char_tb.def, char_tb.def_grow, plusAttrParam, level });
                    selfValue[CharAttrType.Defence] = baseValue[CharAttrType.Defence];
                    baseValue[CharAttrType.Defence] = baseValue[CharAttrType.Defence] + pcharacter.encDef;

                    baseValue[CharAttrType.Intelligent] = (int)g.formula.GFormula.runIntFormula(ConstantData.Frm_CharacterAttr, new int[] { char_tb.inte, char_tb.inte_grow, plusAttrParam, level });
                    selfValue[CharAttrType.Intelligent] = baseValue[CharAttrType.Intelligent];
                    baseValue[CharAttrType.Intelligent] = baseValue[CharAttrType.Intelligent] + pcharacter.encInt;

                    baseValue[CharAttrType.Resistence] = (int)g.formula.GFormula.runIntFormula(ConstantData.Frm_CharacterAttr, new int[] { char_tb.res, char_tb.res_grow, plusAttrParam, level });
                    selfValue[CharAttrType.Resistence] = baseValue[CharAttrType.Resistence];
                    baseValue[CharAttrType.Resistence] = baseValue[CharAttrType.Resistence] + pcharacter.encRes;

                    // Speed comes straight from the table with no level formula or enhancement, so
                    // selfValue Speed is the raw table value.
                    baseValue[CharAttrType.Speed] = (int)char_tb.spd;
                    selfValue[CharAttrType.Speed] = baseValue[CharAttrType.Speed];

                    // Element goes through CastElement, so an unrecognised table string becomes
                    // NONE; race1 and race2 are cast directly to the enums.
                    Element = CastElement(char_tb.element);
                    Race = (CharacterRace)char_tb.race1;
                    Sex = (CharacterSex)char_tb.race2;

                    // These two fixed values are the same in every construction path and are not
                    // touched by equipment main abilities.
                    baseValue[CharAttrType.MPRecovery] = 20;
                    baseValue[CharAttrType.RecoveryFactor] = 100;

                    // MaxHP follows the same order as the four stats: formula result into
                    // selfValue, then encHp added to baseValue only.
                    baseValue[CharAttrType.MaxHP] = (int)g.formula.GFormula.runIntFormula(ConstantData.Frm_CharacterAttr, new int[] { char_tb.hp, char_tb.hp_grow, plusAttrParam, level });
                    selfValue[CharAttrType.MaxHP] = baseValue[CharAttrType.MaxHP];
                    baseValue[CharAttrType.MaxHP] = baseValue[CharAttrType.MaxHP] + pcharacter.encHp;

                    List<EquipmentData> equipments_List = null;
                    // In local test the equipment comes from testChars indexed by posID, so posID
                    // must be a valid index there; otherwise it is built from pcharacter's
                    // equipment list.
                    if (LocalTestApp.GetInstance().localTest)
                    {
                        equipments_List = LocalTestApp.GetInstance().testChars[this.posID].CreateEquipmentList();
                    }
                    else
                    {
                        equipments_List = GameData.GetInstance().GetEquipmentList(pcharacter, pcharacter.equipments);
                    }
                    // Each item adds its main, unlocked sub, and special ability values to
                    // baseValue and records its skill id; nothing here caps the totals.
                    foreach (EquipmentData data in equipments_List)
                    {
                        foreach (EquipmentData.MainAbilityData ability in data.mainAbility)
                        {
                            // Main ability types other than the seven listed are ignored.
                            switch (ability.abilityType)
                            {
                                case ConstantAbility.Str:
                                    baseValue[CharAttrType.Strength] += ability.GetValue();
                                    break;
                                case ConstantAbility.Def:
                                    baseValue[CharAttrType.Defence] += ability.GetValue();
                                    break;
                                case ConstantAbility.Int:
                                    baseValue[CharAttrType.Intelligent] += ability.GetValue();
                                    break;
                                case ConstantAbility.Res:
                                    baseValue[CharAttrType.Resistence] += ability.GetValue();
                                    break;
                                case ConstantAbility.Spd:
                                    baseValue[CharAttrType.Speed] += ability.GetValue();
                                    break;
                                case ConstantAbility.Hp:
                                    baseValue[CharAttrType.MaxHP] += ability.GetValue();
                                    break;
                                case ConstantAbility.Mp:
                                    // MaxMP collects equipment MP first; the table mp is added
                                    // after the loop.
                                    baseValue[CharAttrType.MaxMP] += ability.GetValue();
                                    break;
                            }
                        }
                        foreach (EquipmentData.SubAbilityData ability in data.subAbility)
                        {
                            // Locked sub abilities add nothing; unlocked ones add to the attribute
                            // whose enum value equals their id.
                            if (!ability.isLock)
                                baseValue[(CharAttrType)ability.id] += ability.GetValue();
                        }
                        // Only this Character branch applies specialAbility; the Enemy branch
                        // skips it.
                        if (data.specialAbility != null)
                            baseValue[(CharAttrType)(data.specialAbility.id)] += data.specialAbility.GetValue();
                        if (data.skill != null)
                        {
                            // Skill ids are appended in equipment order, and duplicates are kept.
                            equipmentSkills.Add(data.skill.skillId);
                        }
                    }

                    // Unlike the four stats, selfValue MaxMP is taken after equipment, so it
                    // includes equipment MP bonuses.
                    baseValue[CharAttrType.MaxMP] += char_tb.mp;
                    selfValue[CharAttrType.MaxMP] = baseValue[CharAttrType.MaxMP];

                    // 清除变化值
                    ClearChange();

                    //计算血量
                    BaseBaseMaxHP = baseValue[CharAttrType.MaxHP];
                    // ClearChange has already copied baseValue into value, so this only restates
                    // MaxHP; HP then starts full.
                    value[CharAttrType.MaxHP] = baseValue[CharAttrType.MaxHP];
                    HP = value[CharAttrType.MaxHP];

                    //计算MP
                    value[CharAttrType.MaxMP] = baseValue[CharAttrType.MaxMP];
                    // Starting MP is the plus-based formula plus InitMP from baseValue, which only
                    // equipment sub or special abilities can raise here; nothing clamps it to
                    // MaxMP.
                    MP = g.formula.GFormula.runIntFormula(ConstantData.Frm_Init_Start_Mana, new int[] { pcharacter.plus }) + baseValue[CharAttrType.InitMP];
                    break;

                // The enemy row supplies stats and equipment, and its no field selects the
                // Character row used only for element, race and sex.
                case CharacterTableType.Enemy:
                    TXTenemy enemy_tb = EnemyReader.GetInstance().GetTable(enemyID);
                    TXTcharacter enemy = CharacterReader.GetInstance().GetTable(enemy_tb.no);

                    this.posID = posID;

                    // 基本属性
                    baseValue[CharAttrType.Strength] = enemy_tb.str;
                    // Enemy stats are used as stored, with no level formula or enhancement, and
                    // selfValue is never filled in this branch, so it stays zero.
                    baseValue[CharAttrType.Defence] = enemy_tb.def;
                    baseValue[CharAttrType.Intelligent] = enemy_tb.inte;
                    baseValue[CharAttrType.Resistence] = enemy_tb.res;
                    baseValue[CharAttrType.Speed] = enemy_tb.spd;
                    baseValue[CharAttrType.CriticalRateLevel] = enemy_tb.crit_rate;
                    baseValue[CharAttrType.AccuracyLevel] = enemy_tb.hit_rate;
                    baseValue[CharAttrType.DodgeLevel] = enemy_tb.dodge_rate;

                    Element = CastElement(enemy.element);
                    Race = (CharacterRace)enemy.race1;
                    Sex = (CharacterSex)enemy.race2;

                    baseValue[CharAttrType.MPRecovery] = 20;
                    baseValue[CharAttrType.RecoveryFactor] = 100;

                    // Each of the four slots is skipped when its id is 0; Create must return an
                    // EquipmentData, or the cast throws InvalidCastException.
                    List<EquipmentData> enemyEquipments_List = new List<EquipmentData>();
                    if (enemy_tb.helmet != 0)
                        enemyEquipments_List.Add((EquipmentData)BaseTxtItemData.Create(enemy_tb.helmet, 1));
                    if (enemy_tb.weapon != 0)
                        enemyEquipments_List.Add((EquipmentData)BaseTxtItemData.Create(enemy_tb.weapon, 1));
                    if (enemy_tb.armor != 0)
                        enemyEquipments_List.Add((EquipmentData)BaseTxtItemData.Create(enemy_tb.armor, 1));
                    if (enemy_tb.accessory != 0)
                        enemyEquipments_List.Add((EquipmentData)BaseTxtItemData.Create(enemy_tb.accessory, 1));

                    // Same accumulation as the Character branch, except that specialAbility is not
                    // applied.
                    foreach (EquipmentData data in enemyEquipments_List)
                    {
                        foreach (EquipmentData.MainAbilityData ability in data.mainAbility)
                        {
                            switch (ability.abilityType)
                            {
                                case ConstantAbility.Str:
                                    baseValue[CharAttrType.Strength] += ability.GetValue();
                                    break;
                                case ConstantAbility.Def:
                                    baseValue[CharAttrType.Defence] += ability.GetValue();
                                    break;
                                case ConstantAbility.Int:
                                    baseValue[CharAttrType.Intelligent] += ability.GetValue();
                                    break;
                                case ConstantAbility.Res:
                                    baseValue[CharAttrType.Resistence] += ability.GetValue();
                                    break;
                                case ConstantAbility.Spd:
                                    baseValue[CharAttrType.Speed] += ability.GetValue();
                                    break;
                                case ConstantAbility.Hp:
                                    baseValue[CharAttrType.MaxHP] += ability.GetValue();
                                    break;
                                case ConstantAbility.Mp:
                                    baseValue[CharAttrType.MaxMP] += ability.GetValue();
                                    break;
                            }
                        }
                        foreach (EquipmentData.SubAbilityData ability in data.subAbility)
                        {
                            if (!ability.isLock)
                                baseValue[(CharAttrType)ability.id] += ability.GetValue();
                        }
                        if (data.skill != null)
                        {
                            equipmentSkills.Add(data.skill.skillId);
                        }
                    }

                    // 清除变化值
                    ClearChange();

                    //計算血量
                    baseValue[CharAttrType.MaxHP] = enemy_tb.hp;
                    // MaxHP was just overwritten with the table hp after the equipment loop, so
                    // equipment Hp bonuses do not reach enemy HP; since ClearChange ran earlier,
                    // value MaxHP is updated by hand here.
                    BaseBaseMaxHP = baseValue[CharAttrType.MaxHP];
                    value[CharAttrType.MaxHP] = baseValue[CharAttrType.MaxHP];
                    HP = value[CharAttrType.MaxHP];

                    //計算MP
                    baseValue[CharAttrType.MaxMP] = 100;
                    // MaxMP is forced to 100, dropping any equipment MP bonus; pcharacter is
                    // dereferenced below, so it must not be null even for enemies.
                    value[CharAttrType.MaxMP] = baseValue[CharAttrType.MaxMP];
                    MP = g.formula.GFormula.runIntFormula(ConstantData.Frm_Init_Start_Mana, new int[] { pcharacter.plus }) + baseValue[CharAttrType.InitMP];

                    break;
            }
        }

        /// <summary>
        /// CharacterAttribute
        /// </summary>
        /// <param name="characterId">角色表</param>
        /// <param name="randomRate">随机分配比例0～1000</param>
        /// <param name="standardBattlePoint">相对于当前地下城提供的基准战力比</param>
        public CharacterAttribute(int characterId, int randomRate, int standardBattlePoint, CharacterTableType charTableType, int posID, com.tellaren.legend.net.protocol.PCharacter pcharacter)
        {
            // This constructor builds a challenge character: five stats from the challenge library
            // scaled by two per-mille factors, other details from the character table.
            foreach (CharAttrType item in Enum.GetValues(typeof(CharAttrType)))
            {
                baseValue[item] = 0;
                selfValue[item] = baseValue[item];
                value[item] = baseValue[item];
            }

            // Unlike the table constructor, there is no local-test redirection and no equipment or
            // enhancement here.
            this.posID = posID;

            //计算白字面板值,用传入的rate和setardBattlePoint全局属性修正白字面板的设定值
            fix64 rate = (fix64)randomRate;
            // Both factors are per mille: base_str 200, randomRate 900 and standardBattlePoint
            // 1200 give 200*900/1000 = 180, then 180*1200/1000 = 216.
            fix64 standardBattlePointRateModifierN = (fix64)standardBattlePoint;
            // Both tables are looked up with the same characterId.
            TXTchallenge_charalib char_tb = ChallengeCharaLibReader.GetInstance().GetTable(characterId);
            TXTcharacter enemy = CharacterReader.GetInstance().GetTable(characterId);

            // Only base values are used, with no growth or level term, and selfValue is not set
            // for these five stats.
            baseValue[CharAttrType.Strength] = (int)((fix64)char_tb.base_str * rate / (fix64)1000 * standardBattlePointRateModifierN / (fix64)1000);
            baseValue[CharAttrType.Defence] = (int)((fix64)char_tb.base_def * rate / (fix64)1000 * standardBattlePointRateModifierN / (fix64)1000);
            baseValue[CharAttrType.Intelligent] = (int)((fix64)char_tb.base_int * rate / (fix64)1000 * standardBattlePointRateModifierN / (fix64)1000);
            baseValue[CharAttrType.Resistence] = (int)((fix64)char_tb.base_res * rate / (fix64)1000 * standardBattlePointRateModifierN / (fix64)1000);
            baseValue[CharAttrType.MaxHP] = (int)((fix64)char_tb.base_hp * rate / (fix64)1000 * standardBattlePointRateModifierN / (fix64)1000);
            // Speed is neither scaled by the two factors nor affected by level.
            baseValue[CharAttrType.Speed] = (int)enemy.spd;
            selfValue[CharAttrType.Speed] = baseValue[CharAttrType.Speed];

            Element = CastElement(enemy.element);
            Race = (CharacterRace)enemy.race1;
            Sex = (CharacterSex)enemy.race2;

            baseValue[CharAttrType.MPRecovery] = 20;
            baseValue[CharAttrType.RecoveryFactor] = 100;

            // 清除变化值
            ClearChange();

            //計算血量
            BaseBaseMaxHP = baseValue[CharAttrType.MaxHP];
            // HP starts at the scaled MaxHP, e.g. base_hp 5000 with factors 1000 and 800 gives
            // 4000.
            value[CharAttrType.MaxHP] = baseValue[CharAttrType.MaxHP];
            HP = value[CharAttrType.MaxHP];

            //計算MP
            baseValue[CharAttrType.MaxMP] = 100;
            // No equipment is applied, so InitMP is still zero and MP equals the plus-based
            // formula alone; pcharacter must not be null.
            value[CharAttrType.MaxMP] = baseValue[CharAttrType.MaxMP];
            MP = g.formula.GFormula.runIntFormula(ConstantData.Frm_Init_Start_Mana, new int[] { pcharacter.plus }) + baseValue[CharAttrType.InitMP];
        }

        /// <summary>
        /// 属性体系转换
        /// </summary>
        /// <param name="elementStr"></param>
        /// <returns></returns>
        public CharacterElement CastElement(string elementStr)
        {
            // Matching is exact and case-sensitive on six uppercase names; lowercase, other text
            // or null all return NONE.
            switch (elementStr)
            {
                case "FIRE":
                    return CharacterElement.FIRE;
                case "WATER":
                    return CharacterElement.WATER;
                case "AIR":
                    return CharacterElement.AIR;
                case "EARTH":
                    return CharacterElement.EARTH;
                case "LIGHT":
                    return CharacterElement.LIGHT;
                case "DARKNESS":
                    return CharacterElement.DARKNESS;
                default:
                    return CharacterElement.NONE;
            }
        }

        /// <summary>
        /// 增加角色觉醒后额外的属性参数
        /// </summary>
        /// <param name="charID"></param>
        /// <param name="plus"></param>
        /// <returns></returns>
        protected int GetPlusAttrParam(int charID, int plus)
        {
            int attrValue = 0;

            // The awakening row is chosen by the plus level, and the column within it by the
            // character's awaken_type.
            TXTcharacter_awaken char_awaken_tb = CharacterAwakenReader.GetInstance().GetTable(plus);
            TXTcharacter char_tab_data = CharacterReader.GetInstance().GetTable(charID);

            int attr_type = char_tab_data.awaken_type;
            // Types 0 through 5 pick the matching column; any other value, negative ones included,
            // falls back to awaken_attr_5.
            switch (attr_type)
            {
                case 0:
                    attrValue = CharacterAwakenReader.GetInstance().GetTable(plus).awaken_attr_0;
                    break;
                case 1:
                    attrValue = CharacterAwakenReader.GetInstance().GetTable(plus).awaken_attr_1;
                    break;
                case 2:
                    attrValue = CharacterAwakenReader.GetInstance().GetTable(plus).awaken_attr_2;
                    break;
                case 3:
                    attrValue = CharacterAwakenReader.GetInstance().GetTable(plus).awaken_attr_3;
                    break;
                case 4:
                    attrValue = CharacterAwakenReader.GetInstance().GetTable(plus).awaken_attr_4;
                    break;
                case 5:
                    attrValue = CharacterAwakenReader.GetInstance().GetTable(plus).awaken_attr_5;
                    break;
                default:
                    attrValue = CharacterAwakenReader.GetInstance().GetTable(plus).awaken_attr_5;
                    break;
            }

            return attrValue;
        }

        /// <summary>
        /// 根据所给系数修改角色属性
        /// 需要额外处理的属性:Speed,MaxMP
        /// </summary>
        /// <param name="_coefficient">属性系数，千分比，默认1000为常数</param>
        public void WeakenAttribute(int _coefficient = 1000)
        {
            // The coefficient is per mille: Strength 500 with 800 becomes 400, and the default
            // 1000 leaves values unchanged.
            fix64 coefficient = (fix64)_coefficient;
            foreach (CharAttrType item in Enum.GetValues(typeof(CharAttrType)))
            {
                // Every attribute except Speed and MaxMP is scaled, including MPRecovery,
                // RecoveryFactor and InitMP; e.g. RecoveryFactor 100 with 800 becomes 80.
                switch (item)
                {
                    case CharAttrType.Speed:
                        //SPD也有dcformula,不参与减弱系数运算
                        break;
                    case CharAttrType.MaxMP:
                        //dcformula,不参与减弱系数运算
                        break;
                    default:
                        baseValue[item] = (int)((fix64)baseValue[item] * coefficient / (fix64)1000);
                        break;
                }
            }
            //计算血量
            BaseBaseMaxHP = baseValue[CharAttrType.MaxHP];
            // Only value MaxHP and HP are refreshed; other entries in value keep their old numbers
            // until ClearChange copies baseValue again, and selfValue is untouched.
            value[CharAttrType.MaxHP] = baseValue[CharAttrType.MaxHP];
            HP = value[CharAttrType.MaxHP];
        }

        /// <summary>
        /// Two per-mille factors: hpCoefficient scales MaxHP, e.g. 10000 with 1500 gives 15000, and
        /// fourAttributeCoefficient scales Strength, Intelligent, Defence and Resistence; Speed and
        /// all other attributes are left as they are.
        /// </summary>
        public void dungeonEnemyAbilityUp(int _hpCoefficient, int _fourAttributeCoefficient)
        {
            fix64 hpCoefficient = (fix64)_hpCoefficient;
            fix64 fourAttributeCoefficient = (fix64)_fourAttributeCoefficient;
            baseValue[CharAttrType.MaxHP] = (int)((fix64)baseValue[CharAttrType.MaxHP] * hpCoefficient / (fix64)1000);
            baseValue[CharAttrType.Strength] = (int)((fix64)baseValue[CharAttrType.Strength] * fourAttributeCoefficient / (fix64)1000);
            baseValue[CharAttrType.Intelligent] = (int)((fix64)baseValue[CharAttrType.Intelligent] * fourAttributeCoefficient / (fix64)1000);
            baseValue[CharAttrType.Defence] = (int)((fix64)baseValue[CharAttrType.Defence] * fourAttributeCoefficient / (fix64)1000);
            baseValue[CharAttrType.Resistence] = (int)((fix64)baseValue[CharAttrType.Resistence] * fourAttributeCoefficient / (fix64)1000);
            // As in WeakenAttribute, HP restarts at the new MaxHP, and value is refreshed for
            // MaxHP only.
            BaseBaseMaxHP = baseValue[CharAttrType.MaxHP];
            value[CharAttrType.MaxHP] = baseValue[CharAttrType.MaxHP];
            HP = value[CharAttrType.MaxHP];
        }

        /**
         * 清除变化值
         */

        public void ClearChange()
        {
            // Copying every baseValue entry into value discards any changes made to value since
            // the last copy; HP, MP, selfValue and buffSignDataHash are not touched.
            foreach (CharAttrType item in Enum.GetValues(typeof(CharAttrType)))
            {
                value[item] = baseValue[item];
            }

            // Eight flags are reset here; IsAtFirstRow, HasProtectedShield and alreadyActThisTurn
            // keep their values.
            IsFirstHand = false;
            CanSeeThrough = false;
            HasStrongShield = false;
            NoDodge = false;
            NormalAttackOnly = false;
            CostExtraMP = false;
            CostLessMP = false;
            HasRebornSkill = false;

            // The bound 6 matches the length ElementResist is created with; changing one requires
            // changing the other.
            for (int i = 0; i < 6; i++)
            {
                ElementResist[i] = 0;
            }
        }
    }
}
