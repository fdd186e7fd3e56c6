/*
 * Combines one character's server record (PCharacter) with its rows from the character,
 * radar-rank, skill, level-up, evolve and awaken tables, and exposes display text, sprite names,
 * stats and upgrade costs. Every construction path loads the table rows and resolves four active
 * skills in UpdateNormalData, then builds a CharacterAttribute and a battle point; many getters
 * read those cached results, while level, exp, plus and enchant counters are read live from the
 * record. The static builders fill a fresh PCharacter through copyfrom, change that record and
 * wrap it in a new CharacterData, so level-up, enchant, awaken and equipment changes can be
 * previewed without touching the target. DoWearEquipment sends a request to the server.
 */
using com.tellaren.legend.net.protocol;
using g.formula;
using static g.txt.TXTFactory;
using legend.battle.logic;
using System;
using System.Collections.Generic;
using System.Text;

public class CharacterData
{
    #region Property
    public int linkId;
    public int linkIndex;
    /// <summary>
    /// Every constructor assigns this field before the attribute is built, so this initial value
    /// never decides which table UpdateAtrribute reads.
    /// </summary>
    private CharacterOwnership m_CharacterOwnership = CharacterOwnership.Self;
    /// <summary>
    /// Holds the computed per-attribute values (selfValue and baseValue indexed by CharAttrType)
    /// and the element; it is rebuilt only by the challenge constructor and by UpdateAtrribute.
    /// </summary>
    private CharacterAttribute m_Atrribute;

    /// <summary>
    /// The record that level, exp, plus, enchant counters and equipment slots are read from on
    /// every access, unlike the table rows and skills below, which are cached.
    /// </summary>
    private PCharacter m_PCharacter;
    /// <summary>
    /// Table rows keyed by characterId, loaded by UpdateNormalData; they go stale if characterId
    /// changes in the record without another UpdateNormalData call.
    /// </summary>
    private TXTcharacter m_TxtCharacter;
    private TXTchara_rank m_TxtRadar;
    /// <summary>
    /// Slot skills resolved by CreateActiveSkill; any of the four may be null when neither this
    /// character nor a later one in its group yields skill data for that slot.
    /// </summary>
    private ActiveSkillData m_ActiveSkillData1;
    private ActiveSkillData m_ActiveSkillData2;
    private ActiveSkillData m_ActiveSkillData3;
    private ActiveSkillData m_ActiveSkillData4;
    /// <summary>
    /// When a constructor is passed null here, it falls back to GameData's pid; only the challenge
    /// constructor leaves it null.
    /// </summary>
    private SByte[] m_CharacterOwnerId;
    private bool m_IsNew;
    /// <summary>
    /// Assigned only on the non-enemy branch of UpdateAtrribute, so it stays 0 for enemies and for
    /// challenge enemies.
    /// </summary>
    private int m_ExpSupply;
    /// <summary>
    /// The group's initial character id as reported by CharacterReader for m_TxtCharacter.group,
    /// refreshed with the other table data.
    /// </summary>
    private int m_InitCharacterId;
    /// <summary>
    /// Recomputed by UpdateAtrribute and by the challenge constructor, each with a different
    /// BattlePointUtil method; changing the record alone does not update it.
    /// </summary>
    private int m_BattlePoint;
    #endregion

    #region Constructor
    /// <summary>
    /// Builds a challenge enemy from a record received as is. It skips Init, so m_IsNew stays false
    /// and m_ExpSupply stays 0, and it uses the challenge-table CharacterAttribute overload, which
    /// takes randomRate and standardBattlePoint.
    /// </summary>
    public CharacterData(PCharacter pCharacter, int randomRate, int standardBattlePoint)
    {
        m_CharacterOwnership = CharacterOwnership.Enemy;
        m_CharacterOwnerId = null;

        // Must be set before UpdateNormalData, which reads characterId and the four skill levels
        // from it.
        m_PCharacter = pCharacter;
        UpdateNormalData();
        m_Atrribute = new CharacterAttribute(pCharacter.characterId, randomRate, standardBattlePoint, CharacterTableType.Challenge, 0, m_PCharacter);
        // Uses the challenge-specific battle point calculation together with the attribute built
        // on the previous line, so the attribute has to exist first.
        m_BattlePoint = BattlePointUtil.GetChallengeEnemyBattlePoint(m_PCharacter, GetEquipmentList(), m_Atrribute);
    }


    /// <summary>
    /// Wraps an existing record; ownership must be set before Init because UpdateAtrribute picks
    /// the character or enemy table from it.
    /// </summary>
    public CharacterData(PCharacter pCharacter, CharacterOwnership ownership = CharacterOwnership.Self, SByte[] ownerId = null)
    {
        m_CharacterOwnership = ownership;
        m_CharacterOwnerId = ownerId;
        if (m_CharacterOwnerId == null)
        {
            m_CharacterOwnerId = GameData.GetInstance().pid;
        }
        Init(pCharacter);
    }

    /// <summary>
    /// Builds a new record from a table id, with every skill level at 1 unless maxSkillLv raises
    /// each one to its skill's maxlv. With maxSkillLv, a slot whose skill data comes back null
    /// keeps level 1, for example when skill_3 has no data, skill3Lv stays 1.
    /// </summary>
    public CharacterData(int characterId, short whichLv = 1, CharacterOwnership ownership = CharacterOwnership.Self, int id = 0, SByte[] ownerId = null, bool maxSkillLv = false)
    {
        PCharacter pCharacter = new PCharacter();
        pCharacter.characterId = characterId;
        pCharacter.lv = whichLv;
        pCharacter.skill1Lv = 1;
        pCharacter.skill2Lv = 1;
        pCharacter.skill3Lv = 1;
        pCharacter.skill4Lv = 1;
        pCharacter.id = id;
        if (maxSkillLv)
        {
            // Reads the table directly because m_TxtCharacter is only loaded later, inside Init.
            TXTcharacter txtChar = CharacterReader.GetInstance().GetTable(characterId);
            // Only this character's own skill ids are tried here; unlike CreateActiveSkill, there
            // is no fallback to other characters in the group when choosing the max level.
            ActiveSkillData activeSkill1 = ActiveSkillData.CreateSkillData(txtChar.skill_1, 1, ConstantCharacterRare.Normal, true);
            ActiveSkillData activeSkill2 = ActiveSkillData.CreateSkillData(txtChar.skill_2, 1, ConstantCharacterRare.Normal, true);
            ActiveSkillData activeSkill3 = ActiveSkillData.CreateSkillData(txtChar.skill_3, 1, ConstantCharacterRare.Normal, true);
            ActiveSkillData activeSkill4 = ActiveSkillData.CreateSkillData(txtChar.skill_4, 1, ConstantCharacterRare.Normal, true);
            // The record's skill level fields are SByte, so maxlv is narrowed with an unchecked
            // cast.
            pCharacter.skill1Lv = activeSkill1 != null ? (SByte)activeSkill1.maxlv : (SByte)1;
            pCharacter.skill2Lv = activeSkill2 != null ? (SByte)activeSkill2.maxlv : (SByte)1;
            pCharacter.skill3Lv = activeSkill3 != null ? (SByte)activeSkill3.maxlv : (SByte)1;
            pCharacter.skill4Lv = activeSkill4 != null ? (SByte)activeSkill4.maxlv : (SByte)1;
        }
        m_CharacterOwnership = ownership;
        m_CharacterOwnerId = ownerId;
        if (m_CharacterOwnerId == null)
        {
            m_CharacterOwnerId = GameData.GetInstance().pid;
        }
        Init(pCharacter);
    }

