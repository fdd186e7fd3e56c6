/*
 * Models one combatant in a turn-based battle on a twelve-slot field. Positions 0–5 form one team
 * and 6–11 the other, each team in rows of three. Init must run first: it stores the SkillManager,
 * builds the CharacterAttribute, skills and AI, and attaches passive skills as buffs. During play,
 * buffs are kept per BuffType and filtered through GetBuffListInEffect. CalculateDamage rolls hit
 * and critical from the battle's shared GRandom and leaves its working values in
 * cAttribute.aaData, which Attack then reads back. DamageHP, Heal and HpDelta apply the HP change
 * through shields and life links and keep the damage statistics.
 */
namespace legend.battle.logic
{
    using com.tellaren.legend.net.protocol;
    using g;
    using g.formula;
    using g.txt;
    using static g.txt.TXTFactory;
    using g.utils;
    using System;
    using System.Collections.Generic;

    public class Character
    {
        /// <summary>
        /// Built by Init; holds the attribute value table, HP and MP, and the aaData scratch struct
        /// that every damage calculation overwrites.
        /// </summary>
        public CharacterAttribute cAttribute = null;
        /// <summary>
        /// Buffs grouped by type; a type can hold several buffs, and GetBuffListInEffect decides
        /// which of them count. RemoveBuff never deletes a key, so a type can map to an empty list.
        /// </summary>
        public Dictionary<BuffType, List<Buff>> buffDicList = new Dictionary<BuffType, List<Buff>>();
        /// <summary>
        /// Created in Init from the AI table row named by the character table's ai_id, then
        /// initialised with that same id.
        /// </summary>
        public IOrderAI orderAI = null;
        public int enemyID = -1;
        public PCharacter pCharacter = null;
        /// <summary>
        /// A 7×7 table read by Restrict as [attacker element, defender element]; each cell is cast
        /// to ElementRestrictType, and GetElementRestrictFactor turns that into a damage
        /// multiplier.
        /// </summary>
        protected static int[,] elementRestrictMatrix = new int[,] { { 0, 1, 0, 2, 0, 0, 0 }, { 2, 0, 1, 0, 0, 0, 0 }, { 0, 2, 0, 1, 0, 0, 0 }, { 1, 0, 2, 0, 0, 0, 0 }, { 0, 0, 0, 0, 0, 1, 0 }, { 0, 0, 0, 0, 1, 0, 0 }, { 0, 0, 0, 0, 0, 0, 0 } };
        /// <summary>
        /// Filled by AddSkill in the table order skill_1..skill_4, skipping zero ids.
        /// GetSkillBySlot indexes it by list position.
        /// </summary>
        protected List<Skill> skillList = new List<Skill>();
        public CharacterType cType;
        public bool passiveSkillEnabled = true;
        public SkillManager skillManager = null;
        public int misLeadPos = -1;
        /// <summary>
        /// Set by TransformToCharacterMirror and cleared by TransformBackToSelf. Callers pass it as
        /// bMirrorSkill to choose between skillList and cMirror.skillList.
        /// </summary>
        public bool isMirroring = false;
        public bool movedThisTurn = false;
        public bool passiveSkillInited = false;
        /// <summary>
        /// Running totals of damage dealt, damage taken, shield damage and healing. They are
        /// updated by DamageHP, WriteDamageStatistics and Heal.
        /// </summary>
        public DamageStatistics damageStatistics = new DamageStatistics();
        /// <summary>
        /// Replaced on every TransformToCharacterMirror call, and kept after TransformBackToSelf.
        /// </summary>
        public CharacterMirroring cMirror = null;

        public Character()
        {
        }

        /// <summary>
        /// Appends the buff without checking for duplicates and without touching its inEffect flag.
        /// It needs skillManager to be set, because the log line goes through the battle manager.
        /// </summary>
        public void AddBuff(Buff buff)
        {
            // The first buff of a type creates that type's list, so later code can index
            // buffDicList[type] directly for any type that was ever added.
            if (!this.buffDicList.ContainsKey(buff.buffType))
            {
                this.buffDicList.Add(buff.buffType, new List<Buff>());
            }
            this.buffDicList[buff.buffType].Add(buff);
            if (buff.isAttributeBuff)
            {
                // Attribute buffs trigger a full recompute, not an increment, so adding the same
                // buff twice does not double-apply it here. Only the buffs that
                // GetBuffListInEffect selects are applied.
                this.DoAttributeChangeByBuff();
            }
            BattleManager battleManager = this.skillManager.GetBattleManager();
            battleManager.battleLog = battleManager.battleLog + "位于" + this.PosID + "的" + LocalizationManager.GetInstance().GetString(this.Name) + "获得buff" + LocalizationManager.GetInstance().GetString(buff.buffTip) + Environment.NewLine;
        }

        /// <summary>
        /// The order of steps matters: run the buff's removal hook, drop it from the list,
        /// recompute attributes, fire the abnormal-removed hook, record the change for
        /// presentation, promote a replacement for non-stacking types, then log.
        /// </summary>
        public void RemoveBuff(Buff buff, ActionResult ar, CharacterResult cr, Turn turn)
        {
            // The removal hook runs while the buff is still in the list, so anything it reads from
            // this character's buffs still sees it.
            buff.DoWhenRemoved(null, ar, null);
            // The key must already exist; removing a buff whose type was never added throws
            // KeyNotFoundException.
            this.buffDicList[buff.buffType].Remove(buff);
            if (buff.isAttributeBuff)
            {
                this.DoAttributeChangeByBuff();
            }
            if (buff.isAbnormalBuff())
            {
                // Fires on every abnormal buff removal, even when other abnormal buffs remain on
                // the character.
                Buff abnormalsGoneBuff = this.GetBuff(BuffType.AttackUpWhenAbnormalsGone);
                if (abnormalsGoneBuff != null)
                {
                    abnormalsGoneBuff.DoWhenAbnormalsGone(cr, ar, turn);
                }
            }
            // The recorded change gets a new buff made by the factory and filled by
            // CopyBuffDataFrom, not the removed instance itself.
            BuffChangeAfterAction change = new BuffChangeAfterAction();
            change.changeType = BuffChangeType.Remove;
            change.buff = BuffFactory.GetInstance().CreateBuff(buff.buffType);
            change.buff.CopyBuffDataFrom(buff);
            // Routing of the record: with an ActionResult it goes to the before-action or
            // in-action list according to presentTimeType. With only a Turn it goes to the
            // battle-end list or the turn list. If both are null, nothing is recorded.
            if (ar != null)
            {
                if (buff.presentTimeType == BuffTimeType.BeforeAction)
                {
                    ar.buffChangeListBeforeAction.Add(change);
                }
                else
                {
                    ar.buffChangeList.Add(change);
                }
            }
            else if (turn != null)
            {
                if (buff.isBattleEndsRemove)
                {
                    turn.buffRemoveListWhenBattleEnds.Add(change);
                }
                else
                {
                    turn.buffChangeList.Add(change);
                }
            }
            // For types whose table overlay value is 0, only one buff counts at a time. When one
            // is removed and others remain, the one with the highest compare value is marked
            // inEffect and announced through CreatedBuffAddAction. That call uses InAction when
            // turn is null and AfterAction otherwise.
            if (!buff.isBattleEndsRemove)
            {
                List<Buff> sameTypeBuffs = this.buffDicList[buff.buffType];
                TXTbuff_type buffTypeTable = BuffTypeReader.GetInstance().GetTable((int) buff.buffType);
                if ((buffTypeTable.overlay == 0) && (sameTypeBuffs.Count > 0))
                {
                    // For a non-overlay list of two or more, this is the entry with the highest
                    // compare value. For a single buff it is that buff.
                    Buff buffInEffect = this.GetBuffListInEffect(sameTypeBuffs)[0];
                    foreach (Buff other in sameTypeBuffs)
                    {
                        if ((other == buffInEffect) && !other.inEffect)
                        {
                            other.inEffect = true;
                            BuffFactory.GetInstance().CreatedBuffAddAction(other, ar, cr, turn, (turn == null) ? BuffTimeType.InAction : BuffTimeType.AfterAction, this, this);
                        }
                    }
                }
            }
            BattleManager battleManager = this.skillManager.GetBattleManager();
            battleManager.battleLog = battleManager.battleLog + "位于" + this.PosID + "的" + LocalizationManager.GetInstance().GetString(this.Name) + "移除buff" + LocalizationManager.GetInstance().GetString(buff.buffTip) + Environment.NewLine;
        }

        /// <summary>
        /// Rebuilds the attribute changes from scratch: clear them, reapply every in-effect
        /// attribute buff, then apply effects that allies' buffs have placed in buffSignDataHash. A
        /// dead character is skipped and keeps its last values.
        /// </summary>
        public void DoAttributeChangeByBuff()
        {
            if (this.IsDead)
            {
                return;
            }
            this.cAttribute.ClearChange();
            // Loops over a copy of the keys, so a buff callback that adds a new buff type does not
            // invalidate the enumeration.
            List<BuffType> list = ToListUtil.ToList<BuffType>(this.buffDicList.Keys);
            foreach (BuffType type in list)
            {
                List<Buff> buffList = this.buffDicList[type];
                List<Buff> buffListInEffect = this.GetBuffListInEffect(buffList);
                if (buffListInEffect.Count > 0)
                {
                    // Applies buffs from the newest in-effect entry back to the oldest. Attribute
                    // buffs that do not commute depend on this order.
                    for (int i = buffListInEffect.Count - 1; i >= 0; i--)
                    {
                        Buff buff = buffListInEffect[i];
                        if (buff.isAttributeBuff)
                        {
                            buff.DoAttribute();
                        }
                    }
                }
            }
            foreach (Dictionary<int, BuffSignData> dictionary in this.cAttribute.buffSignDataHash.Values)
            {
                foreach (BuffSignData data in dictionary.Values)
                {
                    data.sourceBuff.DoBuffSignDataAttributeForAlly(this, data);
                }
            }
        }

        /// <summary>
        /// Wraps CalculateDamage for a skill hit and copies its outcome into cr. It does not apply
        /// the damage. A testAttribute of -1 uses the skill table's attribute; any other value
        /// overrides it for both cr and the calculation.
        /// </summary>
        public int Attack(Character c, TXTskill skillTable, Order o, ActionResult ar, CharacterResult cr, bool lastHit, int damageAdded, bool testDamage, int testAttribute)
        {
            // The current turn's id is passed on, so CalculateDamage and the buffs it calls can
            // record the turn in aaData.
            int currentTurnID = this.skillManager.GetBattleManager().GPlayer.GetCurrentTurn().turnID;
            int damage = 0;
            if (testAttribute == -1)
            {
                if (cr != null)
                {
                    cr.attribute = skillTable.attrribute;
                }
                damage = this.CalculateDamage(c, skillTable.damage, damageAdded, skillTable.attrribute, skillTable.range, skillTable.accuracy_1, currentTurnID, lastHit, ar, cr, o, false, testDamage);
            }
            else
            {
                if (cr != null)
                {
                    cr.attribute = testAttribute;
                }
                damage = this.CalculateDamage(c, skillTable.damage, damageAdded, testAttribute, skillTable.range, skillTable.accuracy_1, currentTurnID, lastHit, ar, cr, o, false, testDamage);
            }
            // cr is dereferenced here without a check, so callers must pass a non-null
            // CharacterResult even though the branches above allow null.
            cr.damage = damage;
            cr.aniType = TargetAniType.Beaten;
            // Miss and critical are read from aaData, which CalculateDamage has just filled.
            // Nothing that rewrites aaData, such as GetSimulateDamage, may run between the two.
            cr.miss = this.cAttribute.aaData.miss;
            cr.isCriticalHit = this.cAttribute.aaData.isCriticalHit;
            return damage;
        }