    //用于敌人的创建
    public CharacterData(int enemyId, int characterId, short whichLv)
    {
        // Builds an enemy record with id 0, the given level and every skill level at 1; enemyId is
        // handed to Init so the attribute comes from the enemy table instead of the character
        // table.
        PCharacter pCharacter = new PCharacter();
        pCharacter.characterId = characterId;
        pCharacter.lv = whichLv;
        pCharacter.skill1Lv = 1;
        pCharacter.skill2Lv = 1;
        pCharacter.skill3Lv = 1;
        pCharacter.skill4Lv = 1;
        pCharacter.id = 0;
        m_CharacterOwnership = CharacterOwnership.Enemy;
        m_CharacterOwnerId = null;
        if (m_CharacterOwnerId == null)
        {
            m_CharacterOwnerId = GameData.GetInstance().pid;
        }
        // This overload sets m_IsNew to false without asking GameData, unlike Init(PCharacter).
        Init(enemyId, pCharacter);
    }
    #endregion

    #region Public
    public int id
    {
        // 0 for records built by the enemy constructor and for the table-based constructor when no
        // id is passed.
        get { return m_PCharacter.id; }
    }
    public string name
    {
        get { return LocalizationManager.GetInstance().GetString(m_TxtCharacter.name); }
    }
    public string comment
    {
        get { return LocalizationManager.GetInstance().GetString(m_TxtCharacter.comment); }
    }
    public int characterId
    {
        get { return m_PCharacter.characterId; }
    }
    public CharacterType characterType
    {
        // Casts the table id straight to CharacterType, so the enum's numeric values have to match
        // the table ids.
        get { return (CharacterType)m_PCharacter.characterId; }
    }
    public bool locked
    {
        get { return m_PCharacter.locked; }
    }
    public ConstantCharacterRare rare
    {
        get { return (ConstantCharacterRare)m_TxtCharacter.rare; }
    }
    public ConstantCharacterAbilityType abilityType
    {
        get { return (ConstantCharacterAbilityType)m_TxtCharacter.type; }
    }
    public string abilityTypeName
    {
        get
        {
            string abilitytype = string.Empty;
            // Only the four combat types have localization keys; Material_Gold, Material_Exp or
            // any other type passes an empty key to the localization lookup.
            switch (m_TxtCharacter.type)
            {
                case (int)ConstantCharacterAbilityType.Defence:
                    abilitytype = "${LOC_HEROTYPE_1}";
                    break;
                case (int)ConstantCharacterAbilityType.Attack:
                    abilitytype = "${LOC_HEROTYPE_2}";
                    break;
                case (int)ConstantCharacterAbilityType.Well_Balance:
                    abilitytype = "${LOC_HEROTYPE_3}";
                    break;
                case (int)ConstantCharacterAbilityType.Supporting:
                    abilitytype = "${LOC_HEROTYPE_4}";
                    break;
            }

            return LocalizationManager.GetInstance().GetString(abilitytype);
        }
    }

    public string abilityTypeSpriteName
    {
        get
        {
            string abilityTypeSpriteName = string.Empty;
            // Types not listed fall through and return an empty string.
            switch (m_TxtCharacter.type)
            {
                case (int)ConstantCharacterAbilityType.Defence:
                    abilityTypeSpriteName = "charactericon_fangyu";
                    break;
                case (int)ConstantCharacterAbilityType.Attack:
                    abilityTypeSpriteName = "charactericon_shuchu";
                    break;
                case (int)ConstantCharacterAbilityType.Well_Balance:
                    abilityTypeSpriteName = "charactericon_pingheng";
                    break;
                case (int)ConstantCharacterAbilityType.Supporting:
                    abilityTypeSpriteName = "charactericon_fuzhu";
                    break;
                case (int)ConstantCharacterAbilityType.Material_Gold:
                    abilityTypeSpriteName = "charactericon_coin";
                    break;
                case (int)ConstantCharacterAbilityType.Material_Exp:
                    abilityTypeSpriteName = "charactericon_exp";
                    break;
            }

            return abilityTypeSpriteName;
        }
    }
    public string abilityTypeSpriteNameLargeSize
    {
        get
        {
            // Prefixes the small sprite name, for example Attack gives "b_charactericon_shuchu";
            // an unmatched type yields just "b_".
            return "b_" + abilityTypeSpriteName;
        }
    }

    public int battlePoint
    {
        get { return m_BattlePoint; }
    }

    //[ 能力值类
    public int lv
    {
        get { return m_PCharacter.lv; }
    }
    public int maxlv
    {
        get
        {
            // Adds the awaken bonus from the Frm_Plus_Character_Max_Lv_Up formula evaluated at the
            // current plus; for example, a table maxlv of 60 and a formula result of 10 give 70.
            return m_TxtCharacter.maxlv + GFormula.runIntFormula(ConstantData.Frm_Plus_Character_Max_Lv_Up, plus);
        }
    }
    public bool isMaxlv
    {
        // Exact equality, so a level above maxlv reads as not maxed.
        get { return lv == maxlv; }
    }
    public int selfMaxhp
    {
        // The self* getters read selfValue and the unprefixed ones read baseValue from the same
        // attribute object; both are filled by CharacterAttribute.
        get { return m_Atrribute.selfValue[CharAttrType.MaxHP]; }
    }
    public int maxhp
    {
        get
        {
            return m_Atrribute.baseValue[CharAttrType.MaxHP];
        }
    }
    public AbilityData abilityHp
    {
        get
        {
            // Creates a new AbilityData on every read, capturing maxhp at that moment.
            return new AbilityData(maxhp, ConstantAbility.Hp);
        }
    }
    public int selfMaxmp
    {
        get { return m_Atrribute.selfValue[CharAttrType.MaxMP]; }
    }
    public int maxmp
    {
        get
        {
            return m_Atrribute.baseValue[CharAttrType.MaxMP];
        }
    }
    public AbilityData abilityMp
    {
        get
        {
            return new AbilityData(maxmp, ConstantAbility.Mp);
        }
    }
    public int selfStr
    {
        get { return m_Atrribute.selfValue[CharAttrType.Strength]; }
    }
    public int str
    {
        get 
        {
            return m_Atrribute.baseValue[CharAttrType.Strength];
        }
    }
    public AbilityData abilityStr
    {
        get
        {
            return new AbilityData(str, ConstantAbility.Str);
        }
    }
    public int selfDef
    {
        get { return m_Atrribute.selfValue[CharAttrType.Defence]; }
    }
    public int def
    {
        get
        {
            return m_Atrribute.baseValue[CharAttrType.Defence];
        }
    }
    public AbilityData abilityDef
    {
        get
        {
            return new AbilityData(def, ConstantAbility.Def);
        }
    }
    public int selfInt
    {
        get { return m_Atrribute.selfValue[CharAttrType.Intelligent]; }
    }
    public int inte
    {
        get
        {
            return m_Atrribute.baseValue[CharAttrType.Intelligent];
        }
    }
    public AbilityData abilityInt
    {
        get
        {
            return new AbilityData(inte, ConstantAbility.Int);
        }
    }
    public int selfRes
    {
        get { return m_Atrribute.selfValue[CharAttrType.Resistence]; }
    }
    public int res
    {
        get
        {
            return m_Atrribute.baseValue[CharAttrType.Resistence];
        }
    }
    public AbilityData abilityRes
    {
        get
        {
            return new AbilityData(res, ConstantAbility.Res);
        }
    }
    public int selfSpd
    {
        get { return m_Atrribute.selfValue[CharAttrType.Speed]; }
    }
    public int spd
    {
        get
        {
            return m_Atrribute.baseValue[CharAttrType.Speed];
        }
    }
    public AbilityData abilitySpd
    {
        get
        {
            return new AbilityData(spd, ConstantAbility.Spd);
        }
    }
    public bool isMaxInc
    {
        // Checks the five enchant counters against their table caps with equality; MP and speed
        // have no counter here and are not part of the check.
        get { return hpInc == hpMaxInc && strInc == strMaxInc && defInc == defMaxInc && intInc == intMaxInc && resInc == resMaxInc; }
    }
    public short hpInc
    {
        get { return m_PCharacter.encHp; }
    }
    public int hpMaxInc
    {
        get { return m_TxtCharacter.hp_max; }
    }
    public short strInc
    {
        get { return m_PCharacter.encStr; }
    }
    public int strMaxInc
    {
        get { return m_TxtCharacter.str_max; }
    }

    public short defInc
    {
        get { return m_PCharacter.encDef; }
    }
    public int defMaxInc
    {
        get { return m_TxtCharacter.def_max; }
    }
    public short intInc
    {
        get { return m_PCharacter.encInt; }
    }
    public int intMaxInc
    {
        get { return m_TxtCharacter.int_max; }
    }

    public short resInc
    {
        get { return m_PCharacter.encRes; }
    }
    public int resMaxInc
    {
        get { return m_TxtCharacter.res_max; }
    }

    //雷达图
    public float hpRank
    {
        // Divides the table value by 100, so a stored 75 becomes 0.75; the other four ranks below
        // work the same way.
        get { return m_TxtRadar.stamina / 100.0f; }
    }
    public float atkRank
    {
        get { return m_TxtRadar.attack / 100.0f; }
    }
    public float aoeRank
    {
        get { return m_TxtRadar.aoe / 100.0f; }
    }
    public float defRank
    {
        get { return m_TxtRadar.defence / 100.0f; }
    }
    public float supportRank
    {
        get { return m_TxtRadar.support / 100.0f; }
    }

    public short group
    {
        get { return m_TxtCharacter.group; }
    }
    public CharacterRace race
    {
        // Only the race1 column is used.
        get { return (CharacterRace)m_TxtCharacter.race1; }
    }
    public string raceTxt
    {
        get
        {
            CharacterRace race = this.race;
            string result = string.Empty;
            // A race not listed leaves the result empty and skips the localization lookup
            // entirely.
            switch (race)
            {
                case CharacterRace.Human:
                    result = LocalizationManager.GetInstance().GetString("${UI_RACE1_1}");
                    break;
                case CharacterRace.Demons:
                    result = LocalizationManager.GetInstance().GetString("${UI_RACE1_2}");
                    break;
                case CharacterRace.Elf:
                    result = LocalizationManager.GetInstance().GetString("${UI_RACE1_3}");
                    break;
                case CharacterRace.Deity:
                    result = LocalizationManager.GetInstance().GetString("${UI_RACE1_4}");
                    break;
                case CharacterRace.MythicalAnimals:
                    result = LocalizationManager.GetInstance().GetString("${UI_RACE1_5}");
                    break;
                case CharacterRace.Dragon:
                    result = LocalizationManager.GetInstance().GetString("${UI_RACE1_6}");
                    break;
            }
            return result;
        }
    }
    public string raceSpriteName
    {
        get
        {
            CharacterRace race = this.race;
            string result = string.Empty;
            switch (race)
            {
                case CharacterRace.Human:
                    result = "icon_propertyren";
                    break;
                case CharacterRace.Demons:
                    result = "icon_propertyemo";
                    break;
                case CharacterRace.Elf:
                    result = "icon_propertyjingling";
                    break;
                case CharacterRace.Deity:
                    result = "icon_propertyshen";
                    break;
                case CharacterRace.MythicalAnimals:
                    result = "icon_propertymoshou";
                    break;
                case CharacterRace.Dragon:
                    result = "icon_propertymolong";
                    break;
            }
            return result;
        }
    }
    public int exp
    {
        get
        {
            // At max level this returns maxExp instead of the stored exp, so exp and maxExp are
            // equal there.
            if (isMaxlv)
                return maxExp;
            return m_PCharacter.exp;
        }
    }
    public int expSupply
    {
        get { return m_ExpSupply; }
    }
    public int maxExp
    {
        get
        {
            // At max level the requirement of the level below is used, for example lv 60 at maxlv
            // 60 reads GetMaxExp(59); the lv > 1 guard keeps a maxed level 1 at 1, so row 0 is
            // never requested.
            int lv = isMaxlv && m_PCharacter.lv > 1 ? m_PCharacter.lv - 1 : m_PCharacter.lv;
            return GetMaxExp(lv);
        }
    }

    public int plus
    {
        get { return m_PCharacter.plus; }
    }
    public int maxPlus
    {
        // A single global maximum from the awaken table, the same for every character.
        get { return CharacterAwakenReader.GetInstance().GetMaxLevel(); }
    }
    public bool isMaxPlus
    {
        get
        {
            // Material characters always count as fully awakened, which makes the awaken cost
            // getters return 0 for them.
            if (isMaterial)
                return true;
            return maxPlus == plus;
        }
    }
    public bool isReachLvToPlus
    {
        // Compares against the table maxlv without the awaken bonus that maxlv adds.
        get { return m_TxtCharacter.maxlv <= lv; }
    }