        /// <summary>
        /// Applies already-computed damage with no hit roll, then resolves death in three stages: a
        /// chance to survive on 1 HP, a one-time full revive from an ally's buff, and finally
        /// marking the target dead. It returns the requested damage after clamping, not the HP
        /// actually lost.
        /// </summary>
        public int BuffAttack(Character c, int damage, ActionResult ar, Turn turn, AttributeType attributeType)
        {
            if (damage < 0)
            {
                damage = 0;
            }
            // cr is null, so no per-hit result is filled. Shields and life links still apply
            // inside DamageHP.
            this.DamageHP(c, damage, ar, null, turn, attributeType);
            if (c.cAttribute.HP <= 0)
            {
                Buff buff = c.GetBuff(BuffType.LuckyOnePointHpLeftWhenDying);
                if (buff != null)
                {
                    // Draws 0–99 from the shared random stream, so the chance is rate percent. For
                    // example, rate 30 survives on draws 0–29. This draw happens only when the
                    // target has the buff, so it shifts all later random results.
                    int next = this.skillManager.GetBattleManager().GetRandomG().nextInt(0, 100);
                    if (next < buff.rate)
                    {
                        c.cAttribute.HP = 1;
                    }
                }
            }
            if (c.cAttribute.HP <= 0)
            {
                // The revive buff is looked up on the target's living teammates, not on the target
                // itself.
                P1193HpRecoverMaxAndDeadOneTurnLaterWhenAllyDead dead = c.GetAllyBuff(BuffType.HpRecoverMaxAndDeadOneTurnLaterWhenAllyDead) as P1193HpRecoverMaxAndDeadOneTurnLaterWhenAllyDead;
                if (dead != null)
                {
                    int[] allyCanRecover = dead.alliesRecoverRecord;
                    // PosID % 6 gives the slot within the team (0–5). Each slot can be revived
                    // once, because its entry is zeroed after use.
                    if (allyCanRecover[c.PosID % 6] > 0)
                    {
                        c.cAttribute.HP = c.cAttribute.value[CharAttrType.MaxHP];
                        allyCanRecover[c.PosID % 6] = 0;
                        DoBuffResult doBuffResult = dead.CreateDoBuffResult(c, c, 0, null, false);
                        // ar is dereferenced here, so a revive needs a non-null ActionResult.
                        ar.buffResultAfterHitList.Add(doBuffResult);
                        Buff presentBuff = dead.CreatePassiveGeneratedBuff(1);
                        presentBuff.buffCreator = dead.buffCreator;
                        presentBuff.buffReceiver = c;
                        BuffFactory.GetInstance().AddBuffTo(presentBuff.buffCreator, presentBuff.buffReceiver, presentBuff, null, ar, turn, BuffTimeType.AfterAction);
                        dead.CreateAndSendSimpleDoBuffResult(ar, turn, null);
                    }
                }
            }
            // Only here does lethal damage clamp HP to 0 and set IsDead. DamageHP alone leaves HP
            // negative and the flag unchanged.
            if (c.cAttribute.HP <= 0)
            {
                c.cAttribute.HP = 0;
                c.IsDead = true;
            }
            return damage;
        }