    public int GetPlusCardCount()
    {
        TXTcharacter txtChar = CharacterReader.GetInstance().GetTable(characterId);
        int plusType = txtChar.awaken_type;
        int cardCount = 0;
        // Returning here at max plus means the awaken table is never asked for row maxPlus + 1.
        if (isMaxPlus)
        {
            return 0;
        }
        // Reads the row for the next awaken level (plus + 1); awaken_type 0–5 selects the column,
        // and any other type uses column 5, for example plus 2 with type 3 reads awaken_item_num_3
        // from row 3.
        switch (plusType)
        {
            case 0:
                cardCount = CharacterAwakenReader.GetInstance().GetTable(plus + 1).awaken_item_num_0;
                break;
            case 1:
                cardCount = CharacterAwakenReader.GetInstance().GetTable(plus + 1).awaken_item_num_1;
                break;
            case 2:
                cardCount = CharacterAwakenReader.GetInstance().GetTable(plus + 1).awaken_item_num_2;
                break;
            case 3:
                cardCount = CharacterAwakenReader.GetInstance().GetTable(plus + 1).awaken_item_num_3;
                break;
            case 4:
                cardCount = CharacterAwakenReader.GetInstance().GetTable(plus + 1).awaken_item_num_4;
                break;
            case 5:
                cardCount = CharacterAwakenReader.GetInstance().GetTable(plus + 1).awaken_item_num_5;
                break;
            default:
                cardCount = CharacterAwakenReader.GetInstance().GetTable(plus + 1).awaken_item_num_5;
                break;
        }
        return cardCount;
    }

    public int GetPlusAwakenStoneCount()
    {
        TXTcharacter txtChar = CharacterReader.GetInstance().GetTable(characterId);
        int plusType = txtChar.awaken_type;
        if (isMaxPlus)
        {
            return 0;
        }
        int awakenStoneCount = 0;
        // Same row and column choice as GetPlusCardCount, applied to the stone columns.
        switch (plusType)
        {
            case 0:
                awakenStoneCount = CharacterAwakenReader.GetInstance().GetTable(plus + 1).awaken_stone_num_0;
                break;
            case 1:
                awakenStoneCount = CharacterAwakenReader.GetInstance().GetTable(plus + 1).awaken_stone_num_1;
                break;
            case 2:
                awakenStoneCount = CharacterAwakenReader.GetInstance().GetTable(plus + 1).awaken_stone_num_2;
                break;
            case 3:
                awakenStoneCount = CharacterAwakenReader.GetInstance().GetTable(plus + 1).awaken_stone_num_3;
                break;
            case 4:
                awakenStoneCount = CharacterAwakenReader.GetInstance().GetTable(plus + 1).awaken_stone_num_4;
                break;
            case 5:
                awakenStoneCount = CharacterAwakenReader.GetInstance().GetTable(plus + 1).awaken_stone_num_5;
                break;
            default:
                awakenStoneCount = CharacterAwakenReader.GetInstance().GetTable(plus + 1).awaken_stone_num_5;
                break;
        }
        return awakenStoneCount;
    }

    public int plusMoney
    {
        get
        {
            int plusMoney = 0;
            // Returns 0 at max plus or for materials; otherwise reads the gold column of row plus
            // + 1 chosen by awaken_type, with types outside 0–5 using column 5.
            if (!isMaxPlus)
            {
                TXTcharacter txtChar = CharacterReader.GetInstance().GetTable(characterId);
                int plusType = txtChar.awaken_type;
                switch (plusType)
                {
                    case 0:
                        plusMoney = CharacterAwakenReader.GetInstance().GetTable(plus + 1).awaken_gold_0;
                        break;
                    case 1:
                        plusMoney = CharacterAwakenReader.GetInstance().GetTable(plus + 1).awaken_gold_1;
                        break;
                    case 2:
                        plusMoney = CharacterAwakenReader.GetInstance().GetTable(plus + 1).awaken_gold_2;
                        break;
                    case 3:
                        plusMoney = CharacterAwakenReader.GetInstance().GetTable(plus + 1).awaken_gold_3;
                        break;
                    case 4:
                        plusMoney = CharacterAwakenReader.GetInstance().GetTable(plus + 1).awaken_gold_4;
                        break;
                    case 5:
                        plusMoney = CharacterAwakenReader.GetInstance().GetTable(plus + 1).awaken_gold_5;
                        break;
                    default:
                        plusMoney = CharacterAwakenReader.GetInstance().GetTable(plus + 1).awaken_gold_5;
                        break;
                }
            }
            return plusMoney;
        }
    }
    public bool isMaterial
    {
        get { return m_TxtCharacter.ismaterial; }
    }

    #region 属性[
    public CharacterElement element
    {
        // Taken from the computed attribute, while elementName reads the text straight from the
        // table row.
        get { return m_Atrribute.Element; }
    }
    public string elementName
    {
        get { return LocalizationManager.GetInstance().GetString(m_TxtCharacter.element_txt); }
    }
    #endregion


    //进化[
    public CharacterData evolvedCharacter
    {
        get
        {
            TXTevolve txtEvolve = EvolveReader.GetInstance().GetTable(characterId);
            // A negative next_id stops the evolution chain, and the getter returns null.
            if (txtEvolve.next_id < 0)
            {
                return null;
            }
            else
            {
                // The evolved preview keeps the current record's values from copyfrom with only
                // characterId replaced, and the default constructor gives it Self ownership and
                // the current player's pid whatever this instance's owner is.
                PCharacter pCharacter = new PCharacter();
                pCharacter.copyfrom(m_PCharacter);
                pCharacter.characterId = txtEvolve.next_id;
                return new CharacterData(pCharacter);
            }
        }
    }
    public List<BaseTxtItemData> evolveMaterialList
    {
        get
        {
            TXTevolve evovle = EvolveReader.GetInstance().GetTable(characterId);
            List<BaseTxtItemData> materialList = new List<BaseTxtItemData>();
            // Each of the five slots goes through BaseTxtItemData.Create; slots for which it
            // returns null are left out, so the list holds 0 to 5 entries in slot order.
            BaseTxtItemData item1 = BaseTxtItemData.Create(evovle.item_1, evovle.item_1_num, false, 0);
            BaseTxtItemData item2 = BaseTxtItemData.Create(evovle.item_2, evovle.item_2_num, false, 0);
            BaseTxtItemData item3 = BaseTxtItemData.Create(evovle.item_3, evovle.item_3_num, false, 0);
            BaseTxtItemData item4 = BaseTxtItemData.Create(evovle.item_4, evovle.item_4_num, false, 0);
            BaseTxtItemData item5 = BaseTxtItemData.Create(evovle.item_5, evovle.item_5_num, false, 0);
            if (item1 != null)
                materialList.Add(item1);
            if (item2 != null)
                materialList.Add(item2);
            if (item3 != null)
                materialList.Add(item3);
            if (item4 != null)
                materialList.Add(item4);
            if (item5 != null)
                materialList.Add(item5);
            return materialList;
        }
    }
    public int evolveCost
    {
        // Looks up the evolve table again on each read instead of caching.
        get { return CalEvolveCost(characterId); }
    }

    //技能[
    public ActiveSkillData activeSkill1
    {
        get { return m_ActiveSkillData1; }
    }
    public ActiveSkillData activeSkill2
    {
        get { return m_ActiveSkillData2; }
    }
    public ActiveSkillData activeSkill3
    {
        get { return m_ActiveSkillData3; }
    }
    public ActiveSkillData activeSkill4
    {
        get { return m_ActiveSkillData4; }
    }
    public PassiveSkillData passiveSkill1
    {
        // Built anew on every read from the table skill id, the slot number 1–3 and the current
        // plus.
        get { return PassiveSkillData.CreateSkillData(m_TxtCharacter.p_skill_1, 1, m_PCharacter.plus); }
    }
    public PassiveSkillData passiveSkill2
    {
        get { return PassiveSkillData.CreateSkillData(m_TxtCharacter.p_skill_2, 2, m_PCharacter.plus); }
    }
    public PassiveSkillData passiveSkill3
    {
        get { return PassiveSkillData.CreateSkillData(m_TxtCharacter.p_skill_3, 3, m_PCharacter.plus); }
    }

    public int headId
    {
        get { return m_PCharacter.equipment1; }
    }
    public EquipmentData headItemData
    {
        get
        {
            // A slot id of 0 means nothing is equipped.
            if (headId == 0) return null;

            // Without an embedded equipment list the id is resolved through GameData's item store;
            // with one, only that list is searched, and a missing id yields null.
            if (m_PCharacter.equipments == null)
            {
                return (EquipmentData)GameData.GetInstance().GetItemData(headId);
            }
            else
            {
                for (int i = 0; i < m_PCharacter.equipments.Count; i++)
                {
                    if (m_PCharacter.equipments[i].id == headId)
                        return new EquipmentData(m_PCharacter.equipments[i]);
                }
                return null;
            }
        }
    }

    public int weaponId
    {
        get { return m_PCharacter.equipment2; }
    }
    public EquipmentData weaponItemData
    {
        get
        {
            // Same two-source lookup as headItemData, for the equipment2 slot.
            if (weaponId == 0) return null;

            if (m_PCharacter.equipments == null)
            {
                return (EquipmentData)GameData.GetInstance().GetItemData(weaponId);
            }
            else
            {
                for (int i = 0; i < m_PCharacter.equipments.Count; i++)
                {
                    if (m_PCharacter.equipments[i].id == weaponId)
                        return new EquipmentData(m_PCharacter.equipments[i]);
                }
                return null;
            }
        }
    }
    public int armorId
    {
        get { return m_PCharacter.equipment3; }
    }
    public EquipmentData armorItemData
    {
        get
        {
            // Same two-source lookup as headItemData, for the equipment3 slot.
            if (armorId == 0) return null;
            if (m_PCharacter.equipments == null)
            {
                return (EquipmentData)GameData.GetInstance().GetItemData(armorId);
            }
            else
            {
                for (int i = 0; i < m_PCharacter.equipments.Count; i++)
                {
                    if (m_PCharacter.equipments[i].id == armorId)
                        return new EquipmentData(m_PCharacter.equipments[i]);
                }
                return null;
            }
        }
    }
    public int accessoryId
    {
        get { return m_PCharacter.equipment4; }
    }
    public EquipmentData accessoryItemData
    {
        get
        {
            // Same two-source lookup as headItemData, for the equipment4 slot.
            if (accessoryId == 0) return null;
            if (m_PCharacter.equipments == null)
            {
                return (EquipmentData)GameData.GetInstance().GetItemData(accessoryId);
            }
            else
            {
                for (int i = 0; i < m_PCharacter.equipments.Count; i++)
                {
                    if (m_PCharacter.equipments[i].id == accessoryId)
                        return new EquipmentData(m_PCharacter.equipments[i]);
                }
                return null;
            }
        }
    }

    public int goldResolveNum
    {
        get { return 0; }
    }
    public bool isMaxEnchantUp
    {
        get
        {
            // Same equality test as isMaxInc, evaluated against the table row directly.
            bool isMaxHp = hpInc == m_TxtCharacter.hp_max;
            bool isMaxStr = strInc == m_TxtCharacter.str_max;
            bool isMaxDef = defInc == m_TxtCharacter.def_max;
            bool isMaxInt = intInc == m_TxtCharacter.int_max;
            bool isMaxRes = resInc == m_TxtCharacter.res_max;
            return isMaxHp && isMaxStr && isMaxDef && isMaxInt && isMaxRes;
        }
    }
    public string avatarSpriteName
    {
        // Pads the icon number to at least three digits, for example icon 7 gives "character007"
        // and icon 1234 gives "character1234".
        get { return "character" + m_TxtCharacter.icon.ToString("000"); }
    }
    public string elementSpriteName
    {
        get
        {
            // Elements not listed, here and in the three element-keyed getters below, return an
            // empty string.
            switch (m_Atrribute.Element)
            {
                case CharacterElement.AIR:
                    return "charactericon_wind";
                case CharacterElement.DARKNESS:
                    return "charactericon_dark";
                case CharacterElement.EARTH:
                    return "charactericon_ground";
                case CharacterElement.FIRE:
                    return "charactericon_fire";
                case CharacterElement.LIGHT:
                    return "charactericon_bright";
                case CharacterElement.WATER:
                    return "charactericon_water";
                default:
                    return string.Empty;
            }
        }
    }
    public string circleElementSpriteName
    {
        get
        {
            switch (m_Atrribute.Element)
            {
                case CharacterElement.AIR:
                    return "character_green";
                case CharacterElement.DARKNESS:
                    return "character_purple";
                case CharacterElement.EARTH:
                    return "character_orange";
                case CharacterElement.FIRE:
                    return "character_red";
                case CharacterElement.LIGHT:
                    return "character_yellow";
                case CharacterElement.WATER:
                    return "character_blue";
                default:
                    return string.Empty;
            }
        }
    }
    public string formationCharacterFrameSpriteName
    {
        get
        {
            switch (m_Atrribute.Element)
            {
                case CharacterElement.AIR:
                    return "card_basic_wind01";
                case CharacterElement.DARKNESS:
                    return "card_basic_dark01";
                case CharacterElement.EARTH:
                    return "card_basic_ground01";
                case CharacterElement.FIRE:
                    return "card_basic_fire01";
                case CharacterElement.LIGHT:
                    return "card_basic_bright01";
                case CharacterElement.WATER:
                    return "card_basic_water01";
                default:
                    return string.Empty;
            }
        }
    }
    public string formationCharacterSpriteName
    {
        get { return "card_basic_00"; }
    }
    public string LvSpriteName
    {
        get
        {
            switch (m_Atrribute.Element)
            {
                case CharacterElement.AIR:
                    return "lv_green";
                case CharacterElement.DARKNESS:
                    return "lv_purple";
                case CharacterElement.EARTH:
                    return "lv_orange";
                case CharacterElement.FIRE:
                    return "lv_red";
                case CharacterElement.LIGHT:
                    return "lv_yellow";
                case CharacterElement.WATER:
                    return "lv_blue";
                default:
                    return string.Empty;
            }
        }
    }
    public bool isManualActive
    {
        // Asks GameData on every read; nothing is cached here.
        get { return GameData.GetInstance().IsActiveInManual(this); }
    }