        /// <summary>
        /// Sets up a combatant from the character table (and the enemy table for enemies).
        /// skillManager and cAttribute must exist before AddSkill and AddBuff run. For the
        /// Character table outside local test, pCharacter must be assigned beforehand, because the
        /// passive checks read pCharacter.plus.
        /// </summary>
        public void Init(SkillManager sm, CharacterTableType charTableType, bool isAttack, bool isRep, bool isSixman = false)
        {
            // In local test without level tables, every combatant is built as a player character,
            // whatever the caller asked for.
            if (LocalTestApp.GetInstance().localTest && !LocalTestApp.GetInstance().isLoadLevelTxt)
            {
                charTableType = CharacterTableType.Character;
            }
            this.skillManager = sm;
            this.IsDead = false;
            TXTcharacter character = CharacterReader.GetInstance().GetTable((int) this.cType);
            this.orderAI = OrderAIFactory.GetInstance().CreateOrderAI(AIReader.GetInstance().GetTable(character.ai_id).ai_type);
            this.orderAI.Init(character.ai_id);
            switch (charTableType)
            {
                case CharacterTableType.Character:
                {
                    if (LocalTestApp.GetInstance().localTest)
                    {
                        this.pCharacter = LocalTestApp.GetInstance().testChars[this.PosID].pChar;
                        this.Level = (int) LocalTestApp.GetInstance().testChars[this.PosID].pChar.lv;
                    }
                    CharacterOwnership playerAlly = CharacterOwnership.Self;
                    // Ownership precedence: Sixman beats everything. Otherwise attack with rep
                    // gives ArenaRepAtk, attack alone gives Self, defence with rep gives
                    // ArenaRepDef, and defence alone gives ArenaOpponent.
                    if (isSixman)
                    {
                        playerAlly = CharacterOwnership.Sixman;
                    }
                    else if (isAttack)
                    {
                        if (isRep)
                        {
                            playerAlly = CharacterOwnership.ArenaRepAtk;
                        }
                        else
                        {
                            playerAlly = CharacterOwnership.Self;
                        }
                    }
                    else if (isRep)
                    {
                        playerAlly = CharacterOwnership.ArenaRepDef;
                    }
                    else
                    {
                        playerAlly = CharacterOwnership.ArenaOpponent;
                    }
                    // Player characters pass enemy id 0, since their stats come from pCharacter
                    // and Level rather than from an enemy row.
                    this.cAttribute = new CharacterAttribute(charTableType, (int) this.cType, 0, this.Level, this.PosID, this.pCharacter, playerAlly);
                }
                break;

                case CharacterTableType.Enemy:
                    if (LocalTestApp.GetInstance().localTest && !LocalTestApp.GetInstance().isLoadLevelTxt)
                    {
                        this.pCharacter = LocalTestApp.GetInstance().testChars[this.PosID].pChar;
                        // A local-test enemy takes its player data and level from the test slot at
                        // the same position and is built with Self ownership.
                        this.cAttribute = new CharacterAttribute(charTableType, (int) this.cType, this.enemyID, (int) LocalTestApp.GetInstance().testChars[this.PosID].pChar.lv, this.PosID, this.pCharacter, CharacterOwnership.Self);
                    }
                    else
                    {
                        // Enemies get a new PCharacter that holds only skill levels. A skill slot
                        // with id 0 gets level 1, so AddSkill always has a level to read.
                        this.pCharacter = new PCharacter();
                        TXTcharacter character2 = CharacterReader.GetInstance().GetTable((int) this.cType);
                        if (character2.skill_1 != 0)
                        {
                            // The level comes from a formula fed with the skill's maximum level,
                            // the enemy row's level and the character's maximum level, in that
                            // order.
                            this.pCharacter.skill1Lv = (sbyte) GFormula.runIntFormula(ConstantData.Frm_Enemy_Skill_Level, new int[] { SkillReader.GetInstance().GetTable(character2.skill_1, 1).skill_max, EnemyReader.GetInstance().GetTable(this.enemyID).lv, character2.maxlv });
                        }
                        else
                        {
                            this.pCharacter.skill1Lv = 1;
                        }
                        if (character2.skill_2 != 0)
                        {
                            this.pCharacter.skill2Lv = (sbyte) GFormula.runIntFormula(ConstantData.Frm_Enemy_Skill_Level, new int[] { SkillReader.GetInstance().GetTable(character2.skill_2, 1).skill_max, EnemyReader.GetInstance().GetTable(this.enemyID).lv, character2.maxlv });
                        }
                        else
                        {
                            this.pCharacter.skill2Lv = 1;
                        }
                        if (character2.skill_3 != 0)
                        {
                            this.pCharacter.skill3Lv = (sbyte) GFormula.runIntFormula(ConstantData.Frm_Enemy_Skill_Level, new int[] { SkillReader.GetInstance().GetTable(character2.skill_3, 1).skill_max, EnemyReader.GetInstance().GetTable(this.enemyID).lv, character2.maxlv });
                        }
                        else
                        {
                            this.pCharacter.skill3Lv = 1;
                        }
                        if (character2.skill_4 != 0)
                        {
                            this.pCharacter.skill4Lv = (sbyte) GFormula.runIntFormula(ConstantData.Frm_Enemy_Skill_Level, new int[] { SkillReader.GetInstance().GetTable(character2.skill_4, 1).skill_max, EnemyReader.GetInstance().GetTable(this.enemyID).lv, character2.maxlv });
                        }
                        else
                        {
                            this.pCharacter.skill4Lv = 1;
                        }
                        this.cAttribute = new CharacterAttribute(charTableType, (int) this.cType, this.enemyID, this.Level, this.PosID, this.pCharacter, CharacterOwnership.Self);
                    }
                    break;
            }
            // Runs after pCharacter is final, because AddSkill reads the slot's level from it.
            // Zero ids are skipped, so the list can hold fewer than four skills.
            if (character.skill_1 != 0)
            {
                this.AddSkill((SkillID) character.skill_1, 0);
            }
            if (character.skill_2 != 0)
            {
                this.AddSkill((SkillID) character.skill_2, 1);
            }
            if (character.skill_3 != 0)
            {
                this.AddSkill((SkillID) character.skill_3, 2);
            }
            if (character.skill_4 != 0)
            {
                this.AddSkill((SkillID) character.skill_4, 3);
            }
            this.Name = character.name;
            // Slots 0–2 of each team of six are the first row. For example, PosID 7 gives 7 % 6 =
            // 1, which is the first row.
            if ((this.PosID % 6) < 3)
            {
                this.cAttribute.IsAtFirstRow = true;
            }
            else
            {
                this.cAttribute.IsAtFirstRow = false;
            }
            switch (charTableType)
            {
                case CharacterTableType.Character:
                {
                    // Passive layout: indexes 0–2 hold the table passives, index 3 holds an
                    // equipment skill, and indexes 4–6 hold soul-stone skills. With more than
                    // three soul-stone skills, index 7 would be out of range.
                    int[] numArray2 = new int[] { character.p_skill_1, character.p_skill_2, character.p_skill_3, 0, 0, 0, 0 };
                    // Each equipment skill overwrites index 3, so only the last one in the
                    // collection is attached.
                    foreach (int num3 in this.cAttribute.equipmentSkills)
                    {
                        numArray2[3] = num3;
                    }
                    for (int i = 0; i < this.cAttribute.soulStoneSkills.Count; i++)
                    {
                        int num4 = this.cAttribute.soulStoneSkills[i];
                        int index = i + 4;
                        numArray2[index] = num4;
                    }
                    for (int j = 0; j < 4; j++)
                    {
                        // Table passive j unlocks when plus ≥ 2j: index 0 always, index 1 at plus
                        // 2, index 2 at plus 4. Index 3 (equipment) has no plus requirement.
                        if ((numArray2[j] != 0) && ((this.pCharacter.plus >= (j * 2)) || (j >= 3)))
                        {
                            Buff item = this.skillManager.CreatePassiveSkill(numArray2[j]);
                            item.buffCreator = this;
                            item.buffReceiver = this;
                            this.AddBuff(item);
                        }
                    }
                    // Soul-stone skills are built by a separate factory method but attached the
                    // same way, with this character as both creator and receiver.
                    for (int k = 4; k < 7; k++)
                    {
                        if (numArray2[k] != 0)
                        {
                            Buff buff2 = this.skillManager.CreateSoulStonePassiveSkill(numArray2[k]);
                            buff2.buffCreator = this;
                            buff2.buffReceiver = this;
                            this.AddBuff(buff2);
                        }
                    }
                    break;
                }
                case CharacterTableType.Enemy:
                {
                    TXTenemy table = EnemyReader.GetInstance().GetTable(this.enemyID);
                    // pskill is a semicolon-separated list of integer ids. For example,
                    // "101;0;205" attaches 101 and 205 and skips the 0. A non-numeric entry makes
                    // int.Parse throw.
                    if (table.pskill != string.Empty)
                    {
                        string[] strArray = table.pskill.Split(new char[] { ';' });
                        int[] numArray = new int[strArray.Length];
                        for (int m = 0; m < numArray.Length; m++)
                        {
                            numArray[m] = int.Parse(strArray[m]);
                        }
                        for (int n = 0; n < numArray.Length; n++)
                        {
                            if (numArray[n] != 0)
                            {
                                Buff buff3 = this.skillManager.CreatePassiveSkill(numArray[n]);
                                buff3.buffCreator = this;
                                buff3.buffReceiver = this;
                                this.AddBuff(buff3);
                            }
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Sets up a challenge combatant. pCharacter must already be assigned, because it is
        /// written straight away. Every skill is set to its table maximum level, and the attributes
        /// come from the character id, randomValue and standardBattlePoint.
        /// </summary>
        public void Init(SkillManager sm, CharacterTableType charTableType, int randomValue, int standardBattlePoint)
        {
            this.skillManager = sm;
            this.IsDead = false;
            TXTcharacter character = CharacterReader.GetInstance().GetTable((int) this.cType);
            this.orderAI = OrderAIFactory.GetInstance().CreateOrderAI(AIReader.GetInstance().GetTable(character.ai_id).ai_type);
            this.orderAI.Init(character.ai_id);
            if (character.skill_1 != 0)
            {
                this.pCharacter.skill1Lv = (sbyte) SkillReader.GetInstance().GetTable(character.skill_1, 1).skill_max;
            }
            else
            {
                this.pCharacter.skill1Lv = 1;
            }
            if (character.skill_2 != 0)
            {
                this.pCharacter.skill2Lv = (sbyte) SkillReader.GetInstance().GetTable(character.skill_2, 1).skill_max;
            }
            else
            {
                this.pCharacter.skill2Lv = 1;
            }
            if (character.skill_3 != 0)
            {
                this.pCharacter.skill3Lv = (sbyte) SkillReader.GetInstance().GetTable(character.skill_3, 1).skill_max;
            }
            else
            {
                this.pCharacter.skill3Lv = 1;
            }
            if (character.skill_4 != 0)
            {
                this.pCharacter.skill4Lv = (sbyte) SkillReader.GetInstance().GetTable(character.skill_4, 1).skill_max;
            }
            else
            {
                this.pCharacter.skill4Lv = 1;
            }
            // Built with the Challenge table type, whatever charTableType the caller passed.
            this.cAttribute = new CharacterAttribute(this.pCharacter.characterId, randomValue, standardBattlePoint, CharacterTableType.Challenge, this.PosID, this.pCharacter);
            if (character.skill_1 != 0)
            {
                this.AddSkill((SkillID) character.skill_1, 0);
            }
            if (character.skill_2 != 0)
            {
                this.AddSkill((SkillID) character.skill_2, 1);
            }
            if (character.skill_3 != 0)
            {
                this.AddSkill((SkillID) character.skill_3, 2);
            }
            if (character.skill_4 != 0)
            {
                this.AddSkill((SkillID) character.skill_4, 3);
            }
            this.Name = character.name;
            if ((this.PosID % 6) < 3)
            {
                this.cAttribute.IsAtFirstRow = true;
            }
            else
            {
                this.cAttribute.IsAtFirstRow = false;
            }
            // Only the three table passives are considered here, with the same plus thresholds (0,
            // 2 and 4). Equipment and soul-stone skills are not attached on this path.
            int[] numArray = new int[] { character.p_skill_1, character.p_skill_2, character.p_skill_3 };
            for (int i = 0; i < 3; i++)
            {
                if ((numArray[i] != 0) && (this.pCharacter.plus >= (i * 2)))
                {
                    Buff item = this.skillManager.CreatePassiveSkill(numArray[i]);
                    item.buffCreator = this;
                    item.buffReceiver = this;
                    this.AddBuff(item);
                }
            }
        }

        /// <summary>
        /// Gives this character the element and fresh copies of the skills of the character at
        /// posID, keeping each skill's id, level and slot. If that character is itself mirroring,
        /// its borrowed skills and type are copied instead, so a mirror of a mirror ends up with
        /// the first character's kit.
        /// </summary>
        public void TransformToCharacterMirror(int posID)
        {
            Character character = this.skillManager.GetBattleManager().GetCharacter(posID);
            this.cMirror = new CharacterMirroring();
            if (character.isMirroring && (character.cMirror != null))
            {
                this.cMirror.cType = character.cMirror.cType;
                // The original element is saved before it is overwritten. A second call while
                // already mirroring saves the borrowed element as the original.
                this.cMirror.origElementType = this.cAttribute.Element;
                this.cAttribute.Element = character.cAttribute.Element;
                foreach (Skill skill in character.cMirror.skillList)
                {
                    Skill item = this.skillManager.CreateSkill(skill.sID, skill.lv);
                    item.slotID = skill.slotID;
                    this.cMirror.skillList.Add(item);
                }
                this.isMirroring = true;
                return;
            }
            this.cMirror.cType = character.cType;
            this.cMirror.origElementType = this.cAttribute.Element;
            this.cAttribute.Element = character.cAttribute.Element;
            foreach (Skill skill2 in character.skillList)
            {
                Skill item2 = this.skillManager.CreateSkill(skill2.sID, skill2.lv);
                item2.slotID = skill2.slotID;
                this.cMirror.skillList.Add(item2);
            }
            this.isMirroring = true;
        }

        /// <summary>
        /// Restores only the element and the flag. cMirror and its skill list stay in place but go
        /// unused while isMirroring is false.
        /// </summary>
        public void TransformBackToSelf()
        {
            this.cAttribute.Element = this.cMirror.origElementType;
            this.isMirroring = false;
        }

        /// <summary>
        /// Heals by the HPRecovery attribute only when it is positive. Heal then scales it by
        /// RecoveryFactor. With ar and cr null, any life-link result goes to the turn's start list.
        /// </summary>
        public int DoRecoveryHP(Turn turn)
        {
            int num = 0;
            if (this.cAttribute.value[CharAttrType.HPRecovery] > 0)
            {
                num = this.Heal(this, this.cAttribute.value[CharAttrType.HPRecovery], null, null, turn);
            }
            return num;
        }

        /// <summary>
        /// Restores MPRecovery plus a bonus from the buff: (6 − living enemies) × buffRangeValue.
        /// For example, 2 living enemies and a value of 5 give 20 extra MP. A total of zero or less
        /// restores nothing.
        /// </summary>
        public void DoRecoveryMP()
        {
            int added = this.cAttribute.value[CharAttrType.MPRecovery];
            Buff buff = this.GetBuff(BuffType.MPRecoverUpWhenEnemiesFewer);
            if (buff != null)
            {
                List<Character> characterList = this.skillManager.GetBattleManager().GetCharacterList();
                int aliveEnemies = 0;
                foreach (Character item in characterList)
                {
                    if (!item.IsDead && !item.IsSameTeam(this))
                    {
                        aliveEnemies++;
                    }
                }
                added += (6 - aliveEnemies) * buff.buffRangeValue;
            }
            if (added > 0)
            {
                this.RecoverMP(added);
            }
        }

        /// <summary>
        /// Decides which buff blocks free action. Any no-action type other than Chaos or Taunt wins
        /// at once. Otherwise the first Chaos or Taunt met in key order is kept. Only the first
        /// in-effect buff of each type is examined, and None means unrestricted.
        /// </summary>
        public BuffType ReCalcuateIsOrderable()
        {
            BuffType result = BuffType.None;
            List<BuffType> list = ToListUtil.ToList<BuffType>(this.buffDicList.Keys);
            foreach (BuffType type in list)
            {
                List<Buff> buffList = this.buffDicList[type];
                List<Buff> buffListInEffect = this.GetBuffListInEffect(buffList);
                if (buffListInEffect.Count > 0)
                {
                    Buff buff = buffListInEffect[0];
                    if (Buff.IsNoActionBuffButIsNotChaosNotTaunt(buff.buffType))
                    {
                        result = buff.buffType;
                        break;
                    }
                    // Chaos and Taunt only fill an empty result, but a no-action buff found later
                    // still replaces them through the break path above.
                    if ((buff.buffType == BuffType.Chaos) && (result == BuffType.None))
                    {
                        result = buff.buffType;
                    }
                    if ((buff.buffType == BuffType.Taunt) && (result == BuffType.None))
                    {
                        result = buff.buffType;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Runs a chain of table formulas. Attack is adjusted against defence; defence is reduced
        /// by penetration and then adjusted against the adjusted attack; base damage comes from
        /// both. Attribute values 2 and 6 use intelligence, resistance and resistance penetration.
        /// Every other value uses attack, defence and defence penetration.
        /// </summary>
        public int CalculateBaseDamage(Character defender, int attribute, CharacterResult cr)
        {
            int attack = (int) this.cAttribute.aaData.attack;
            int defence = (int) defender.cAttribute.aaData.defence;
            int penetration = this.cAttribute.value[CharAttrType.DefencePenetrate];
            if ((attribute == 2) || (attribute == 6))
            {
                attack = (int) this.cAttribute.aaData.inte;
                defence = (int) defender.cAttribute.aaData.resistance;
                penetration = this.cAttribute.value[CharAttrType.ResistencePenerate];
                if (cr != null)
                {
                    cr.debugInfo.damageType = 2;
                }
            }
            else if (cr != null)
            {
                cr.debugInfo.damageType = 1;
            }
            if (cr != null)
            {
                cr.debugInfo.Penetrate = penetration;
            }
            // Attack is transformed first, and the defence formulas then receive this transformed
            // value, not the raw one.
            attack = GFormula.runIntFormula(ConstantData.Frm_Attacker_Calculated_Attack, new int[] { attack, defence });
            if (cr != null)
            {
                cr.debugInfo.Attack = attack;
                cr.debugInfo.Defence = defence;
            }
            // The debug Defence recorded above is the value before penetration. PeneratedDefence
            // below is the value after both defence formulas.
            defence = GFormula.runIntFormula(ConstantData.Frm_Defender_Defence_Penetrated, new int[] { defence, penetration });
            defence = GFormula.runIntFormula(ConstantData.Frm_Defender_Calculated_Defence, new int[] { defence, attack });
            if (cr != null)
            {
                cr.debugInfo.PeneratedDefence = defence;
            }
            return GFormula.runIntFormula(ConstantData.Frm_Base_Damage, new int[] { attack, defence });
        }

        /// <summary>
        /// The main damage pipeline. It rebuilds both aaData structs, lets buffs adjust them, rolls
        /// hit and then critical from the shared stream, computes skill damage, and applies
        /// element, range, attribute and sign-data modifiers. The result is floored at 25% of
        /// damageBase and then reduced by Stone. On the hit path cr is dereferenced, so it must be
        /// non-null.
        /// </summary>
        public int CalculateDamage(Character c, int skillDamage, int damageAdded, int attribute, string range, int skillAccuracy, int turnID, bool lastHit, ActionResult ar, CharacterResult cr, Order o, bool isDotDamage, bool testDamage)
        {
            int value = 0;
            // Both structs are replaced, so nothing from an earlier calculation leaks into this
            // one. This also discards any values another caller left there.
            this.cAttribute.aaData = new AttackAttributeStruct();
            c.cAttribute.aaData = new AttackAttributeStruct();
            this.cAttribute.aaData.attack = (fix64) (this.cAttribute.value[CharAttrType.Strength] + this.cAttribute.value[CharAttrType.StrengthPlus]);
            this.cAttribute.aaData.defence = (fix64) this.cAttribute.value[CharAttrType.Defence];
            this.cAttribute.aaData.inte = (fix64) this.cAttribute.value[CharAttrType.Intelligent];
            this.cAttribute.aaData.resistance = (fix64) this.cAttribute.value[CharAttrType.Resistence];
            // The formula result is in tenths. For example, 150 becomes 15.0, and CriticalRatePlus
            // is then added in whole points.
            this.cAttribute.aaData.critical = ((fix64) GFormula.runIntFormula(ConstantData.Frm_Crit_Chance, new int[] { this.cAttribute.value[CharAttrType.CriticalRateLevel] })) / ((fix64) 10f);
            this.cAttribute.aaData.critical += (fix64) this.cAttribute.value[CharAttrType.CriticalRatePlus];
            this.cAttribute.aaData.speed = (fix64) this.cAttribute.value[CharAttrType.Speed];
            this.cAttribute.aaData.damage = (fix64) value;
            // Hit chance in tenths: formula + AccuracyPlus×10 − DodgePlus×10. For example, 900 +
            // 50 − 20 = 930, which becomes 93.0 after the division below.
            int num2 = (GFormula.runIntFormula(ConstantData.Frm_Hit_Chance, new int[] { this.cAttribute.value[CharAttrType.AccuracyLevel], c.cAttribute.value[CharAttrType.DodgeLevel], skillAccuracy }) + (this.cAttribute.value[CharAttrType.AccuracyPlus] * 10)) - (c.cAttribute.value[CharAttrType.DodgePlus] * 10);
            this.cAttribute.aaData.hitchance = ((fix64) num2) / ((fix64) 10f);
            this.cAttribute.aaData.element = this.cAttribute.Element;
            this.cAttribute.aaData.attribute = (AttributeType) attribute;
            this.cAttribute.aaData.range = range;
            this.cAttribute.aaData.turnID = turnID;
            if (o != null)
            {
                this.cAttribute.aaData.IsFirstOrder = o.IsFirstOrder;
                this.cAttribute.aaData.IsLastOrder = o.IsLastOrder;
                this.cAttribute.aaData.lastOrderCharID = o.lastOrderCharID;
            }
            this.cAttribute.aaData.isCriticalHit = false;
            this.cAttribute.aaData.criticalDamage = ((fix64) GFormula.runIntFormula(ConstantData.Frm_Crit_Damage, new int[] { this.cAttribute.value[CharAttrType.CriticalDamageLevel] })) / ((fix64) 10f);
            this.cAttribute.aaData.criticalDamage += (fix64) this.cAttribute.value[CharAttrType.CriticalDamagePlus];
            c.cAttribute.aaData.attack = (fix64) c.cAttribute.value[CharAttrType.Strength];
            c.cAttribute.aaData.defence = (fix64) c.cAttribute.value[CharAttrType.Defence];
            c.cAttribute.aaData.inte = (fix64) c.cAttribute.value[CharAttrType.Intelligent];
            c.cAttribute.aaData.resistance = (fix64) c.cAttribute.value[CharAttrType.Resistence];
            c.cAttribute.aaData.speed = (fix64) c.cAttribute.value[CharAttrType.Speed];
            c.cAttribute.aaData.element = c.cAttribute.Element;
            c.cAttribute.aaData.turnID = turnID;
            // An Athena order adds its attackNowBuff value straight onto attack before any buff
            // runs.
            if ((o != null) && (o.orderType == OrderType.Athena))
            {
                this.cAttribute.aaData.attack += (fix64) o.attackNowBuff.buffPercentValue;
            }
            // Attacker buffs run first and defender buffs second. Each set runs over a key
            // snapshot, newest in-effect buff first, so defender buffs see the attacker's adjusted
            // values.
            List<BuffType> list = ToListUtil.ToList<BuffType>(this.buffDicList.Keys);
            foreach (BuffType type in list)
            {
                List<Buff> list2 = this.buffDicList[type];
                List<Buff> buffListInEffect = this.GetBuffListInEffect(list2);
                if (buffListInEffect.Count > 0)
                {
                    for (int i = buffListInEffect.Count - 1; i >= 0; i--)
                    {
                        Buff buff = buffListInEffect[i];
                        buff.DoAttackAttributeBuffAsAttacker(this.cAttribute, c.cAttribute, ar, cr);
                    }
                }
            }
            list = ToListUtil.ToList<BuffType>(c.buffDicList.Keys);
            foreach (BuffType type2 in list)
            {
                List<Buff> buffs3 = c.buffDicList[type2];
                List<Buff> list4 = this.GetBuffListInEffect(buffs3);
                if (list4.Count > 0)
                {
                    for (int k = list4.Count - 1; k >= 0; k--)
                    {
                        Buff buff2 = list4[k];
                        buff2.DoAttackAttributeBuffAsDefender(c.cAttribute, this.cAttribute);
                    }
                }
            }
            GRandom random = this.skillManager.GetBattleManager().GetRandomG();
            // The hit roll is always drawn, even when a later rule forces a hit, so the number of
            // random draws stays the same for every call.
            int num6 = random.nextInt(0, 100);
            bool miss = false;
            if (cr != null)
            {
                cr.debugInfo.hitChance = (int) this.cAttribute.aaData.hitchance;
                cr.debugInfo.hitChanceRnd = num6;
            }
            // A hit lands when the roll (0–99) is ≤ hitchance, when the target cannot dodge or
            // cannot move, or in any of the four listed battle types. With hitchance 93.0, rolls
            // 0–93 hit.
            if (((((fix64) num6 <= this.cAttribute.aaData.hitchance) || c.cAttribute.NoDodge) || (c.HasCanNotMoveBuff() || (BattleOriginalInfo.GetInstance().BattleType == 0x33))) || (((BattleOriginalInfo.GetInstance().BattleType == 0x34) || (BattleOriginalInfo.GetInstance().BattleType == 0x35)) || (BattleOriginalInfo.GetInstance().BattleType == 0x36)))
            {
                miss = false;
            }
            else
            {
                miss = true;
            }
            // DoT, test damage and guarded hits can never miss. The guard check happens only when
            // cr is given.
            if (isDotDamage)
            {
                miss = false;
            }
            if (testDamage)
            {
                miss = false;
            }
            if (cr != null)
            {
                if (cr.guardPos != -1)
                {
                    miss = false;
                }
                cr.debugInfo.isHit = !miss;
            }
            this.cAttribute.aaData.miss = miss;
            if (miss)
            {
                this.cAttribute.aaData.damage = (fix64) 0;
            }
            else
            {
                int num7 = this.CalculateBaseDamage(c, attribute, cr);
                if (cr != null)
                {
                    cr.debugInfo.baseDamage = num7;
                }
                // The critical roll is drawn only when the crit chance is positive, so a
                // crit-capable attacker consumes one more random number than one without.
                if (cAttribute.aaData.critical > (fix64) 0)
                {
                    int num8 = random.nextInt(0, 100);
                    if (cr != null)
                    {
                        cr.debugInfo.criticalRnd = num8;
                    }
                    if ((fix64) num8 < cAttribute.aaData.critical)
                    {
                        cAttribute.aaData.isCriticalHit = true;
                    }
                }
                // In these battle types criticals are cancelled after the roll, so the random draw
                // still happens.
                if (((BattleOriginalInfo.GetInstance().BattleType == 0x33) || (BattleOriginalInfo.GetInstance().BattleType == 0x34)) || ((BattleOriginalInfo.GetInstance().BattleType == 0x35) || (BattleOriginalInfo.GetInstance().BattleType == 0x36)))
                {
                    this.cAttribute.aaData.isCriticalHit = false;
                }
                if (cr != null)
                {
                    cr.debugInfo.criticalRate = (int) this.cAttribute.aaData.critical;
                    cr.debugInfo.isCritical = this.cAttribute.aaData.isCriticalHit;
                    cr.debugInfo.criticalDamage = (int) this.cAttribute.aaData.criticalDamage;
                }
                // Skill damage formula inputs, in order: critical flag (0 or 1), skill damage plus
                // damageAdded, critical damage in whole units, and base damage.
                this.cAttribute.aaData.damage = (fix64) GFormula.runIntFormula(ConstantData.Frm_Skill_Damage, new int[] { !this.cAttribute.aaData.isCriticalHit ? 0 : 1, skillDamage + damageAdded, (int) this.cAttribute.aaData.criticalDamage, num7 });
                if (cr != null)
                {
                    cr.debugInfo.skillDamage = (int) this.cAttribute.aaData.damage;
                }
                int num9 = 0;
                foreach (Dictionary<int, BuffSignData> dictionary in this.cAttribute.buffSignDataHash.Values)
                {
                    foreach (BuffSignData data in dictionary.Values)
                    {
                        data.sourceBuff.DoBuffSignDataDamageMultiplierAsAttacker(this.cAttribute, c.cAttribute, ar, data, cr, ref num9);
                    }
                }
                if (!isDotDamage)
                {
                    // damageBase is set only here, after the element multiplier, and all later
                    // additive modifiers scale from it. For DoT this step is skipped, so
                    // damageBase holds only what the buffs wrote into the new struct.
                    fix64 num10 = this.GetElementRestrictFactor(this.cAttribute.aaData.element, c.cAttribute.aaData.element, this.cAttribute);
                    this.cAttribute.aaData.damage *= num10;
                    this.cAttribute.aaData.damageBase = this.cAttribute.aaData.damage;
                    if (cr != null)
                    {
                        cr.debugInfo.elementRestrict = (int) (num10 * (fix64) 100);
                    }
                }
                fix64 num11 = this.GetElementBoostFactor(this.cAttribute, c.cAttribute);
                // The boost is added as a multiple of damageBase. An element outside the six
                // handled returns 1, which adds one more full damageBase.
                this.cAttribute.aaData.damage += this.cAttribute.aaData.damageBase * num11;
                if (cr != null)
                {
                    cr.debugInfo.elementBoost = (int) (num11 * (fix64) 100);
                }
                if (!isDotDamage)
                {
                    // A range other than S, M, L or A gets factor 1, which subtracts one full
                    // damageBase here.
                    fix64 num12 = this.GetSMLARangeDamageReduceFactor(this.cAttribute, c.cAttribute);
                    this.cAttribute.aaData.damage -= this.cAttribute.aaData.damageBase * num12;
                    if (cr != null)
                    {
                        cr.debugInfo.smlaReduce = (int) (num12 * (fix64) 100);
                    }
                }
                // cr is used without a null check from here on, so any hit path needs a
                // CharacterResult.
                cr.debugInfo.attackerBuffList.Clear();
                cr.debugInfo.defenderBuffList.Clear();
                list = ToListUtil.ToList<BuffType>(this.buffDicList.Keys);
                foreach (BuffType type3 in list)
                {
                    List<Buff> buffs6 = this.buffDicList[type3];
                    List<Buff> list8 = this.GetBuffListInEffect(buffs6);
                    if (list8.Count > 0)
                    {
                        for (int m = list8.Count - 1; m >= 0; m--)
                        {
                            Buff buff3 = list8[m];
                            buff3.DoDamageAttributeBuffAsAttacker(this.cAttribute, c.cAttribute, ar, cr);
                            if (buff3.IsPassiveSkill())
                            {
                                cr.debugInfo.attackerBuffList.Add(new BuffDebugInfo(buff3, "被动"));
                            }
                            else
                            {
                                cr.debugInfo.attackerBuffList.Add(new BuffDebugInfo(buff3, "回合Buff"));
                            }
                        }
                    }
                }
                // Sign data that allies placed on the attacker contributes after the attacker's
                // own buffs and before the defender's buffs.
                foreach (Dictionary<int, BuffSignData> dictionary2 in this.cAttribute.buffSignDataHash.Values)
                {
                    foreach (BuffSignData data2 in dictionary2.Values)
                    {
                        data2.sourceBuff.DoBuffSignDataDamageAttributeBuffAsAttacker(this.cAttribute, c.cAttribute, ar, data2, cr);
                        cr.debugInfo.attackerBuffList.Add(new BuffDebugInfo(data2.sourceBuff, "影响"));
                    }
                }
                list = ToListUtil.ToList<BuffType>(c.buffDicList.Keys);
                foreach (BuffType type4 in list)
                {
                    List<Buff> buffs9 = c.buffDicList[type4];
                    List<Buff> list10 = this.GetBuffListInEffect(buffs9);
                    if (list10.Count > 0)
                    {
                        for (int num13 = list10.Count - 1; num13 >= 0; num13--)
                        {
                            Buff buff4 = list10[num13];
                            buff4.DoDamageAttributeBuffAsDefender(c.cAttribute, this.cAttribute, ar, cr, this.skillManager.GetBattleManager().GPlayer.GetCurrentTurn());
                            if (buff4.IsPassiveSkill())
                            {
                                cr.debugInfo.defenderBuffList.Add(new BuffDebugInfo(buff4, "被动"));
                            }
                            else
                            {
                                cr.debugInfo.defenderBuffList.Add(new BuffDebugInfo(buff4, "回合Buff"));
                            }
                        }
                    }
                }
                // Adds the attacker and defender percentage bonuses and reductions for physical or
                // magic attacks, scaled by damageBase.
                this.cAttribute.aaData.damage += this.cAttribute.aaData.damageBase * this.GetDamageAttributeFactor(this.cAttribute, c.cAttribute);
                foreach (Dictionary<int, BuffSignData> dictionary3 in c.cAttribute.buffSignDataHash.Values)
                {
                    // The accumulator restarts for each sign-data type. Once entries with a
                    // positive limit have added up to that limit, the remaining entries of that
                    // type are skipped. For example, with limit 3 and contributions of 1, 1 and 1,
                    // a fourth entry is skipped.
                    fix64 num14 = (fix64) 0;
                    using (Dictionary<int, BuffSignData>.ValueCollection.Enumerator enumerator6 = dictionary3.Values.GetEnumerator())
                    {
                        while (enumerator6.MoveNext())
                        {
                            BuffSignData sd = enumerator6.Current;
                            if ((sd.limit > 0) && (num14 >= (fix64) sd.limit))
                            {
                                break;
                            }
                            sd.sourceBuff.DoBuffSignDataDamageAttributeBuffAsDefender(this.cAttribute, c.cAttribute, ar, sd, this.skillManager.GetBattleManager().GPlayer.GetCurrentTurn(), num14);
                            cr.debugInfo.defenderBuffList.Add(new BuffDebugInfo(sd.sourceBuff, "影响"));
                            if (sd.limit > 0)
                            {
                                num14 += sd.sourceBuff.GetStimulatedBuffSignData(this.skillManager.GetBattleManager().GPlayer.GetCurrentTurn());
                            }
                        }
                    }
                }
                // Damage never drops below a quarter of damageBase. For example, with damageBase
                // 1000 and modifiers that bring it to 150, it is raised to 250.
                fix64 num15 = this.cAttribute.aaData.damageBase * (fix64) 0.25f;
                if (this.cAttribute.aaData.damage < num15)
                {
                    this.cAttribute.aaData.damage = num15;
                }
                value = (int) this.cAttribute.aaData.damage;
                if (value < 0)
                {
                    value = 0;
                }
                // Any landed hit deals at least 1 before Stone, even if every modifier drove it to
                // zero.
                if (!miss && (value < 1))
                {
                    value = 1;
                }
            }
            B36Stone stone = c.GetBuff(BuffType.Stone) as B36Stone;
            if ((stone != null) && (value > 0))
            {
                // Stone removes buffRangeValue percent of the final value. It applies to a miss
                // too, but a miss already has value 0 and is skipped.
                value -= MathHelper.Percentage(value, stone.buffRangeValue);
            }
            if (cr != null)
            {
                cr.debugInfo.damage = value;
            }
            return value;
        }

        /// <summary>
        /// Counts shield-absorbed damage as the attacker's output and the target's shieldDamaged.
        /// Hits on teammates are also logged as chaos damage, but the target's beDamaged is left
        /// unchanged.
        /// </summary>
        protected void WriteDamageStatistics(int damage, AttributeType attributeType, Character c)
        {
            this.damageStatistics.damgeOutput += damage;
            c.damageStatistics.shieldDamaged += damage;
            if ((attributeType == AttributeType.Physical) || (attributeType == AttributeType.PhysicalAdd))
            {
                this.damageStatistics.damgePhysicalOutput += damage;
            }
            else if ((attributeType == AttributeType.Magic) || (attributeType == AttributeType.MagicAdd))
            {
                this.damageStatistics.damageMagicalOutput += damage;
            }
            if (this.IsSameTeam(c))
            {
                this.damageStatistics.chaosDamageOnAllies += damage;
            }
        }

        /// <summary>
        /// Routes damage through shields in a fixed order: HolyShield absorbs the whole hit and is
        /// removed; otherwise DarkShield, then ProtectShield, soak what they can. The statistics
        /// count only the HP the target actually had, and the remainder goes to HpDelta with sign
        /// −1. It never sets IsDead.
        /// </summary>
        public void DamageHP(Character c, int damage, ActionResult ar, CharacterResult cr, Turn turn, AttributeType attributeType)
        {
            Buff buff = c.GetBuff(BuffType.HolyShield);
            if (buff != null)
            {
                if (cr != null)
                {
                    cr.damage = 0;
                }
                damage = 0;
                // The shield is removed with ActionResult and Turn but no CharacterResult. The
                // broken shield is shown through cr.breakHolyShield instead.
                c.RemoveBuff(buff, ar, null, turn);
                if (cr != null)
                {
                    cr.breakHolyShield = true;
                }
            }
            else
            {
                B116DarkShield shield = c.GetBuff(BuffType.DarkShield) as B116DarkShield;
                if (shield != null)
                {
                    // Only damage strictly below the shield's HP leaves it standing. For example,
                    // with a 300 shield, 300 damage breaks it and passes 0 on, and 500 damage
                    // passes 200 on.
                    if (damage < shield.shieldHP)
                    {
                        shield.shieldHP -= damage;
                        shield.receiverShieldPoint = shield.shieldHP;
                        this.WriteDamageStatistics(damage, attributeType, c);
                        damage = 0;
                    }
                    else
                    {
                        damage -= shield.shieldHP;
                        this.WriteDamageStatistics(shield.shieldHP, attributeType, c);
                        shield.shieldHP = 0;
                        shield.receiverShieldPoint = 0;
                        c.RemoveBuff(shield, ar, null, turn);
                        // A broken DarkShield heals its owner by buffPercentValue percent of
                        // MaxHP. The owner is the healer, so the healing counts toward the
                        // target's own healOutput.
                        c.Heal(c, MathHelper.Percentage(c.cAttribute.value[CharAttrType.MaxHP], shield.buffPercentValue), ar, cr, turn);
                    }
                }
                if (damage > 0)
                {
                    B79ProtectShield shield2 = c.GetBuff(BuffType.ProtectShield) as B79ProtectShield;
                    if (shield2 != null)
                    {
                        if (damage < shield2.shieldHP)
                        {
                            shield2.shieldHP -= damage;
                            shield2.receiverShieldPoint = shield2.shieldHP;
                            this.WriteDamageStatistics(damage, attributeType, c);
                            damage = 0;
                        }
                        else
                        {
                            damage -= shield2.shieldHP;
                            this.WriteDamageStatistics(shield2.shieldHP, attributeType, c);
                            shield2.shieldHP = 0;
                            shield2.receiverShieldPoint = 0;
                            c.RemoveBuff(shield2, ar, null, turn);
                            c.cAttribute.HasProtectedShield = false;
                        }
                        // The remaining ProtectShield HP is mirrored into both the current and
                        // base Shield attribute, so later attribute recomputes keep it.
                        c.cAttribute.value[CharAttrType.Shield] = shield2.shieldHP;
                        c.cAttribute.baseValue[CharAttrType.Shield] = c.cAttribute.value[CharAttrType.Shield];
                    }
                }
            }
            // Overkill is not counted. For example, with 80 HP left and 200 damage, the statistics
            // add 80, while HpDelta still receives the full 200.
            if (c.cAttribute.HP >= damage)
            {
                this.damageStatistics.damgeOutput += damage;
                c.damageStatistics.beDamaged += damage;
                if ((attributeType == AttributeType.Physical) || (attributeType == AttributeType.PhysicalAdd))
                {
                    this.damageStatistics.damgePhysicalOutput += damage;
                    c.damageStatistics.beDamagedPhysical += damage;
                }
                else if ((attributeType == AttributeType.Magic) || (attributeType == AttributeType.MagicAdd))
                {
                    this.damageStatistics.damageMagicalOutput += damage;
                    c.damageStatistics.beDamagedMagical += damage;
                }
                if (this.IsSameTeam(c))
                {
                    this.damageStatistics.chaosDamageOnAllies += damage;
                }
                if (cr != null)
                {
                    cr.hpDamaged += damage;
                }
            }
            else
            {
                this.damageStatistics.damgeOutput += c.cAttribute.HP;
                c.damageStatistics.beDamaged += c.cAttribute.HP;
                if ((attributeType == AttributeType.Physical) || (attributeType == AttributeType.PhysicalAdd))
                {
                    this.damageStatistics.damgePhysicalOutput += c.cAttribute.HP;
                    c.damageStatistics.beDamagedPhysical += c.cAttribute.HP;
                }
                else if ((attributeType == AttributeType.Magic) || (attributeType == AttributeType.MagicAdd))
                {
                    this.damageStatistics.damageMagicalOutput += c.cAttribute.HP;
                    c.damageStatistics.beDamagedMagical += c.cAttribute.HP;
                }
                if (this.IsSameTeam(c))
                {
                    this.damageStatistics.chaosDamageOnAllies += c.cAttribute.HP;
                }
                if (cr != null)
                {
                    cr.hpDamaged += c.cAttribute.HP;
                }
            }
            // Passes the damage left after shields. With a life link, part of it can land on the
            // linked partner instead.
            this.HpDelta(c, damage, -1, ar, cr, turn);
        }

        /// <summary>
        /// Computes damage as DoT with range S, accuracy 100 and no order, then applies it through
        /// BuffAttack. The attribute comes from the skill in list position 0, taken from the
        /// mirrored list while mirroring. A DoT always reaches the hit path, so cr must be non-null
        /// and turn is required.
        /// </summary>
        public int DotAttack(Character c, int damage, ActionResult ar, CharacterResult cr, Turn turn)
        {
            Skill skillBySlot = this.GetSkillBySlot(0, this.isMirroring);
            int num = this.CalculateDamage(c, damage, 0, skillBySlot.skillTable.attrribute, "S", 100, turn.turnID, true, ar, cr, null, true, false);
            this.BuffAttack(c, num, ar, turn, (AttributeType) skillBySlot.skillTable.attrribute);
            return num;
        }

        /// <summary>
        /// Moves only what the receiver actually loses, and the drainer keeps only what fits. For
        /// example, the receiver has 30 MP and the amount is 50, so 30 is taken; if the drainer is
        /// at 90 of 100, it gains 10 and 20 are lost.
        /// </summary>
        public int DrainMPFrom(Character receiver, int amount)
        {
            int num = receiver.ConsumeMP(amount);
            return this.RecoverMP(num);
        }

        /// <summary>
        /// Plain sum of five current stat values, with no weighting.
        /// </summary>
        public int GetCompositeAttributeValue()
        {
            return ((((this.cAttribute.value[CharAttrType.Strength] + this.cAttribute.value[CharAttrType.Defence]) + this.cAttribute.value[CharAttrType.Intelligent]) + this.cAttribute.value[CharAttrType.Resistence]) + this.cAttribute.value[CharAttrType.Speed]);
        }

        /// <summary>
        /// Only a front-row character gets a result (position + 3). This lookup does not check
        /// whether that character is dead or missing.
        /// </summary>
        public Character GetCharacterBehind()
        {
            Character character = null;
            if (this.IsInFrontRow())
            {
                character = this.skillManager.GetBattleManager().GetCharacter(this.PosID + 3);
            }
            return character;
        }

        /// <summary>
        /// Mirror of GetCharacterBehind: only back-row characters look up position − 3, also
        /// without a dead check.
        /// </summary>
        public Character GetCharacterInFrontOf()
        {
            Character character = null;
            if (!this.IsInFrontRow())
            {
                character = this.skillManager.GetBattleManager().GetCharacter(this.PosID - 3);
            }
            return character;
        }

        public Character GetCharacterOnTheLeft()
        {
            int num = this.PosID - 1;
            // Moving left must stay in the same group of three. For example, PosID 3 gives 2, and
            // 2/3 = 0 is not 3/3 = 1, so the result is null. Dead or missing neighbours also give
            // null.
            if (((num < 0) || ((num / 3) != (this.PosID / 3))) || ((this.skillManager.GetBattleManager().GetCharacter(num) == null) || this.skillManager.GetBattleManager().GetCharacter(num).IsDead))
            {
                return null;
            }
            return this.skillManager.GetBattleManager().GetCharacter(num);
        }

        public Character GetCharacterOnTheRight()
        {
            int num = this.PosID + 1;
            // Position 11 is the last slot. Moving right from the end of a row crosses into
            // another row, for example 5 to 6, and is rejected by the row check.
            if ((num > 11) || ((num / 3) != (this.PosID / 3)))
            {
                return null;
            }
            if ((this.skillManager.GetBattleManager().GetCharacter(num) == null) || this.skillManager.GetBattleManager().GetCharacter(num).IsDead)
            {
                return null;
            }
            return this.skillManager.GetBattleManager().GetCharacter(num);
        }

        /// <summary>
        /// Returns the first in-effect buff of the type: the earliest added for stacking types, or
        /// the highest compare value for non-stacking ones. Unlike HasBuff, an empty list gives
        /// null.
        /// </summary>
        public Buff GetBuff(BuffType bType)
        {
            if (this.buffDicList.ContainsKey(bType))
            {
                List<Buff> list = this.GetBuffListInEffect(this.buffDicList[bType]);
                if (list.Count > 0)
                {
                    return this.GetBuffListInEffect(this.buffDicList[bType])[0];
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Picks uniformly among living teammates other than itself. The random draw happens only
        /// when there is at least one candidate, so it consumes no random number when the result is
        /// null.
        /// </summary>
        public Character GetAllyCharacterRandom()
        {
            List<Character> characterList = this.skillManager.GetBattleManager().GetCharacterList();
            List<Character> list2 = new List<Character>();
            using (List<Character>.Enumerator enumerator = characterList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Character item = enumerator.Current;
                    if (((item.PosID != this.PosID) && !item.IsDead) && item.IsSameTeam(this))
                    {
                        list2.Add(item);
                    }
                }
            }
            if (list2.Count > 0)
            {
                int num = this.skillManager.GetBattleManager().GetRandomG().nextInt(0, list2.Count);
                return list2[num];
            }
            return null;
        }

        /// <summary>
        /// For a single-entry or stacking list it returns the caller's own list instance, not a
        /// copy, so callers must not modify the result. For a non-stacking list it returns a new
        /// one-item list. Stacking is judged only from the first buff.
        /// </summary>
        public List<Buff> GetBuffListInEffect(List<Buff> buffList)
        {
            List<Buff> list = new List<Buff>();
            if (buffList.Count > 0)
            {
                bool flag = buffList[0].IsBuffTypeOverlay();
                if (buffList.Count == 1)
                {
                    list = buffList;
                    return list;
                }
                if (!flag)
                {
                    int index = 0;
                    int buffTableCompareValue = buffList[0].GetBuffTableCompareValue();
                    for (int i = 1; i < buffList.Count; i++)
                    {
                        int a = buffList[i].GetBuffTableCompareValue();
                        // Strict comparison keeps the earliest of equal values. For example,
                        // compare values [3, 7, 7] select index 1.
                        if (a > buffTableCompareValue)
                        {
                            buffTableCompareValue = a;
                            index = i;
                        }
                    }
                    list.Add(buffList[index]);
                    return list;
                }
                list = buffList;
            }
            return list;
        }

        /// <summary>
        /// Finds a teammate whose guard buff will take this hit, or null. A character already
        /// guarding or guarded in this action is skipped. Ally-specific GuardAlly buffs aimed at
        /// this character are checked first, then general Guard buffs. Within each pass, teammates
        /// are tried in position order.
        /// </summary>
        public Buff GetGuardBuffWhoIsQualified(ActionResult ar)
        {
            if (ar.guardOrGuardedThisAction.Contains(this.PosID))
            {
                return null;
            }
            int num = this.PosID / 6;
            for (int i = 0; i < 6; i++)
            {
                int item = (num * 6) + i;
                if (!ar.guardOrGuardedThisAction.Contains(item) && (item != this.PosID))
                {
                    Character character = this.skillManager.GetBattleManager().GetCharacter(item);
                    if ((!character.IsDead && !character.HasCanNotMoveBuff()) && (character.GetBuff(BuffType.GuardAlly) as P1020Guard) != null)
                    {
                        P1020Guard buff = character.GetBuff(BuffType.GuardAlly) as P1020Guard;
                        if (buff.skillTarget == this)
                        {
                            // The hit counter rises on every check, before the random roll. With
                            // buffRangeValue 2, the second check zeroes the duration and removes
                            // BeGuarded but can still guard, and the third check is skipped.
                            buff.beatenTimes++;
                            if (buff.beatenTimes <= buff.buffRangeValue)
                            {
                                Buff buff2;
                                if (buff.beatenTimes >= buff.buffRangeValue)
                                {
                                    buff.duration = 0;
                                    buff2 = this.GetBuff(BuffType.BeGuarded);
                                    if (buff2 != null)
                                    {
                                        buff2.duration = 0;
                                        this.RemoveBuff(buff2, ar, null, null);
                                    }
                                }
                                int next = this.skillManager.GetBattleManager().GetRandomG().nextInt(0, 100);
                                // A guard that has not yet fired in this action guards with rate
                                // percent probability. Once it fired in this action, it only
                                // guards the same position again.
                                if (buff.triggerAR != ar)
                                {
                                    if (next < buff.rate)
                                    {
                                        return buff;
                                    }
                                }
                                else if (this.PosID == buff.lastGuardPos)
                                {
                                    return buff;
                                }
                            }
                        }
                    }
                }
            }
            for (int j = 0; j < 6; j++)
            {
                int num4 = (num * 6) + j;
                if (!ar.guardOrGuardedThisAction.Contains(num4) && (num4 != this.PosID))
                {
                    Character character2 = this.skillManager.GetBattleManager().GetCharacter(num4);
                    if ((!character2.IsDead && !character2.HasCanNotMoveBuff()) && (character2.GetBuff(BuffType.Guard) as P1020Guard) != null)
                    {
                        P1020Guard guard = character2.GetBuff(BuffType.Guard) as P1020Guard;
                        int num5 = this.skillManager.GetBattleManager().GetRandomG().nextInt(0, 100);
                        if (guard.triggerAR != ar)
                        {
                            if (num5 < guard.rate)
                            {
                                return guard;
                            }
                        }
                        else if (this.PosID == guard.lastGuardPos)
                        {
                            return guard;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The left neighbour is checked before the right one. Dead or missing neighbours are
        /// skipped by the neighbour lookups.
        /// </summary>
        public Buff GetNeighborsBuff(BuffType buffType)
        {
            Character characterOnTheLeft = this.GetCharacterOnTheLeft();
            Character characterOnTheRight = this.GetCharacterOnTheRight();
            Buff buff = null;
            if (characterOnTheLeft != null)
            {
                buff = characterOnTheLeft.GetBuff(buffType);
                if (buff != null)
                {
                    return buff;
                }
            }
            if (characterOnTheRight != null)
            {
                buff = characterOnTheRight.GetBuff(buffType);
                if (buff != null)
                {
                    return buff;
                }
            }
            return buff;
        }

        public Buff GetTheSameRowAllyBuff(BuffType buffType)
        {
            // Rows here are groups of three by PosID / 3. For example, positions 6, 7 and 8 form
            // one row. Dead row-mates are skipped.
            int num = this.PosID / 3;
            for (int i = 0; i < 3; i++)
            {
                int item = (num * 3) + i;
                if (item != this.PosID)
                {
                    Character character = this.skillManager.GetBattleManager().GetCharacter(item);
                    if (!character.IsDead)
                    {
                        Buff buff = character.GetBuff(buffType);
                        if (buff != null)
                        {
                            return buff;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Only the first in-effect buff of each type is tested, so an abnormal buff that is not in
        /// effect is ignored.
        /// </summary>
        public bool HasAbnormalBuff()
        {
            List<BuffType> list = ToListUtil.ToList<BuffType>(this.buffDicList.Keys);
            foreach (BuffType type in list)
            {
                List<Buff> buffList = this.buffDicList[type];
                List<Buff> buffListInEffect = this.GetBuffListInEffect(buffList);
                Buff item = null;
                if (buffListInEffect.Count > 0)
                {
                    item = buffListInEffect[0];
                }
                if ((item != null) && item.isAbnormalBuff())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Counts any buff in the list whether or not it is in effect. An empty list left by
        /// RemoveBuff reports false.
        /// </summary>
        public bool HasBuff(BuffType bType)
        {
            if (this.buffDicList.ContainsKey(bType))
            {
                if (this.buffDicList[bType].Count <= 0)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// These five types mark a character as unable to move. This check also disables dodging in
        /// CalculateDamage and guarding in GetGuardBuffWhoIsQualified.
        /// </summary>
        public bool HasCanNotMoveBuff()
        {
            if ((((this.HasBuff(BuffType.Dizzy) || this.HasBuff(BuffType.Stone)) || (this.HasBuff(BuffType.Freeze) || this.HasBuff(BuffType.Sleep))) || this.HasBuff(BuffType.SleepNightmare)))
            {
                return true;
            }
            return false;
        }

        public bool HasDebuff()
        {
            List<BuffType> list = ToListUtil.ToList<BuffType>(this.buffDicList.Keys);
            foreach (BuffType type in list)
            {
                List<Buff> buffList = this.buffDicList[type];
                List<Buff> buffListInEffect = this.GetBuffListInEffect(buffList);
                Buff item = null;
                if (buffListInEffect.Count > 0)
                {
                    item = buffListInEffect[0];
                }
                if ((item != null) && item.isDebuff())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Counts types, not buffs. Each type adds at most one, based on its first in-effect buff.
        /// </summary>
        public int GetCountOfDebuffAndAbnormalBuff()
        {
            int num = 0;
            List<BuffType> list = ToListUtil.ToList<BuffType>(this.buffDicList.Keys);
            foreach (BuffType type in list)
            {
                List<Buff> buffList = this.buffDicList[type];
                List<Buff> buffListInEffect = this.GetBuffListInEffect(buffList);
                Buff item = null;
                if (buffListInEffect.Count > 0)
                {
                    item = buffListInEffect[0];
                }
                if ((item != null) && (item.isDebuff() || item.isAbnormalBuff()))
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// Looks only at living teammates other than itself, in position order, and returns the
        /// first matching buff.
        /// </summary>
        public Buff GetAllyBuff(BuffType buffType)
        {
            int num = this.PosID / 6;
            for (int i = 0; i < 6; i++)
            {
                int item = (num * 6) + i;
                if (item != this.PosID)
                {
                    Character character = this.skillManager.GetBattleManager().GetCharacter(item);
                    if (!character.IsDead)
                    {
                        Buff buff = character.GetBuff(buffType);
                        if (buff != null)
                        {
                            return buff;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A quick estimate with no random draws, buff hooks, critical hit, hit roll or extra
        /// modifiers. It uses base damage, the skill damage formula and the element restrict
        /// factor. It overwrites both aaData structs, so it must not run between CalculateDamage
        /// and code that reads aaData.
        /// </summary>
        public int GetSimulateDamage(Character target, Skill skill)
        {
            this.cAttribute.aaData = new AttackAttributeStruct();
            target.cAttribute.aaData = new AttackAttributeStruct();
            this.cAttribute.aaData.attack = (fix64) (this.cAttribute.value[CharAttrType.Strength] + this.cAttribute.value[CharAttrType.StrengthPlus]);
            this.cAttribute.aaData.defence = (fix64) this.cAttribute.value[CharAttrType.Defence];
            this.cAttribute.aaData.inte = (fix64) this.cAttribute.value[CharAttrType.Intelligent];
            this.cAttribute.aaData.resistance = (fix64) this.cAttribute.value[CharAttrType.Resistence];
            target.cAttribute.aaData.attack = (fix64) target.cAttribute.value[CharAttrType.Strength];
            target.cAttribute.aaData.defence = (fix64) target.cAttribute.value[CharAttrType.Defence];
            target.cAttribute.aaData.inte = (fix64) target.cAttribute.value[CharAttrType.Intelligent];
            target.cAttribute.aaData.resistance = (fix64) target.cAttribute.value[CharAttrType.Resistence];
            int attribute = this.CalculateBaseDamage(target, skill.skillTable.attrribute, null);
            int num2 = GFormula.runIntFormula(ConstantData.Frm_Skill_Damage, new int[] { 0, skill.skillTable.damage, 0, attribute });
            num2 = (int) (((fix64) num2) * this.GetElementRestrictFactor(this.cAttribute.Element, target.cAttribute.Element, this.cAttribute));
            return num2;
        }

        public int GetSkillCount(bool bMirrorSkill)
        {
            if (bMirrorSkill)
            {
                return this.cMirror.skillList.Count;
            }
            return this.skillList.Count;
        }

        /// <summary>
        /// An index past the end gives null. A negative index throws.
        /// </summary>
        public Skill GetSkillBySlot(int skillSlotID, bool bMirrorSkill)
        {
            if (bMirrorSkill)
            {
                if (skillSlotID < this.cMirror.skillList.Count)
                {
                    return this.cMirror.skillList[skillSlotID];
                }
                return null;
            }
            if (skillSlotID < this.skillList.Count)
            {
                return this.skillList[skillSlotID];
            }
            return null;
        }

        public Skill GetSkill(int skillID, bool bMirrorSkill)
        {
            if (bMirrorSkill)
            {
                foreach (Skill skill in this.cMirror.skillList)
                {
                    if (((int) skill.sID) == skillID)
                    {
                        return skill;
                    }
                }
                return null;
            }
            foreach (Skill skill2 in this.skillList)
            {
                if (((int) skill2.sID) == skillID)
                {
                    return skill2;
                }
            }
            return null;
        }

        /// <summary>
        /// Sums percentage adjustments as a fraction. For example, attacker +20 and defender reduce
        /// 10 give 0.10, so 10% of damageBase is added. Attributes other than physical and magic
        /// give 0.
        /// </summary>
        protected fix64 GetDamageAttributeFactor(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr)
        {
            fix64 num = (fix64) 0f;
            if ((attackerAttr.aaData.attribute == AttributeType.Physical) || (attackerAttr.aaData.attribute == AttributeType.PhysicalAdd))
            {
                num += ((fix64) attackerAttr.value[CharAttrType.AttackerPhysicalDamageAdded]) / ((fix64) 100f);
                num -= ((fix64) attackerAttr.value[CharAttrType.AttackerPhysicalDamageLess]) / ((fix64) 100f);
                num -= ((fix64) defenderAttr.value[CharAttrType.DefenderPhysicalDamageReduce]) / ((fix64) 100f);
                num += ((fix64) defenderAttr.value[CharAttrType.DefenderPhysicalDamagedMore]) / ((fix64) 100f);
            }
            else if ((attackerAttr.aaData.attribute == AttributeType.Magic) || (attackerAttr.aaData.attribute == AttributeType.MagicAdd))
            {
                num += ((fix64) attackerAttr.value[CharAttrType.AttackerMagicDamageAdded]) / ((fix64) 100f);
                num -= ((fix64) attackerAttr.value[CharAttrType.AttackerMagicDamageLess]) / ((fix64) 100f);
                num -= ((fix64) defenderAttr.value[CharAttrType.DefenderMagicDamageReduce]) / ((fix64) 100f);
                num += ((fix64) defenderAttr.value[CharAttrType.DefenderMagicDamagedMore]) / ((fix64) 100f);
            }
            return num;
        }

        /// <summary>
        /// Boost formula results are in thousandths. For example, 150 gives 0.15. The six handled
        /// elements use their matching boost and resistance; any other element returns 1.
        /// </summary>
        protected fix64 GetElementBoostFactor(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr)
        {
            fix64 num2 = (fix64) 1f;
            if (attackerAttr.aaData.element == CharacterElement.EARTH)
            {
                num2 = ((fix64) GFormula.runIntFormula(ConstantData.Frm_Earth_Boost, new int[] { attackerAttr.value[CharAttrType.EarthBoost], defenderAttr.value[CharAttrType.EarthResistence] })) / ((fix64) 1000f);
            }
            else if (attackerAttr.aaData.element == CharacterElement.WATER)
            {
                num2 = ((fix64) GFormula.runIntFormula(ConstantData.Frm_Water_Boost, new int[] { attackerAttr.value[CharAttrType.WaterBoost], defenderAttr.value[CharAttrType.WaterResistence] })) / ((fix64) 1000f);
            }
            else if (attackerAttr.aaData.element == CharacterElement.FIRE)
            {
                num2 = ((fix64) GFormula.runIntFormula(ConstantData.Frm_Fire_Boost, new int[] { attackerAttr.value[CharAttrType.FireBoost], defenderAttr.value[CharAttrType.FireResistence] })) / ((fix64) 1000f);
            }
            else if (attackerAttr.aaData.element == CharacterElement.AIR)
            {
                num2 = ((fix64) GFormula.runIntFormula(ConstantData.Frm_Air_Boost, new int[] { attackerAttr.value[CharAttrType.WindBoost], defenderAttr.value[CharAttrType.WindResistence] })) / ((fix64) 1000f);
            }
            else if (attackerAttr.aaData.element == CharacterElement.LIGHT)
            {
                num2 = ((fix64) GFormula.runIntFormula(ConstantData.Frm_Light_Boost, new int[] { attackerAttr.value[CharAttrType.LightBoost], defenderAttr.value[CharAttrType.LightResistence] })) / ((fix64) 1000f);
            }
            else if (attackerAttr.aaData.element == CharacterElement.DARKNESS)
            {
                num2 = ((fix64) GFormula.runIntFormula(ConstantData.Frm_Darkness_Boost, new int[] { attackerAttr.value[CharAttrType.DarkBoost], defenderAttr.value[CharAttrType.DarkResistence] })) / ((fix64) 1000f);
            }
            return num2;
        }

        /// <summary>
        /// Uses 1.3 when Restrict reports Restricter, 0.7 for BeRestricted and 1 otherwise. It then
        /// scales by the attacker's reduction for its own element. For example, Restricter with
        /// FireReduceBuff 20 gives 1.3 × 0.8 = 1.04.
        /// </summary>
        protected fix64 GetElementRestrictFactor(CharacterElement e1, CharacterElement e2, CharacterAttribute cAttribute)
        {
            ElementRestrictType type = Restrict(e1, e2);
            fix64 num = (fix64) 1f;
            if (type == ElementRestrictType.Restricter)
            {
                num = (fix64) 1.3f;
            }
            else if (type == ElementRestrictType.BeRestricted)
            {
                num = (fix64) 0.7f;
            }
            else
            {
                num = (fix64) 1f;
            }
            switch (e1)
            {
                case CharacterElement.FIRE:
                    num *= ((fix64) 1f) - (((fix64) cAttribute.value[CharAttrType.FireReduceBuff]) / ((fix64) 100f));
                    break;

                case CharacterElement.WATER:
                    num *= ((fix64) 1f) - (((fix64) cAttribute.value[CharAttrType.WaterReduceBuff]) / ((fix64) 100f));
                    break;

                case CharacterElement.EARTH:
                    num *= ((fix64) 1f) - (((fix64) cAttribute.value[CharAttrType.EarthReduceBuff]) / ((fix64) 100f));
                    break;

                case CharacterElement.AIR:
                    num *= ((fix64) 1f) - (((fix64) cAttribute.value[CharAttrType.WindReduceBuff]) / ((fix64) 100f));
                    break;

                case CharacterElement.LIGHT:
                    num *= ((fix64) 1f) - (((fix64) cAttribute.value[CharAttrType.LightReduceBuff]) / ((fix64) 100f));
                    break;

                case CharacterElement.DARKNESS:
                    num *= ((fix64) 1f) - (((fix64) cAttribute.value[CharAttrType.DarkReduceBuff]) / ((fix64) 100f));
                    break;
            }
            return num;
        }

        /// <summary>
        /// Table formula in thousandths, using the attacker's penetration against its attack and
        /// the defender's defence (or resistance for magic). Other attributes give 1.
        /// </summary>
        protected fix64 GetPenetrationFactor(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr)
        {
            fix64 num = (fix64) 1f;
            if ((attackerAttr.aaData.attribute == AttributeType.Physical) || (attackerAttr.aaData.attribute == AttributeType.PhysicalAdd))
            {
                num = ((fix64) GFormula.runIntFormula(ConstantData.Frm_Def_Penetration, new int[] { attackerAttr.value[CharAttrType.DefencePenetrate], (int) attackerAttr.aaData.attack, (int) defenderAttr.aaData.defence })) / ((fix64) 1000f);
            }
            else if ((attackerAttr.aaData.attribute == AttributeType.Magic) || (attackerAttr.aaData.attribute == AttributeType.MagicAdd))
            {
                num = ((fix64) GFormula.runIntFormula(ConstantData.Frm_Res_Penetration, new int[] { attackerAttr.value[CharAttrType.ResistencePenerate], (int) attackerAttr.aaData.inte, (int) defenderAttr.aaData.resistance })) / ((fix64) 1000f);
            }
            return num;
        }

        /// <summary>
        /// Ranges S, M and L share one reduction formula; range A uses the area reduction. Both are
        /// in thousandths. Any other range returns 1.
        /// </summary>
        protected fix64 GetSMLARangeDamageReduceFactor(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr)
        {
            fix64 num = (fix64) 1f;
            if ((attackerAttr.aaData.range.Equals("S") || attackerAttr.aaData.range.Equals("M")) || attackerAttr.aaData.range.Equals("L"))
            {
                num = ((fix64) GFormula.runIntFormula(ConstantData.Frm_S_M_L_Range_Damage_Reduce, new int[] { defenderAttr.value[CharAttrType.SMLRangeDamageReduce] })) / ((fix64) 1000f);
            }
            else if (attackerAttr.aaData.range.Equals("A"))
            {
                num = ((fix64) GFormula.runIntFormula(ConstantData.Frm_A_Range_Damage_Reduce, new int[] { defenderAttr.value[CharAttrType.AreaDamageReduce] })) / ((fix64) 1000f);
            }
            return num;
        }

        /// <summary>
        /// StronCantSelect returns false, so the result equals IsDead.
        /// </summary>
        public bool IsDeadOrStone()
        {
            if (!this.IsDead && !this.StronCantSelect())
            {
                return false;
            }
            return true;
        }

        public bool StronCantSelect()
        {
            return false;
        }

        /// <summary>
        /// Positions 6–11 count as the enemy side.
        /// </summary>
        public bool IsEnemy()
        {
            return (this.PosID >= 6);
        }

        public bool IsFatGuy()
        {
            if (((this.cType >= CharacterType.Gold) && (this.cType <= CharacterType.Exp4)) || ((this.cType == CharacterType.Gold4) || (this.cType == CharacterType.Experience4)))
            {
                return true;
            }
            return false;
        }

        public bool IsFiendBoss()
        {
            if ((this.cType >= CharacterType.FiendBossDevilFire) && (this.cType <= CharacterType.FiendBossDevilThshadow))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Positions 0–2 and 6–8 are front row.
        /// </summary>
        public bool IsInFrontRow()
        {
            if ((this.PosID % 6) / 3 == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The middle column is positions 1, 4, 7 and 10.
        /// </summary>
        public bool IsInTheMiddle()
        {
            if ((this.PosID % 3) == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Teams are positions 0–5 and 6–11.
        /// </summary>
        public bool IsSameTeam(Character c)
        {
            if ((this.PosID / 6) == (c.PosID / 6))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Scales heal by the target's RecoveryFactor percentage; for example, 200 at factor 150
        /// heals 300. HpDelta does not cap HP, so overflow is clamped to MaxHP here and taken off
        /// healOutput. With a life link, only the target's own share is counted.
        /// </summary>
        public int Heal(Character c, int heal, ActionResult ar, CharacterResult cr, Turn turn)
        {
            int hpDelta = (int) ((((fix64) heal) * ((fix64) c.cAttribute.value[CharAttrType.RecoveryFactor])) / ((fix64) 100));
            hpDelta = this.HpDelta(c, hpDelta, 1, ar, cr, turn);
            this.damageStatistics.healOutput += hpDelta;
            if (c.cAttribute.HP > c.cAttribute.value[CharAttrType.MaxHP])
            {
                this.damageStatistics.healOutput -= c.cAttribute.HP - c.cAttribute.value[CharAttrType.MaxHP];
                c.cAttribute.HP = c.cAttribute.value[CharAttrType.MaxHP];
            }
            return hpDelta;
        }

        /// <summary>
        /// Applies sign × hpDelta to c's HP and returns the part that landed on c. A life link,
        /// held as the linked buff or through sign data, splits the amount with the partner by
        /// current HP share. The partner's part is recorded as a DoBuffResult. Without a link, HP
        /// is not clamped.
        /// </summary>
        protected int HpDelta(Character c, int hpDelta, int sign, ActionResult ar, CharacterResult cr, Turn turn)
        {
            if (c.HasBuff(BuffType.LifeLink))
            {
                Buff buff = c.GetBuff(BuffType.LifeLink);
                // With no target, or a dead one, the buff holder takes the whole change itself.
                if (buff.skillTarget == null)
                {
                    if (sign == -1)
                    {
                        c.cAttribute.HP -= hpDelta;
                    }
                    else
                    {
                        c.cAttribute.HP += hpDelta;
                    }
                    return hpDelta;
                }
                if (buff.skillTarget.IsDead)
                {
                    if (sign == -1)
                    {
                        c.cAttribute.HP -= hpDelta;
                    }
                    else
                    {
                        c.cAttribute.HP += hpDelta;
                    }
                    return hpDelta;
                }
                int num = buff.skillTarget.cAttribute.HP + c.cAttribute.HP;
                fix64 num2 = ((fix64) c.cAttribute.HP) / ((fix64) num);
                // The split is by HP share. For example, c at 300 HP and a partner at 700 taking
                // 100 gives c 30 (truncated) and the partner 70.
                int num3 = (int) (((fix64) hpDelta) * num2);
                c.cAttribute.HP += num3 * sign;
                int num4 = hpDelta - num3;
                buff.skillTarget.cAttribute.HP += num4 * sign;
                DoBuffResult item = buff.CreateDoBuffResult(c, buff.skillTarget, num4, cr, true);
                if (c.cAttribute.HP > c.cAttribute.value[CharAttrType.MaxHP])
                {
                    c.cAttribute.HP = c.cAttribute.value[CharAttrType.MaxHP];
                }
                if (c.cAttribute.HP < 0)
                {
                    c.cAttribute.HP = 0;
                }
                if (buff.skillTarget.cAttribute.HP > buff.skillTarget.cAttribute.value[CharAttrType.MaxHP])
                {
                    buff.skillTarget.cAttribute.HP = buff.skillTarget.cAttribute.value[CharAttrType.MaxHP];
                }
                if (buff.skillTarget.cAttribute.HP < 0)
                {
                    buff.skillTarget.cAttribute.HP = 0;
                    // The partner is flagged dead only when its HP went below zero before
                    // clamping, so landing exactly on 0 is not flagged.
                    item.isDead = true;
                }
                if (sign == -1)
                {
                    item.buff.buffTipApp = "-" + num4;
                }
                else
                {
                    item.buff.buffTipApp = "+" + num4;
                }
                // Results go to the action's after-hit list when there is an ActionResult,
                // otherwise to the turn's start list. With neither, the result is built but not
                // recorded.
                if (ar != null)
                {
                    ar.buffResultAfterHitList.Add(item);
                    return num3;
                }
                if (turn != null)
                {
                    turn.buffResultListAtStart.Add(item);
                }
                return num3;
            }
            if (c.cAttribute.buffSignDataHash.ContainsKey(BuffType.LifeLink))
            {
                Dictionary<int, BuffSignData> dictionary = c.cAttribute.buffSignDataHash[BuffType.LifeLink];
                // The partner is the character whose position is the first key of the sign-data
                // dictionary.
                int key = ToListUtil.ToList<int>(dictionary.Keys)[0];
                Character character = this.skillManager.GetBattleManager().GetCharacter(key);
                if (character.IsDead)
                {
                    if (sign == -1)
                    {
                        c.cAttribute.HP -= hpDelta;
                    }
                    else
                    {
                        c.cAttribute.HP += hpDelta;
                    }
                    return hpDelta;
                }
                int num5 = character.cAttribute.HP + c.cAttribute.HP;
                fix64 num6 = ((fix64) c.cAttribute.HP) / ((fix64) num5);
                int num7 = (int) (((fix64) hpDelta) * num6);
                c.cAttribute.HP += num7 * sign;
                int num8 = hpDelta - num7;
                character.cAttribute.HP += num8 * sign;
                Buff sourceBuff = c.cAttribute.buffSignDataHash[BuffType.LifeLink][key].sourceBuff;
                DoBuffResult buffResult = sourceBuff.CreateDoBuffResult(c, character, num8, cr, true);
                if (c.cAttribute.HP > c.cAttribute.value[CharAttrType.MaxHP])
                {
                    c.cAttribute.HP = c.cAttribute.value[CharAttrType.MaxHP];
                }
                if (character.cAttribute.HP > character.cAttribute.value[CharAttrType.MaxHP])
                {
                    character.cAttribute.HP = character.cAttribute.value[CharAttrType.MaxHP];
                }
                if (c.cAttribute.HP < 0)
                {
                    c.cAttribute.HP = 0;
                }
                if (character.cAttribute.HP < 0)
                {
                    character.cAttribute.HP = 0;
                    buffResult.isDead = true;
                }
                if (sign == -1)
                {
                    buffResult.buff.buffTipApp = "-" + num8;
                }
                else
                {
                    buffResult.buff.buffTipApp = "+" + num8;
                }
                if (ar != null)
                {
                    ar.buffResultAfterHitList.Add(buffResult);
                    return num7;
                }
                if (turn != null)
                {
                    turn.buffResultListAtStart.Add(buffResult);
                    // Only this sign-data path marks the turn-start result to show a hit.
                    buffResult.buff.presentHitWhenTurnStart = true;
                }
                return num7;
            }
            if (sign == -1)
            {
                c.cAttribute.HP -= hpDelta;
            }
            else
            {
                c.cAttribute.HP += hpDelta;
            }
            return hpDelta;
        }

        /// <summary>
        /// MP never drops below 0, and the return value is the MP actually removed. For example, 20
        /// MP and a cost of 50 return 20.
        /// </summary>
        public int ConsumeMP(int used)
        {
            int num = this.cAttribute.MP;
            this.cAttribute.MP -= used;
            if (this.cAttribute.MP < 0)
            {
                this.cAttribute.MP = 0;
            }
            return (num - this.cAttribute.MP);
        }

        /// <summary>
        /// MP is capped at MaxMP, and the return value is the MP actually gained.
        /// </summary>
        public int RecoverMP(int added)
        {
            int num = this.cAttribute.MP;
            this.cAttribute.MP += added;
            if (this.cAttribute.MP > this.cAttribute.value[CharAttrType.MaxMP])
            {
                this.cAttribute.MP = this.cAttribute.value[CharAttrType.MaxMP];
            }
            return (this.cAttribute.MP - num);
        }

        /// <summary>
        /// Reads the level of skill slots 0–3 from pCharacter. Without pCharacter, or for any other
        /// slot, level 1 is used.
        /// </summary>
        public void AddSkill(SkillID sType, int slotID)
        {
            int num = 1;
            if (this.pCharacter != null)
            {
                switch (slotID)
                {
                    case 0:
                        num = this.pCharacter.skill1Lv;
                        break;

                    case 1:
                        num = this.pCharacter.skill2Lv;
                        break;

                    case 2:
                        num = this.pCharacter.skill3Lv;
                        break;

                    case 3:
                        num = this.pCharacter.skill4Lv;
                        break;
                }
            }
            Skill item = this.skillManager.CreateSkill(sType, num);
            item.slotID = slotID;
            item.lv = num;
            this.skillList.Add(item);
        }

        /// <summary>
        /// Looks up the matrix by the enums' integer values, which must fall in 0–6 for the 7×7
        /// table.
        /// </summary>
        public static ElementRestrictType Restrict(CharacterElement ce1, CharacterElement ce2)
        {
            return (ElementRestrictType) elementRestrictMatrix[(int) ce1, (int) ce2];
        }

        /// <summary>
        /// Position 0–11. PosID / 6 gives the team, (PosID % 6) / 3 the row and PosID % 3 the
        /// column.
        /// </summary>
        public int PosID { get; set; }

        public string Name { get; set; }

        public bool IsDead { get; set; }

        public int Level { get; set; }
    }
}