    public bool isExistInManual
    {
        get { return m_TxtCharacter.show_icon > 0; }
    }
    public bool isNew
    {
        get { return m_IsNew; }
    }
    public SByte[] ownerId
    {
        get { return m_CharacterOwnerId; }
    }
    public CharacterOwnership characterOwnership
    {
        get { return m_CharacterOwnership; }
    }
    public AttributeType atkType
    {
        // The attack type is taken from the first active skill slot only.
        get { return activeSkill1.attrilbuteType; }
    }
    public string atkTypeSpriteName
    {
        get
        {
            string result = string.Empty;
            // Attack types other than the three listed give an empty string.
            switch (atkType)
            {
                case AttributeType.Physical:
                    result = "icon_propertyATN";
                    break;
                case AttributeType.Magic:
                    result = "icon_propertyATT";
                    break;
                case AttributeType.PhysicalAndMagic:
                    result = "icon_propertyTWO";
                    break;
            }
            return result;
        }
    }
    public int initCharacterIdThisGroup
    {
        get { return m_InitCharacterId; }
    }
    public string atkTypeTxt
    {
        get
        {
            string result = string.Empty;
            switch (atkType)
            {
                case AttributeType.Physical:
                    result = LocalizationManager.GetInstance().GetString("${UI_CHA_44}");
                    break;
                case AttributeType.Magic:
                    result = LocalizationManager.GetInstance().GetString("${UI_CHA_45}");
                    break;
                case AttributeType.PhysicalAndMagic:
                    result = LocalizationManager.GetInstance().GetString("${UI_CHA_46}");
                    break;
            }
            return result;
        }
    }
    public int showid
    {
        get { return m_TxtCharacter.show_id; }
    }


    public PCharacter PCharacter
    {
        // The setter replaces the record without reloading table rows, skills, attribute or battle
        // point; call UpdateAtrribute or Init afterwards to bring them in line.
        get { return m_PCharacter; }
        set { m_PCharacter = value; }
    }

    #endregion

    #region Private
    /// <summary>
    /// Order matters: the record must be set before the new-flag lookup and before UpdateAtrribute,
    /// which also relies on ownership already being assigned by the constructor.
    /// </summary>
    public void Init(PCharacter pCharacter)
    {
        m_PCharacter = pCharacter;
        m_IsNew = GameData.GetInstance().IsThisCharacterNew(m_PCharacter.id);
        UpdateAtrribute();
    }

    public void RefreshNew()
    {
        // Only re-queries the new flag; stats and tables are left as they are.
        m_IsNew = GameData.GetInstance().IsThisCharacterNew(m_PCharacter.id);
    }

    public void Init(int enemyId, PCharacter pCharacter)
    {
        m_PCharacter = pCharacter;
        m_IsNew = false;
        UpdateAtrribute(enemyId);
    }
    /// <summary>
    /// Reloads table rows and skills, then rebuilds the attribute from the character table, or from
    /// the enemy table keyed by enemyId for enemies. Callers that pass nothing use enemyId 0.
    /// </summary>
    public void UpdateAtrribute(int enemyId = 0)
    {
        UpdateNormalData();
        // Enemies skip the exp bookkeeping, so m_ExpSupply keeps its previous value on that path.
        if (m_CharacterOwnership != CharacterOwnership.Enemy)
        {
            m_Atrribute = new CharacterAttribute(CharacterTableType.Character, m_PCharacter.characterId, 0, m_PCharacter.lv, 0, m_PCharacter, m_CharacterOwnership);
            m_ExpSupply = 0;
            for (int i = 1; i < m_PCharacter.lv; i++)
            {
                m_ExpSupply += GetMaxExp(i);
            }
            m_ExpSupply += m_PCharacter.exp;
            m_ExpSupply = m_TxtCharacter.exp;
        }
        else
        {
            m_Atrribute = new CharacterAttribute(CharacterTableType.Enemy, m_PCharacter.characterId, enemyId, m_PCharacter.lv, 0, m_PCharacter, m_CharacterOwnership);
        }
        // Both ownership branches end in the same battle point call, computed from the record and
        // the current equipment list.
        m_BattlePoint = BattlePointUtil.GetCharacterBattlePoint(m_PCharacter, GetEquipmentList(), 1, 1, 1, 1, 1);
    }
    private void UpdateNormalData()
    {
        // These two rows must load first, because CreateActiveSkill and the group lookup below
        // read m_TxtCharacter.
        m_TxtCharacter = CharacterReader.GetInstance().GetTable(m_PCharacter.characterId);
        m_TxtRadar = CharaRankReader.GetInstance().GetTable(m_PCharacter.characterId);
        m_ActiveSkillData1 = CreateActiveSkill(ConstantInt.SkillIndex_1, m_PCharacter.skill1Lv);
        m_ActiveSkillData2 = CreateActiveSkill(ConstantInt.SkillIndex_2, m_PCharacter.skill2Lv);
        m_ActiveSkillData3 = CreateActiveSkill(ConstantInt.SkillIndex_3, m_PCharacter.skill3Lv);
        m_ActiveSkillData4 = CreateActiveSkill(ConstantInt.SkillIndex_4, m_PCharacter.skill4Lv);
        m_InitCharacterId = CharacterReader.GetInstance().GetInitCharacterIdInThisGroup(m_TxtCharacter.group);
    }
    private List<PItem> GetEquipmentList()
    {
        List<PItem> pItemList = null;
        // Without an embedded list, the list is assembled from the four slot ids, skipping ids of
        // 0 or less and ids GameData returns no item for.
        if (m_PCharacter.equipments == null)
        {
            pItemList = new List<PItem>();
            if (m_PCharacter.equipment1 > 0 && GameData.GetInstance().GetItemData(m_PCharacter.equipment1) != null)
                pItemList.Add(GameData.GetInstance().GetItemData(m_PCharacter.equipment1).PItem);
            if (m_PCharacter.equipment2 > 0 && GameData.GetInstance().GetItemData(m_PCharacter.equipment2) != null)
                pItemList.Add(GameData.GetInstance().GetItemData(m_PCharacter.equipment2).PItem);
            if (m_PCharacter.equipment3 > 0 && GameData.GetInstance().GetItemData(m_PCharacter.equipment3) != null)
                pItemList.Add(GameData.GetInstance().GetItemData(m_PCharacter.equipment3).PItem);
            if (m_PCharacter.equipment4 > 0 && GameData.GetInstance().GetItemData(m_PCharacter.equipment4) != null)
                pItemList.Add(GameData.GetInstance().GetItemData(m_PCharacter.equipment4).PItem);
        }
        else
        {
            // Returns the record's own list object, so a caller that modifies it changes the
            // record's equipment.
            pItemList = m_PCharacter.equipments;
        }
        return pItemList;
    }
    private ActiveSkillData CreateActiveSkill(int skillIndex, int skillLv)
    {
        // First tries this character's own skill id for the slot at Normal rarity with the flag
        // true.
        ActiveSkillData activeSkill = ActiveSkillData.CreateSkillData(GetSkillId(m_TxtCharacter, skillIndex), skillLv, ConstantCharacterRare.Normal, true);
        if (activeSkill == null)
        {
            // Fallback: walks the group's character ids in the order returned and tries each id
            // greater than this character's, using that character's rarity and the flag false; the
            // first non-null skill wins. For example, 1002 in group [1001, 1002, 1003] with an
            // empty slot tries only 1003.
            List<int> charIdList = CharacterReader.GetInstance().GetCharacterIdsInThisGroup(m_TxtCharacter.group);
            foreach (int charId in charIdList)
            {
                if (m_PCharacter.characterId < charId)
                {
                    TXTcharacter txtChar = CharacterReader.GetInstance().GetTable(charId);
                    activeSkill = ActiveSkillData.CreateSkillData(GetSkillId(txtChar, skillIndex), skillLv, (ConstantCharacterRare)txtChar.rare, false);
                    if (activeSkill != null)
                    {
                        break;
                    }
                }
            }
        }
        return activeSkill;
    }
    private int GetSkillId(TXTcharacter txtChar, int skillIndex)
    {
        switch (skillIndex)
        {
            case ConstantInt.SkillIndex_1:
                return txtChar.skill_1;
            case ConstantInt.SkillIndex_2:
                return txtChar.skill_2;
            case ConstantInt.SkillIndex_3:
                return txtChar.skill_3;
            case ConstantInt.SkillIndex_4:
                return txtChar.skill_4;
        }
        // Any index other than the four slot constants gives skill id 0.
        return 0;
    }
    public bool IsWearThisEquipment(EquipmentData data)
    {
        // Matches the item against all four slots regardless of its type; an item id of 0 would
        // match any empty slot, since empty slots hold 0.
        bool isHeadEquip = data.id == headId;
        bool isWeaponEquip = data.id == weaponId;
        bool isArmorEquip = data.id == armorId;
        bool isAccessoryEquip = data.id == accessoryId;
        return isHeadEquip || isWeaponEquip || isArmorEquip || isAccessoryEquip;
    }
    public ActiveSkillData GetSkillData(int skillId)
    {
        ActiveSkillData skill1 = activeSkill1;
        ActiveSkillData skill2 = activeSkill2;
        ActiveSkillData skill3 = activeSkill3;
        ActiveSkillData skill4 = activeSkill4;
        // Checks slots 1 to 4 in order and returns the first match, or null when none match or the
        // slots are null.
        if (skill1 != null && skill1.skillId == skillId)
        {
            return skill1;
        }
        else if (skill2 != null && skill2.skillId == skillId)
        {
            return skill2;
        }
        else if (skill3 != null && skill3.skillId == skillId)
        {
            return skill3;
        }
        else if (skill4 != null && skill4.skillId == skillId)
        {
            return skill4;
        }
        return null;
    }

    //升星====================
    public int GetPlusStoneCost()
    {
        // Returns 0 at max awaken or for materials; otherwise the stone count for the next awaken
        // level from GetPlusAwakenStoneCount.
        if (isMaxPlus)
        {
            return 0;
        }
        return GetPlusAwakenStoneCount();
    }
    //能否被一个物品强化
    public bool IsCanEnchantUpByThisItem(NormalItemData materialData)
    {
        bool can = false;
        // Only Character_Ability_Material items qualify. The result is true when at least one stat
        // the item raises is still below its cap, for example hp at cap with str below cap and an
        // item that raises both returns true. Unlike isMaxInc, counters above the cap count as
        // maxed here.
        if (materialData.itemType == ConstantItemType.Character_Ability_Material)
        {
            bool isMaxHP = hpInc >= m_TxtCharacter.hp_max;
            bool isMaxStr = strInc >= m_TxtCharacter.str_max;
            bool isMaxDef = defInc >= m_TxtCharacter.def_max;
            bool isMaxInt = intInc >= m_TxtCharacter.int_max;
            bool isMaxRes = resInc >= m_TxtCharacter.res_max;
            if ((!isMaxHP && materialData.hpInc > 0)
                || (!isMaxStr && materialData.strInc > 0)
                || (!isMaxDef && materialData.defInc > 0)
                || (!isMaxInt && materialData.intInc > 0)
                || (!isMaxRes && materialData.resInc > 0))
            {
                can = true;
            }
        }
        return can;
    }
    #endregion

    #region Other
    private int GetMaxExp(int lv)
    {
        // Reads the level-up row for lv and picks the exp column from the character's exp_type;
        // types outside 0–5 give 0.
        TXTlvup txtLvup = LVUPReader.GetInstance().GetTable(lv);
        switch (m_TxtCharacter.exp_type)
        {
            case 0:
                return txtLvup.exp_0;
            case 1:
                return txtLvup.exp_1;
            case 2:
                return txtLvup.exp_2;
            case 3:
                return txtLvup.exp_3;
            case 4:
                return txtLvup.exp_4;
            case 5:
                return txtLvup.exp_5;
        }
        return 0;
    }
    #endregion

    #region Static
    public static int CalPlusStoneCost(int characterId, int plus)
    {
        TXTcharacter txtChar = CharacterReader.GetInstance().GetTable(characterId);
        int plusType = 0;
        int stoneCost = 0;
        return stoneCost;
    }
    public static int CalUpgradeMoney(List<BaseTxtItemData> materialList)
    {
        int totalExpAdd = 0;
        foreach (BaseTxtItemData material in materialList)
        {
            // Sums character_exp from each material's item row, one entry at a time, and feeds the
            // total into the Frm_Character_Exp formula.
            TXTitem txtItem = ItemReader.GetInstance().GetTable(material.itemid) as TXTitem;
            totalExpAdd += txtItem.character_exp;
        }
        return GFormula.runIntFormula(ConstantData.Frm_Character_Exp, totalExpAdd);
    }
    public static int CalUpgradeMoney(params PCharacter[] charList)
    {
        int materialExp = 0;
        foreach (PCharacter charData in charList)
        {
            materialExp += 100000000;
        }
        return materialExp;
    }
    public static int CalEvolveCost(int characterId)
    {
        // The gold comes straight from the evolve row of the current character id.
        return EvolveReader.GetInstance().GetTable(characterId).consume_gold;
    }
    public static CharacterData UpgradeNewCharacter(CharacterData targetChar, List<BaseTxtItemData> materialList)
    {
        int totalExpAdd = 0;
        // Same exp summation as CalUpgradeMoney(List), then delegates to the exp-based overload.
        foreach (BaseTxtItemData material in materialList)
        {
            TXTitem txtItem = ItemReader.GetInstance().GetTable(material.itemid) as TXTitem;
            totalExpAdd += txtItem.character_exp;
        }
        return UpgradeNewCharacter(targetChar, totalExpAdd);
    }
    public static CharacterData UpgradeNewCharacter(CharacterData targetChar, int expAdd)
    {
        // CalLvUp gets the current level, maxlv including the awaken bonus, exp (which reads as
        // maxExp at max level), the added exp and exp_type; result[0] is used as the new level and
        // result[1] as the new exp.
        int[] result = LVUPReader.GetInstance().CalLvUp(targetChar.lv, targetChar.maxlv, targetChar.exp, expAdd, targetChar.m_TxtCharacter.exp_type);
        PCharacter newCharInfo = new PCharacter();
        newCharInfo.copyfrom(targetChar.m_PCharacter);
        // The level field is short, so the result is narrowed here.
        newCharInfo.lv = (short)result[0];
        newCharInfo.exp = result[1];
        return new CharacterData(newCharInfo);
    }
    public static CharacterData EnchantUpNewCharacter(CharacterData targetChar, List<NormalItemData> materialList)
    {
        int totalHpAdd = targetChar.hpInc;
        int totalStrAdd = targetChar.strInc;
        int totalDefAdd = targetChar.defInc;
        int totalIntAdd = targetChar.intInc;
        int totalResAdd = targetChar.resInc;
        // Each card is added to the running counters, which are clamped to the table cap after
        // every card, so any excess is dropped. For example, hp 90 with cap 100 and two +8 cards
        // goes 98, then 100.
        foreach (NormalItemData cardMaterial in materialList)
        {
            totalHpAdd = (short)Math.Min(totalHpAdd + cardMaterial.hpInc, targetChar.hpMaxInc);
            totalStrAdd = (short)Math.Min(totalStrAdd + cardMaterial.strInc, targetChar.strMaxInc);
            totalDefAdd = (short)Math.Min(totalDefAdd + cardMaterial.defInc, targetChar.defMaxInc);
            totalIntAdd = (short)Math.Min(totalIntAdd + cardMaterial.intInc, targetChar.intMaxInc);
            totalResAdd = (short)Math.Min(totalResAdd + cardMaterial.resInc, targetChar.resMaxInc);
        }

        PCharacter newCharInfo = new PCharacter();
        newCharInfo.copyfrom(targetChar.m_PCharacter);
        newCharInfo.encHp = (short)totalHpAdd;
        newCharInfo.encStr = (short)totalStrAdd;
        newCharInfo.encDef = (short)totalDefAdd;
        newCharInfo.encInt = (short)totalIntAdd;
        newCharInfo.encRes = (short)totalResAdd;

        // Wrapped with the default constructor, so the preview has Self ownership and the current
        // player's pid.
        return new CharacterData(newCharInfo);
    }

    public static CharacterData GetNextPlusCharacter(CharacterData targetChar)
    {
        // Copy already builds the attributes once; after plus is raised, UpdateAtrribute rebuilds
        // skills, attribute and battle point for the new awaken level.
        CharacterData newChar = CharacterData.Copy(targetChar);
        // At max plus, and always for materials, plus stays unchanged and the result matches the
        // target.
        if (!newChar.isMaxPlus)
        {
            newChar.PCharacter.plus += 1;
        }
        newChar.UpdateAtrribute();
        return newChar;
    }

    public static int CalEnchantUpCost(CharacterData targetChar, CharacterData newChar)
    {
        // HP counters are integer-divided by this formula factor before the money lookup, while
        // the other four stats pass raw. For example, with factor 10, hp going from 95 to 120 is
        // priced as CalMoney(9, 12).
        int hpFactor = GFormula.runIntFormula(ConstantData.Frm_Enchant_Hp_Factor);
        int totalCost = 0;
        totalCost += EnchantMoneyReader.GetInstance().CalMoney(targetChar.hpInc / hpFactor, newChar.hpInc / hpFactor);
        totalCost += EnchantMoneyReader.GetInstance().CalMoney(targetChar.strInc, newChar.strInc);
        totalCost += EnchantMoneyReader.GetInstance().CalMoney(targetChar.defInc, newChar.defInc);
        totalCost += EnchantMoneyReader.GetInstance().CalMoney(targetChar.intInc, newChar.intInc);
        totalCost += EnchantMoneyReader.GetInstance().CalMoney(targetChar.resInc, newChar.resInc);

        return totalCost;
    }
    public static CharacterData WearEquipment(CharacterData targetChar, EquipmentData equipmentData)
    {
        PCharacter newCharInfo = new PCharacter();
        newCharInfo.copyfrom(targetChar.m_PCharacter);
        // Picks the slot from the item type; any other type leaves all four slots as copied but
        // still returns a new CharacterData.
        switch (equipmentData.itemType)
        {
            case ConstantItemType.Helmet:
                newCharInfo.equipment1 = equipmentData.id;
                break;
            case ConstantItemType.Weapon:
                newCharInfo.equipment2 = equipmentData.id;
                break;
            case ConstantItemType.Armor:
                newCharInfo.equipment3 = equipmentData.id;
                break;
            case ConstantItemType.Accessory:
                newCharInfo.equipment4 = equipmentData.id;
                break;
        }

        // Only a local preview: other characters wearing the same item are not touched, and no
        // request is sent here.
        return new CharacterData(newCharInfo);
    }
    public static CharacterData Copy(CharacterData targetChar)
    {
        // The result always has Self ownership and the current player's pid, and re-queries the
        // new flag, whatever the source's ownership was.
        PCharacter charInfo = new PCharacter();
        charInfo.copyfrom(targetChar.m_PCharacter);
        return new CharacterData(charInfo);
    }
    #endregion

    #region 网络相关
    public static void DoWearEquipment(CharacterData charData, EquipmentData equipmentData)
    {
        // The request is sent only when the item reports it can be equipped; this method changes
        // no local state itself.
        if (equipmentData.IsCanEquip(charData))
        {
            Libra.Unity.NetworkManager.GetHandler().SendRequest(new WearEquipmentRequest(equipmentData, charData));
        }
        else
        {
            LegendRoot.GetInstance().PopConfirmDialog("不能装备装备装备装备装备装备装备装备", null, -1, string.Empty);
        }
    }
    #endregion


    /// <summary>
    /// Fixes one value and one ability type at creation; icon and name are looked up from the type
    /// on each call.
    /// </summary>
    public class AbilityData : IAbilityData
    {
        private int m_Value;
        private ConstantAbility m_AbilityType;
        /// <summary>
        /// Internal, so instances come from code in the same assembly, such as the ability* getters
        /// above.
        /// </summary>
        internal AbilityData(int value, ConstantAbility abilityType)
        {
            m_Value = value;
            m_AbilityType = abilityType;
        }

        public string GetIconSpriteName()
        {
            return ConstantData.GetAbilityIconSpriteName(m_AbilityType);
        }

        public string GetName()
        {
            return Localization.GetAbilityName(m_AbilityType);
        }

        public int GetValue()
        {
            return m_Value;
        }

        public string GetTxtValue()
        {
            // Concatenating with an empty string renders the int as decimal text, for example 1234
            // gives "1234".
            return string.Empty + GetValue();
        }
    }
}
