/*
 * Sets up and steps a six-against-six battle held in one twelve-slot list, `charList`, where slots
 * 0–5 are the local side and 6–11 the opposing side. Dead characters stay in the list, so a slot
 * index always equals the character's `PosID`. `Init` must run first, after `battleManagerData`
 * has been assigned. It seeds the shared random generator, works out the wave count and wave table
 * ids through `SetLevelInfo`, and clears the list. `InitAlliance` then appends the six local
 * characters. `InitEnemy` runs once per wave: it trims the list back to six and appends that
 * wave's six enemies, using the current `Section`. During play, `GetNextMove`, `IsLastMove` and
 * `ResetMove` order turns by speed, the target helpers pick characters by row or HP, and
 * `NextSection` advances waves. The dungeon and fiend helpers copy HP and MP between the live
 * characters and the shared battle data so they carry over between battles.
 */
using System;
using System.Text;
using System.Collections.Generic;
using g.utils;
using com.tellaren.legend.net.protocol;
using static g.txt.TXTFactory;
using g.save;

namespace legend.battle.logic
{
    public class BattleManager
    {
        /// <summary>
        /// Public constant naming the highest time scale id; `Init` loads `timeScaleId` from the
        /// saved `BattleSpeed` value without comparing it to this constant.
        /// </summary>
        public const int MAX_TIME_SCALE_ID = 3;

        /// <summary>
        /// Number of local slots that start empty (`CharacterType.None`), counted in
        /// `InitAlliance`. `GetDeadNum` subtracts it so empty slots do not count as losses. For
        /// example, with two empty slots and three dead local slots, `GetDeadNum` returns 1.
        /// </summary>
        public int StartDeadNum = 0;

        public bool isAutoOn = false;

        /// <summary>
        /// When true, `InitAlliance` replaces every slot of both armies with a type drawn through
        /// `UnityEngine.Random`, not the seeded `gRand`, so such draws do not follow the battle
        /// seed.
        /// </summary>
        protected bool isRandomCharacters = false;

        /// <summary>
        /// Set by `GetSelfArmy` to the slot whose formation id equals `selfLeaderID`. If several
        /// slots match, the last one wins; if none matches, the previous value stays.
        /// </summary>
        public int selfLeaderIndex = 0;
        /// <summary>
        /// `InitEnemy` sets this to the first non-empty enemy slot (6–11), but only while it is
        /// still 0, which works as "unset" because no enemy slot is 0. On later waves the value set
        /// by the first wave is kept.
        /// </summary>
        public int enemyLeaderIndex = 0;

        /// <summary>
        /// Formation member ids for local slots 0–5, copied from `AttackerFormationList`.
        /// `HoldCharacterState` and `SaveCharactersState` match these ids against stored dungeon
        /// character records.
        /// </summary>
        public long[] ArmyId = new long[6];
        /// <summary>
        /// Player character records for local slots, found by formation id. A slot holds null when
        /// no record matches, unless the six-man character or local test data fills it.
        /// </summary>
        public PCharacter[] pCharacter = new PCharacter[6];
        /// <summary>
        /// Opposing-side character records. They are only filled for player-formation and dungeon
        /// battle types, and `InitEnemy` reads them only for those types.
        /// </summary>
        public PCharacter[] enemyPChar = new PCharacter[6];

        /// <summary>
        /// One wave table id per section, read at index `Section - 1`. The ten entries match the
        /// ten wave columns that `SetLevelInfo` reads for daily, prop, activity and SP levels.
        /// </summary>
        public int[] enemyWaveID = new int[10];

        //gRand为今后本次千变万化做准备
        protected g.utils.GRandom gRand;

        //回合数
        public int[] turnsNum;

        //连击击杀次数
        public int[] comboKillNums;

        /// <summary>
        /// Twelve characters after `InitEnemy`: indices 0–5 are local and 6–11 opposing. Because
        /// entries are appended, an index equals its slot only when `InitAlliance` starts from an
        /// empty list and `InitEnemy` from exactly six entries.
        /// </summary>
        protected List<Character> charList = new List<Character> { };
        /// <summary>
        /// Battle setup and shared cross-battle state. It must be assigned before `Init`, and
        /// almost every method here reads it.
        /// </summary>
        public BattleManagerData battleManagerData = null;
        public int Chapter = 1;
        public int Level = 1;
        /// <summary>
        /// Current wave, counted from 1. `GetEnemyArmy` reads wave data at `Section - 1`, and
        /// `NextSection` stops when it reaches `TotalSection`.
        /// </summary>
        public int Section = 1;
        /// <summary>
        /// Number of waves in this battle, recomputed by `SetLevelInfo`. It is also the length of
        /// `turnsNum`.
        /// </summary>
        public int TotalSection = 5;
        public int SceneID = 1;
        /// <summary>
        /// Replaced with a fresh instance in `Restart` and at the start of every `InitEnemy`.
        /// </summary>
        public GamePlayer GPlayer = new GamePlayer();
        /// <summary>
        /// Rolled enemy ids for daily levels, one six-entry array per daily wave column that was
        /// present. The arrays are appended in column order, and `GetEnemyArmy` reads them at
        /// `Section - 1`. `Init` clears the list so ids from an earlier battle do not stack up.
        /// </summary>
        private List<int[]> dailyEnemyID = new List<int[]>();

        /// <summary>
        /// Reset to 0 by `Init` at the start of each battle.
        /// </summary>
        public int buffSequenceID;

        /// <summary>
        /// Playback speed selection. It defaults to 1 and is overwritten in `Init` by the saved
        /// `BattleSpeed` value when that value is non-empty.
        /// </summary>
        public int timeScaleId = 1;

        /// <summary>
        /// Default local lineup, used as it stands only when nothing overwrites it. `GetSelfArmy`,
        /// `SetLocalArmy`, `SetSelfArmy` and random mode all replace its entries.
        /// </summary>
        protected CharacterType[] selfArmy = new CharacterType[]{CharacterType.HalfHorse3,
                                                               CharacterType.HalfHorse3,
                                                               CharacterType.HalfHorse3,
                                                               CharacterType.Skeleton1,
                                                               CharacterType.Skeleton1,
                                                               CharacterType.Brynhildr4 };
        /// <summary>
        /// Default opposing lineup. `GetEnemyArmy` first resets all six entries to `None`, so in
        /// normal play only slots with a table or formation entry become non-empty.
        /// </summary>
        protected CharacterType[] enemyArmy = new CharacterType[]{CharacterType.Viking3,
                                                                CharacterType.Viking3,
                                                                CharacterType.Viking3,
                                                                CharacterType.Skeleton1,
                                                                CharacterType.Skeleton1,
                                                                CharacterType.Skeleton1 };
        /// <summary>
        /// Enemy table ids per opposing slot, assigned to each created enemy in `InitEnemy`. `Init`
        /// overwrites all six with the id of the enemy table's first row, so a slot that
        /// `GetEnemyArmy` leaves unset still holds an id from that table.
        /// </summary>
        protected int[] enemyID = new int[] { 200116, 200116, 200116, 200116, 200116, 200116 };
        /// <summary>
        /// Level per local slot. `GetSelfArmy` sets it from the matching record, or 1 when no
        /// record is found.
        /// </summary>
        protected int[] selfArmyLevel = new int[] { 1, 1, 1, 1, 1, 1 };
        protected int[] enemyArmyLevel = new int[] { 1, 1, 1, 1, 1, 1 };
        /// <summary>
        /// Default seed, always replaced in `Init`: by the server-provided `RandomSeed`, or by the
        /// local test value.
        /// </summary>
        public int randomSeed = 182736616;

        /// <summary>
        /// Loaded from `battleManagerData` by `GetWeakenCoefficient`. `InitEnemy` passes it to
        /// `WeakenAttribute` only for enemies built from the enemy table.
        /// </summary>
        private int weakenCoefficient = 1000;

        //特殊power技能的角色id
        protected int extraNextMovePosID = -1;

        /// <summary>
        /// Slot of the fiend boss, recorded by `InitEnemy` for `FIEND` battles. `SaveFiendState`
        /// reads HP and MP from this slot. Until it is set, the value 0 refers to the first local
        /// slot.
        /// </summary>
        private int fiendPos = 0;

        /// <summary>
        /// Created anew in `Init` for each battle from the current level id.
        /// </summary>
        public BattleQuestBonus battleQuestBonus = null;

        //auto记录
        public string battleLog;

        /// <summary>
        /// One skill manager shared by every character. `Init` links it back to this manager, and
        /// the `Init` call of each character receives it.
        /// </summary>
        protected SkillManager skillMgr = new SkillManager();
        public BattleManager()
        {
        }

        /// <summary>
        /// Maps a flat slot number to an army array: 0–5 write the local lineup, and 6–11 write the
        /// opposing lineup at `pos - 6`. For example, `pos` 8 sets `enemyArmy[2]`. A `pos` of 12 or
        /// more indexes past the end of `enemyArmy`.
        /// </summary>
        public void SetLocalArmy(int pos, int charID)
        {
            if (pos < 6)
            {
                selfArmy[pos] = (CharacterType)charID;
            }
            else
            {
                enemyArmy[pos - 6] = (CharacterType)charID;
            }
        }

        /// <summary>
        /// Writes a fixed opposing lineup: all six slots get the same type when `Section` is 5, and
        /// a mixed set otherwise. It does not touch enemy ids or levels.
        /// </summary>
        public void LoadEnemySpawnData()
        {
            if (Section == 5)
            {
                enemyArmy[0] = CharacterType.Fafnir;
                enemyArmy[1] = CharacterType.Fafnir;
                enemyArmy[2] = CharacterType.Fafnir;
                enemyArmy[3] = CharacterType.Fafnir;
                enemyArmy[4] = CharacterType.Fafnir;
                enemyArmy[5] = CharacterType.Fafnir;
            }
            else
            {
                enemyArmy[0] = CharacterType.Lilith4;
                enemyArmy[1] = CharacterType.Skeleton2;
                enemyArmy[2] = CharacterType.Lilith4;
                enemyArmy[3] = CharacterType.Lilith4;
                enemyArmy[4] = CharacterType.Ziegfeld5;
                enemyArmy[5] = CharacterType.Lilith4;
            }
        }

        /// <summary>
        /// Returns true when every living character on the side containing `index` is stoned. Dead
        /// characters and null entries are skipped, so a side that is entirely dead also returns
        /// true. For example, `index` 8 checks slots 6–11 and returns false as soon as one living
        /// slot lacks the `Stone` buff.
        /// </summary>
        public bool IsAllStone(int index)
        {
            // Before any characters exist, the answer is false rather than true, so callers do not
            // treat an unbuilt battle as fully stoned.
            if (charList.Count == 0)
                return false;

            //自己阵营
            if (index < 6)
            {
                for (int i = 0; i < 6; i++)
                {
                    if (charList[i] != null)
                    {
                        if (!charList[i].IsDead && !charList[i].HasBuff(BuffType.Stone))
                            return false;
                    }
                }
            }
            else
            {
                for (int i = 6; i < 12; i++)
                {
                    if (charList[i] != null)
                    {
                        if (!charList[i].IsDead && !charList[i].HasBuff(BuffType.Stone))
                            return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Drops the game player and every character. Waves, `Section` and seed state are kept, so
        /// `Init` or the army setup must run again before play.
        /// </summary>
        public void Restart()
        {
            //配置
            this.GPlayer = new GamePlayer();
            //存储角色列表
            this.charList.Clear();
        }

        /// <summary>
        /// Returns the battle's single seeded generator. Every caller draws from the same sequence,
        /// so the order of draws decides the results for a given seed.
        /// </summary>
        public g.utils.GRandom GetRandomG()
        {
            return this.gRand;
        }

        /// <summary>
        /// 获取指定阵营存活的人数（因为死亡后仍然在列表中，所以采用此方法）
        /// </summary>
        /// <param name="posID"></param>
        /// <returns></returns>
        public int GetAliveMembers(int posID)
        {
            // Counts living characters on the side of `posID`, matching sides by integer division
            // by 6. For example, `posID` 7 gives 7 / 6 = 1, so only indices 6–11 are counted. Dead
            // characters stay in the list, which is why their flag is checked instead of the list
            // size.
            int aliveMembers = 0;
            for (int i = 0; i < this.charList.Count; i++)
            {
                if (!this.charList[i].IsDead)
                {
                    if (i / 6 == posID / 6)
                    {
                        aliveMembers++;
                    }
                }
            }
            return aliveMembers;
        }

        /// <summary>
        /// Fills the local slots from server data. For each slot it takes the formation id, looks
        /// up the owned record and level, and derives the character type from the record, or `None`
        /// when there is no record. It then applies the six-man override and checks the type.
        /// </summary>
        private void GetSelfArmy()
        {
            ArmyId[0] = battleManagerData.AttackerFormationList.member0;
            ArmyId[1] = battleManagerData.AttackerFormationList.member1;
            ArmyId[2] = battleManagerData.AttackerFormationList.member2;
            ArmyId[3] = battleManagerData.AttackerFormationList.member3;
            ArmyId[4] = battleManagerData.AttackerFormationList.member4;
            ArmyId[5] = battleManagerData.AttackerFormationList.member5;

            for (int i = 0; i < 6; i++)
            {
                // Remembers the leader slot while walking the formation. A duplicate leader id
                // means the later slot wins.
                if (ArmyId[i] == battleManagerData.selfLeaderID)
                {
                    selfLeaderIndex = i;
                }
                pCharacter[i] = SearchCharacterInOwnCharacters(ArmyId[i]);
                selfArmyLevel[i] = searchCharacterInOwnCharactersLV(ArmyId[i]);

                if (pCharacter[i] != null)
                {
                    selfArmy[i] = (CharacterType)pCharacter[i].characterId;
                }
                else
                {
                    selfArmy[i] = CharacterType.None;
                }

                // When a six-man character is supplied, its slot takes that record's type, level
                // and data no matter what the formation lookup found. Running inside the loop
                // rewrites the same values on every pass.
                if (battleManagerData.SixManCharacter != null)
                {
                    selfArmy[battleManagerData.SixManIndex] = (CharacterType)battleManagerData.SixManCharacter.characterId;
                    selfArmyLevel[battleManagerData.SixManIndex] = battleManagerData.SixManCharacter.lv;
                    pCharacter[battleManagerData.SixManIndex] = battleManagerData.SixManCharacter;
                }

                // `have` stays true only when the cast id matches no declared `CharacterType`
                // value. Such an id is replaced with `Ziegfeld5`, while `None` is a declared value
                // and keeps empty slots empty.
                bool have = true;
                foreach (CharacterType value in Enum.GetValues(typeof(CharacterType)))
                {
                    if (selfArmy[i] == value)
                    {
                        have = false;
                        break;
                    }
                }
                if (have)
                {
                    selfArmy[i] = CharacterType.Ziegfeld5;

                }
            }
        }

        /// <summary>
        /// Linear search of the attacker's owned characters by id. It returns the first match, or
        /// null when the id is absent. `SetDungeonBuff` also uses it to turn a buff's character id
        /// into a character type.
        /// </summary>
        public PCharacter SearchCharacterInOwnCharacters(long id)
        {

            for (int i = 0; i < battleManagerData.AttackerCharacterList.Count; i++)
            {
                if (battleManagerData.AttackerCharacterList[i].id == id)
                {
                    return battleManagerData.AttackerCharacterList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as `SearchCharacterInOwnCharacters`, but it returns the record's level and
        /// defaults to 1 when the id is not found.
        /// </summary>
        private int searchCharacterInOwnCharactersLV(long id)
        {

            for (int i = 0; i < battleManagerData.AttackerCharacterList.Count; i++)
            {
                if (battleManagerData.AttackerCharacterList[i].id == id)
                {
                    return battleManagerData.AttackerCharacterList[i].lv;
                }
            }
            return 1;
        }

        /// <summary>
        /// Searches the opposing player's character list by id, returning the first match or null.
        /// </summary>
        private PCharacter searchCharacterInArenaPlayerCharacters(int id)
        {

            for (int i = 0; i < battleManagerData.ArenaEnemyCharacters.Count; i++)
            {
                if (battleManagerData.ArenaEnemyCharacters[i].id == id)
                {
                    return battleManagerData.ArenaEnemyCharacters[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Level counterpart of the arena search, returning 1 when the id is missing.
        /// </summary>
        private int searchCharacterInArenaPlayerCharactersLV(int id)
        {

            for (int i = 0; i < battleManagerData.ArenaEnemyCharacters.Count; i++)
            {
                if (battleManagerData.ArenaEnemyCharacters[i].id == id)
                {
                    return battleManagerData.ArenaEnemyCharacters[i].lv;
                }
            }
            return 1;
        }

        /// <summary>
        /// Builds the opposing lineup for the current `Section` according to the battle type. It
        /// first clears every slot to `None`, so slots whose source entry is 0 stay empty.
        /// `enemyID` and `enemyArmyLevel` are not cleared, so a skipped slot keeps its earlier id
        /// and level.
        /// </summary>
        private void GetEnemyArmy()
        {
            for (int i = 0; i < 6; i++)
            {
                enemyArmy[i] = CharacterType.None;
            }
            //敌对阵营的方式
            switch (battleManagerData.BattleType)
            {
                // Daily battles use the ids rolled in `SetLevelInfo`. A stored id of 0 leaves that
                // slot empty, and any other id is resolved through the enemy table for type, id
                // and level.
                case (int)BattleType.DAILY:
                    for (int i = 0; i < 6; i++)
                    {
                        if (dailyEnemyID[Section - 1][i] != 0)
                        {
                            TXTenemy enemy = EnemyReader.GetInstance().GetTable(dailyEnemyID[Section - 1][i]);
                            enemyArmy[i] = (CharacterType)enemy.no;
                            enemyID[i] = dailyEnemyID[Section - 1][i];
                            enemyArmyLevel[i] = enemy.lv;
                        }
                    }
                    break;

                // Level-like battle types read the wave table row for this section. Each non-zero
                // `enemy_n` column becomes slot n-1. For example, if `enemy_3` is 0, slot 2 stays
                // `None` and `heroes[2]` stays null.
                case (int)BattleType.LEVEL:
                case (int)BattleType.PROP:
                case (int)BattleType.ACTIVITY:
                case (int)BattleType.LEVEL_2:
                case (int)BattleType.LEVEL_3:
                case (int)BattleType.LEVEL_PLOT:
                case (int)BattleType.SP:
                case (int)BattleType.FIEND:
                case (int)BattleType.LEVEL_STORY:
                    // The wave id for this section comes from `enemyWaveID`, which `SetLevelInfo`
                    // filled. A wave column skipped there leaves this index at its previous value.
                    TXTenemywave wave = EnemyWaveReader.GetInstance().GetTable(enemyWaveID[Section - 1]);
                    TXTenemy[] heroes = new TXTenemy[6];
                    if (wave.enemy_1 != 0)
                    {
                        heroes[0] = EnemyReader.GetInstance().GetTable(wave.enemy_1);
                        enemyArmy[0] = (CharacterType)heroes[0].no;
                        enemyID[0] = heroes[0].id;
                        enemyArmyLevel[0] = heroes[0].lv;
                    }
                    if (wave.enemy_2 != 0)
                    {
                        heroes[1] = EnemyReader.GetInstance().GetTable(wave.enemy_2);
                        enemyArmy[1] = (CharacterType)heroes[1].no;
                        enemyID[1] = heroes[1].id;
                        enemyArmyLevel[1] = heroes[1].lv;
                    }
                    if (wave.enemy_3 != 0)
                    {
                        heroes[2] = EnemyReader.GetInstance().GetTable(wave.enemy_3);
                        enemyArmy[2] = (CharacterType)heroes[2].no;
                        enemyID[2] = heroes[2].id;
                        enemyArmyLevel[2] = heroes[2].lv;
                    }
                    if (wave.enemy_4 != 0)
                    {
                        heroes[3] = EnemyReader.GetInstance().GetTable(wave.enemy_4);
                        enemyArmy[3] = (CharacterType)heroes[3].no;
                        enemyID[3] = heroes[3].id;
                        enemyArmyLevel[3] = heroes[3].lv;
                    }
                    if (wave.enemy_5 != 0)
                    {
                        heroes[4] = EnemyReader.GetInstance().GetTable(wave.enemy_5);
                        enemyArmy[4] = (CharacterType)heroes[4].no;
                        enemyID[4] = heroes[4].id;
                        enemyArmyLevel[4] = heroes[4].lv;
                    }
                    if (wave.enemy_6 != 0)
                    {
                        heroes[5] = EnemyReader.GetInstance().GetTable(wave.enemy_6);
                        enemyArmy[5] = (CharacterType)heroes[5].no;
                        enemyID[5] = heroes[5].id;
                        enemyArmyLevel[5] = heroes[5].lv;
                    }
                    break;

                // Arena NPC battles take all six enemy ids from one arena table row, selected by
                // `ArenaNPCID`, using the same per-column rule as waves.
                case (int)BattleType.ARENA_PVP:
                    TXTarena arena = ArenaNPCReader.GetInstance().GetTable(battleManagerData.ArenaNPCID);
                    TXTenemy[] arenaHeroes = new TXTenemy[6];
                    if (arena.enemy_1 != 0)
                    {
                        arenaHeroes[0] = EnemyReader.GetInstance().GetTable(arena.enemy_1);
                        enemyArmy[0] = (CharacterType)arenaHeroes[0].no;
                        enemyID[0] = arenaHeroes[0].id;
                        enemyArmyLevel[0] = arenaHeroes[0].lv;
                    }
                    if (arena.enemy_2 != 0)
                    {
                        arenaHeroes[1] = EnemyReader.GetInstance().GetTable(arena.enemy_2);
                        enemyArmy[1] = (CharacterType)arenaHeroes[1].no;
                        enemyID[1] = arenaHeroes[1].id;
                        enemyArmyLevel[1] = arenaHeroes[1].lv;
                    }
                    if (arena.enemy_3 != 0)
                    {
                        arenaHeroes[2] = EnemyReader.GetInstance().GetTable(arena.enemy_3);
                        enemyArmy[2] = (CharacterType)arenaHeroes[2].no;
                        enemyID[2] = arenaHeroes[2].id;
                        enemyArmyLevel[2] = arenaHeroes[2].lv;
                    }
                    if (arena.enemy_4 != 0)
                    {
                        arenaHeroes[3] = EnemyReader.GetInstance().GetTable(arena.enemy_4);
                        enemyArmy[3] = (CharacterType)arenaHeroes[3].no;
                        enemyID[3] = arenaHeroes[3].id;
                        enemyArmyLevel[3] = arenaHeroes[3].lv;
                    }
                    if (arena.enemy_5 != 0)
                    {
                        arenaHeroes[4] = EnemyReader.GetInstance().GetTable(arena.enemy_5);
                        enemyArmy[4] = (CharacterType)arenaHeroes[4].no;
                        enemyID[4] = arenaHeroes[4].id;
                        enemyArmyLevel[4] = arenaHeroes[4].lv;
                    }
                    if (arena.enemy_6 != 0)
                    {
                        arenaHeroes[5] = EnemyReader.GetInstance().GetTable(arena.enemy_6);
                        enemyArmy[5] = (CharacterType)arenaHeroes[5].no;
                        enemyID[5] = arenaHeroes[5].id;
                        enemyArmyLevel[5] = arenaHeroes[5].lv;
                    }
                    break;

                // Tournament robot battles reuse `ArenaNPCID` as the row key into the tournament
                // robot table. Each non-zero column is resolved through the enemy table.
                case (int)BattleType.TOURNAMENT_ROBOT:
                    TXTtournament_robot robot = TournamentNPCReader.GetInstance().GetTable(battleManagerData.ArenaNPCID);
                    TXTenemy[] robotHeroes = new TXTenemy[6];
                    if (robot.enemy_1 != 0)
                    {
                        robotHeroes[0] = EnemyReader.GetInstance().GetTable(robot.enemy_1);
                        enemyArmy[0] = (CharacterType)robotHeroes[0].no;
                        enemyID[0] = robotHeroes[0].id;
                        enemyArmyLevel[0] = robotHeroes[0].lv;
                    }
                    if (robot.enemy_2 != 0)
                    {
                        robotHeroes[1] = EnemyReader.GetInstance().GetTable(robot.enemy_2);
                        enemyArmy[1] = (CharacterType)robotHeroes[1].no;
                        enemyID[1] = robotHeroes[1].id;
                        enemyArmyLevel[1] = robotHeroes[1].lv;
                    }
                    if (robot.enemy_3 != 0)
                    {
                        robotHeroes[2] = EnemyReader.GetInstance().GetTable(robot.enemy_3);
                        enemyArmy[2] = (CharacterType)robotHeroes[2].no;
                        enemyID[2] = robotHeroes[2].id;
                        enemyArmyLevel[2] = robotHeroes[2].lv;
                    }
                    if (robot.enemy_4 != 0)
                    {
                        robotHeroes[3] = EnemyReader.GetInstance().GetTable(robot.enemy_4);
                        enemyArmy[3] = (CharacterType)robotHeroes[3].no;
                        enemyID[3] = robotHeroes[3].id;
                        enemyArmyLevel[3] = robotHeroes[3].lv;
                    }
                    if (robot.enemy_5 != 0)
                    {
                        robotHeroes[4] = EnemyReader.GetInstance().GetTable(robot.enemy_5);
                        enemyArmy[4] = (CharacterType)robotHeroes[4].no;
                        enemyID[4] = robotHeroes[4].id;
                        enemyArmyLevel[4] = robotHeroes[4].lv;
                    }
                    if (robot.enemy_6 != 0)
                    {
                        robotHeroes[5] = EnemyReader.GetInstance().GetTable(robot.enemy_6);
                        enemyArmy[5] = (CharacterType)robotHeroes[5].no;
                        enemyID[5] = robotHeroes[5].id;
                        enemyArmyLevel[5] = robotHeroes[5].lv;
                    }
                    break;

                // Battles against another player's formation take the member ids directly. Each id
                // is resolved against the opposing player's character list for type and level, and
                // unknown types get the same `Ziegfeld5` substitution as the local side.
                case (int)BattleType.ARENADUEL:
                case (int)BattleType.ARENA_JJC:
                case (int)BattleType.CHALLENGE:
                case (int)BattleType.TOURNAMENT:

                    enemyID[0] = battleManagerData.ArenaEnemyFormation.member0;
                    enemyID[1] = battleManagerData.ArenaEnemyFormation.member1;
                    enemyID[2] = battleManagerData.ArenaEnemyFormation.member2;
                    enemyID[3] = battleManagerData.ArenaEnemyFormation.member3;
                    enemyID[4] = battleManagerData.ArenaEnemyFormation.member4;
                    enemyID[5] = battleManagerData.ArenaEnemyFormation.member5;

                    for (int i = 0; i < 6; i++)
                    {
                        enemyPChar[i] = searchCharacterInArenaPlayerCharacters(enemyID[i]);
                        enemyArmyLevel[i] = searchCharacterInArenaPlayerCharactersLV(enemyID[i]);

                        if (enemyPChar[i] != null)
                        {
                            enemyArmy[i] = (CharacterType)enemyPChar[i].characterId;
                        }
                        else
                        {
                            enemyArmy[i] = CharacterType.None;
                        }
                        bool have = true;
                        foreach (CharacterType value in Enum.GetValues(typeof(CharacterType)))
                        {
                            if (enemyArmy[i] == value)
                            {
                                have = false;
                                break;
                            }
                        }
                        if (have)
                        {
                            enemyArmy[i] = CharacterType.Ziegfeld5;

                        }

                    }
                    break;

                // Dungeon battles first give every opposing slot a blank record with all four
                // skill levels at 1. Each server-supplied dungeon enemy then fills the record at
                // its position. Slots without an entry keep the blank record but stay `None`.
                case (int)BattleType.DUNGEON:
                case (int)BattleType.DUNGEON_EVENT:
                    for (int i = 0; i < enemyPChar.Length; i++)
                    {
                        enemyPChar[i] = new PCharacter();
                        enemyPChar[i].skill1Lv = 1;
                        enemyPChar[i].skill2Lv = 1;
                        enemyPChar[i].skill3Lv = 1;
                        enemyPChar[i].skill4Lv = 1;


                    }
                    foreach (PDungeonEnemy p in battleManagerData.DungeonEnemies)
                    {
                        enemyPChar[(int)p.position].plus = p.plusLv;
                        enemyPChar[(int)p.position].lv = p.lv;
                        enemyPChar[(int)p.position].characterId = p.id;
                        enemyPChar[(int)p.position].equipment1 = p.equipment1;
                        enemyPChar[(int)p.position].equipment2 = p.equipment2;
                        enemyPChar[(int)p.position].equipment3 = p.equipment3;
                        enemyPChar[(int)p.position].equipment4 = p.equipment4;
                        // Only positions 0–5 set the type and level used to build the character;
                        // the record fields above are written for every entry.
                        switch (p.position)
                        {
                            case 0:
                                enemyArmy[0] = (CharacterType)p.id;
                                enemyArmyLevel[0] = p.lv;
                                break;
                            case 1:
                                enemyArmy[1] = (CharacterType)p.id;
                                enemyArmyLevel[1] = p.lv;
                                break;
                            case 2:
                                enemyArmy[2] = (CharacterType)p.id;
                                enemyArmyLevel[2] = p.lv;
                                break;
                            case 3:
                                enemyArmy[3] = (CharacterType)p.id;
                                enemyArmyLevel[3] = p.lv;
                                break;
                            case 4:
                                enemyArmy[4] = (CharacterType)p.id;
                                enemyArmyLevel[4] = p.lv;
                                break;
                            case 5:
                                enemyArmy[5] = (CharacterType)p.id;
                                enemyArmyLevel[5] = p.lv;
                                break;
                        }
                    }
                    break;

                // Infinity battles always read the level's first wave column, whatever `Section`
                // is. `SetLevelInfo` has no infinity case, so `TotalSection` stays 1.
                case (int)BattleType.INFINITY:
                    TXTlevelinfinity infinity = LevelInfinityReader.GetInstance().GetTable(battleManagerData.LevelID);
                    TXTenemywave infinityWave = EnemyWaveReader.GetInstance().GetTable(infinity.enemy_wave_1);
                    TXTenemy[] infinityHeroes = new TXTenemy[6];
                    if (infinityWave.enemy_1 != 0)
                    {
                        infinityHeroes[0] = EnemyReader.GetInstance().GetTable(infinityWave.enemy_1);
                        enemyArmy[0] = (CharacterType)infinityHeroes[0].no;
                        enemyID[0] = infinityHeroes[0].id;
                        enemyArmyLevel[0] = infinityHeroes[0].lv;
                    }
                    if (infinityWave.enemy_2 != 0)
                    {
                        infinityHeroes[1] = EnemyReader.GetInstance().GetTable(infinityWave.enemy_2);
                        enemyArmy[1] = (CharacterType)infinityHeroes[1].no;
                        enemyID[1] = infinityHeroes[1].id;
                        enemyArmyLevel[1] = infinityHeroes[1].lv;
                    }
                    if (infinityWave.enemy_3 != 0)
                    {
                        infinityHeroes[2] = EnemyReader.GetInstance().GetTable(infinityWave.enemy_3);
                        enemyArmy[2] = (CharacterType)infinityHeroes[2].no;
                        enemyID[2] = infinityHeroes[2].id;
                        enemyArmyLevel[2] = infinityHeroes[2].lv;
                    }
                    if (infinityWave.enemy_4 != 0)
                    {
                        infinityHeroes[3] = EnemyReader.GetInstance().GetTable(infinityWave.enemy_4);
                        enemyArmy[3] = (CharacterType)infinityHeroes[3].no;
                        enemyID[3] = infinityHeroes[3].id;
                        enemyArmyLevel[3] = infinityHeroes[3].lv;
                    }
                    if (infinityWave.enemy_5 != 0)
                    {
                        infinityHeroes[4] = EnemyReader.GetInstance().GetTable(infinityWave.enemy_5);
                        enemyArmy[4] = (CharacterType)infinityHeroes[4].no;
                        enemyID[4] = infinityHeroes[4].id;
                        enemyArmyLevel[4] = infinityHeroes[4].lv;
                    }
                    if (infinityWave.enemy_6 != 0)
                    {
                        infinityHeroes[5] = EnemyReader.GetInstance().GetTable(infinityWave.enemy_6);
                        enemyArmy[5] = (CharacterType)infinityHeroes[5].no;
                        enemyID[5] = infinityHeroes[5].id;
                        enemyArmyLevel[5] = infinityHeroes[5].lv;
                    }
                    break;
            }
        }

        /// <summary>
        /// Resets `Section` and `TotalSection` to 1, then sets `enemyWaveID` and `TotalSection`
        /// from the level table for the battle type. `TotalSection` ends as the number of the last
        /// non-zero wave column. For example, if waves 1 and 3 are set and wave 2 is 0,
        /// `TotalSection` is 3 and `enemyWaveID[1]` keeps its earlier value. Types without a case
        /// keep one section.
        /// </summary>
        private void SetLevelInfo()
        {
            int levelTypeID =battleManagerData.LevelID;
            int difficult = battleManagerData.Diffculty;
            TotalSection = 1;
            Section = 1;
            // Appends the battle type to the text log that is rebuilt for each battle.
            battleLog = battleLog + "BattleType:" + battleManagerData.BattleType + Environment.NewLine;
            switch (battleManagerData.BattleType)
            {
                // Daily levels roll their waves and enemies from a generator seeded by
                // `FormationRandomSeed`, separate from `gRand`, so rolling the formation uses none
                // of the battle's own random sequence. Every `GetRandWave` and `GetRandEnemy` call
                // draws the next value, so changing the order of these calls changes the formation
                // produced by the same seed.
                case (int)BattleType.DAILY:
                    TXTleveldaily daily = LevelDailyReader.GetInstance().GetTable(levelTypeID);
                    TotalSection = 1;
                    Section = 1;

                    GRandom rand = new GRandom(battleManagerData.FormationRandomSeed);
                    GetRandomFormationByString rf = new GetRandomFormationByString();
                    // A wave column that is null or empty means the level has no such wave. Each
                    // present column raises `TotalSection` to its own number.
                    if (daily.random_enemy_wave_1 != string.Empty && daily.random_enemy_wave_1 != null)
                    {
                        TotalSection = 1;

                        enemyWaveID[0] = rf.GetRandWave(daily.random_enemy_wave_1, rand);
                        TXTenemywave wave1 = EnemyWaveReader.GetInstance().GetTable(enemyWaveID[0]);

                        int[] wave1IDs = new int[6];
                        // `GetRandEnemy` returns -1 when the wave gives no random choice for that
                        // position; the line after it then falls back to the fixed `enemy_1`
                        // column. The other five positions follow the same pattern.
                        wave1IDs[0] = rf.GetRandEnemy(wave1.random_enemy_1, rand);
                        wave1IDs[0] = wave1IDs[0] != -1 ? wave1IDs[0] : wave1.enemy_1;

                        wave1IDs[1] = rf.GetRandEnemy(wave1.random_enemy_2, rand);
                        wave1IDs[1] = wave1IDs[1] != -1 ? wave1IDs[1] : wave1.enemy_2;

                        wave1IDs[2] = rf.GetRandEnemy(wave1.random_enemy_3, rand);
                        wave1IDs[2] = wave1IDs[2] != -1 ? wave1IDs[2] : wave1.enemy_3;

                        wave1IDs[3] = rf.GetRandEnemy(wave1.random_enemy_4, rand);
                        wave1IDs[3] = wave1IDs[3] != -1 ? wave1IDs[3] : wave1.enemy_4;

                        wave1IDs[4] = rf.GetRandEnemy(wave1.random_enemy_5, rand);
                        wave1IDs[4] = wave1IDs[4] != -1 ? wave1IDs[4] : wave1.enemy_5;

                        wave1IDs[5] = rf.GetRandEnemy(wave1.random_enemy_6, rand);
                        wave1IDs[5] = wave1IDs[5] != -1 ? wave1IDs[5] : wave1.enemy_6;

                        // Arrays are appended only for present columns. The index into
                        // `dailyEnemyID` therefore counts added waves, not column numbers, and
                        // equals `Section - 1` only when the present columns have no gaps.
                        dailyEnemyID.Add(wave1IDs);
                    }
                    if (daily.random_enemy_wave_2 != string.Empty && daily.random_enemy_wave_2 != null)
                    {
                        TotalSection = 2;

                        enemyWaveID[1] = rf.GetRandWave(daily.random_enemy_wave_2, rand);
                        TXTenemywave wave2 = EnemyWaveReader.GetInstance().GetTable(enemyWaveID[1]);

                        int[] wave2IDs = new int[6];
                        wave2IDs[0] = rf.GetRandEnemy(wave2.random_enemy_1, rand);
                        wave2IDs[0] = wave2IDs[0] != -1 ? wave2IDs[0] : wave2.enemy_1;

                        wave2IDs[1] = rf.GetRandEnemy(wave2.random_enemy_2, rand);
                        wave2IDs[1] = wave2IDs[1] != -1 ? wave2IDs[1] : wave2.enemy_2;

                        wave2IDs[2] = rf.GetRandEnemy(wave2.random_enemy_3, rand);
                        wave2IDs[2] = wave2IDs[2] != -1 ? wave2IDs[2] : wave2.enemy_3;

                        wave2IDs[3] = rf.GetRandEnemy(wave2.random_enemy_4, rand);
                        wave2IDs[3] = wave2IDs[3] != -1 ? wave2IDs[3] : wave2.enemy_4;

                        wave2IDs[4] = rf.GetRandEnemy(wave2.random_enemy_5, rand);
                        wave2IDs[4] = wave2IDs[4] != -1 ? wave2IDs[4] : wave2.enemy_5;

                        wave2IDs[5] = rf.GetRandEnemy(wave2.random_enemy_6, rand);
                        wave2IDs[5] = wave2IDs[5] != -1 ? wave2IDs[5] : wave2.enemy_6;

                        dailyEnemyID.Add(wave2IDs);
                    }
                    if (daily.random_enemy_wave_3 != string.Empty && daily.random_enemy_wave_3 != null)
                    {
                        TotalSection = 3;

                        enemyWaveID[2] = rf.GetRandWave(daily.random_enemy_wave_3, rand);
                        TXTenemywave wave3 = EnemyWaveReader.GetInstance().GetTable(enemyWaveID[2]);

                        int[] wave3IDs = new int[6];
                        wave3IDs[0] = rf.GetRandEnemy(wave3.random_enemy_1, rand);
                        wave3IDs[0] = wave3IDs[0] != -1 ? wave3IDs[0] : wave3.enemy_1;

                        wave3IDs[1] = rf.GetRandEnemy(wave3.random_enemy_2, rand);
                        wave3IDs[1] = wave3IDs[1] != -1 ? wave3IDs[1] : wave3.enemy_2;

                        wave3IDs[2] = rf.GetRandEnemy(wave3.random_enemy_3, rand);
                        wave3IDs[2] = wave3IDs[2] != -1 ? wave3IDs[2] : wave3.enemy_3;

                        wave3IDs[3] = rf.GetRandEnemy(wave3.random_enemy_4, rand);
                        wave3IDs[3] = wave3IDs[3] != -1 ? wave3IDs[3] : wave3.enemy_4;

                        
                        wave3IDs[4] = rf.GetRandEnemy(wave3.random_enemy_5, rand);
                        wave3IDs[4] = wave3IDs[4] != -1 ? wave3IDs[4] : wave3.enemy_5;

                        wave3IDs[5] = rf.GetRandEnemy(wave3.random_enemy_6, rand);
                        wave3IDs[5] = wave3IDs[5] != -1 ? wave3IDs[5] : wave3.enemy_6;

                        dailyEnemyID.Add(wave3IDs);
                    }
                    if (daily.random_enemy_wave_4 != string.Empty && daily.random_enemy_wave_4 != null)
                    {
                        TotalSection = 4;

                        enemyWaveID[3] = rf.GetRandWave(daily.random_enemy_wave_4, rand);
                        TXTenemywave wave4 = EnemyWaveReader.GetInstance().GetTable(enemyWaveID[3]);

                        int[] wave4IDs = new int[6];
                        wave4IDs[0] = rf.GetRandEnemy(wave4.random_enemy_1, rand);
                        wave4IDs[0] = wave4IDs[0] != -1 ? wave4IDs[0] : wave4.enemy_1;

                        wave4IDs[1] = rf.GetRandEnemy(wave4.random_enemy_2, rand);
                        wave4IDs[1] = wave4IDs[1] != -1 ? wave4IDs[1] : wave4.enemy_2;

                        wave4IDs[2] = rf.GetRandEnemy(wave4.random_enemy_3, rand);
                        wave4IDs[2] = wave4IDs[2] != -1 ? wave4IDs[2] : wave4.enemy_3;

                        wave4IDs[3] = rf.GetRandEnemy(wave4.random_enemy_4, rand);
                        wave4IDs[3] = wave4IDs[3] != -1 ? wave4IDs[3] : wave4.enemy_4;

                        wave4IDs[4] = rf.GetRandEnemy(wave4.random_enemy_5, rand);
                        wave4IDs[4] = wave4IDs[4] != -1 ? wave4IDs[4] : wave4.enemy_5;

                        wave4IDs[5] = rf.GetRandEnemy(wave4.random_enemy_6, rand);
                        wave4IDs[5] = wave4IDs[5] != -1 ? wave4IDs[5] : wave4.enemy_6;

                        dailyEnemyID.Add(wave4IDs);
                    }
                    if (daily.random_enemy_wave_5 != string.Empty && daily.random_enemy_wave_5 != null)
                    {
                        TotalSection = 5;

                        enemyWaveID[4] = rf.GetRandWave(daily.random_enemy_wave_5, rand);
                        TXTenemywave wave5 = EnemyWaveReader.GetInstance().GetTable(enemyWaveID[4]);

                        int[] wave5IDs = new int[6];
                        wave5IDs[0] = rf.GetRandEnemy(wave5.random_enemy_1, rand);
                        wave5IDs[0] = wave5IDs[0] != -1 ? wave5IDs[0] : wave5.enemy_1;

                        wave5IDs[1] = rf.GetRandEnemy(wave5.random_enemy_2, rand);
                        wave5IDs[1] = wave5IDs[1] != -1 ? wave5IDs[1] : wave5.enemy_2;

                        wave5IDs[2] = rf.GetRandEnemy(wave5.random_enemy_3, rand);
                        wave5IDs[2] = wave5IDs[2] != -1 ? wave5IDs[2] : wave5.enemy_3;

                        wave5IDs[3] = rf.GetRandEnemy(wave5.random_enemy_4, rand);
                        wave5IDs[3] = wave5IDs[3] != -1 ? wave5IDs[3] : wave5.enemy_4;

                        wave5IDs[4] = rf.GetRandEnemy(wave5.random_enemy_5, rand);
                        wave5IDs[4] = wave5IDs[4] != -1 ? wave5IDs[4] : wave5.enemy_5;

                        wave5IDs[5] = rf.GetRandEnemy(wave5.random_enemy_6, rand);
                        wave5IDs[5] = wave5IDs[5] != -1 ? wave5IDs[5] : wave5.enemy_6;

                        dailyEnemyID.Add(wave5IDs);
                    }
                    if (daily.random_enemy_wave_6 != string.Empty && daily.random_enemy_wave_6 != null)
                    {
                        TotalSection = 6;

                        enemyWaveID[5] = rf.GetRandWave(daily.random_enemy_wave_6, rand);
                        TXTenemywave wave6 = EnemyWaveReader.GetInstance().GetTable(enemyWaveID[5]);

                        int[] wave6IDs = new int[6];
                        wave6IDs[0] = rf.GetRandEnemy(wave6.random_enemy_1, rand);
                        wave6IDs[0] = wave6IDs[0] != -1 ? wave6IDs[0] : wave6.enemy_1;

                        wave6IDs[1] = rf.GetRandEnemy(wave6.random_enemy_2, rand);
                        wave6IDs[1] = wave6IDs[1] != -1 ? wave6IDs[1] : wave6.enemy_2;

                        wave6IDs[2] = rf.GetRandEnemy(wave6.random_enemy_3, rand);
                        wave6IDs[2] = wave6IDs[2] != -1 ? wave6IDs[2] : wave6.enemy_3;

                        wave6IDs[3] = rf.GetRandEnemy(wave6.random_enemy_4, rand);
                        wave6IDs[3] = wave6IDs[3] != -1 ? wave6IDs[3] : wave6.enemy_4;

                        wave6IDs[4] = rf.GetRandEnemy(wave6.random_enemy_5, rand);
                        wave6IDs[4] = wave6IDs[4] != -1 ? wave6IDs[4] : wave6.enemy_5;

                        wave6IDs[5] = rf.GetRandEnemy(wave6.random_enemy_6, rand);
                        wave6IDs[5] = wave6IDs[5] != -1 ? wave6IDs[5] : wave6.enemy_6;

                        dailyEnemyID.Add(wave6IDs);
                    }
                    if (daily.random_enemy_wave_7 != string.Empty && daily.random_enemy_wave_7 != null)
                    {
                        TotalSection = 7;

                        enemyWaveID[6] = rf.GetRandWave(daily.random_enemy_wave_7, rand);
                        TXTenemywave wave7 = EnemyWaveReader.GetInstance().GetTable(enemyWaveID[6]);

                        int[] wave7IDs = new int[6];
                        wave7IDs[0] = rf.GetRandEnemy(wave7.random_enemy_1, rand);
                        wave7IDs[0] = wave7IDs[0] != -1 ? wave7IDs[0] : wave7.enemy_1;

                        wave7IDs[1] = rf.GetRandEnemy(wave7.random_enemy_2, rand);
                        wave7IDs[1] = wave7IDs[1] != -1 ? wave7IDs[1] : wave7.enemy_2;

                        wave7IDs[2] = rf.GetRandEnemy(wave7.random_enemy_3, rand);
                        wave7IDs[2] = wave7IDs[2] != -1 ? wave7IDs[2] : wave7.enemy_3;

                        wave7IDs[3] = rf.GetRandEnemy(wave7.random_enemy_4, rand);
                        wave7IDs[3] = wave7IDs[3] != -1 ? wave7IDs[3] : wave7.enemy_4;

                        wave7IDs[4] = rf.GetRandEnemy(wave7.random_enemy_5, rand);
                        wave7IDs[4] = wave7IDs[4] != -1 ? wave7IDs[4] : wave7.enemy_5;

                        wave7IDs[5] = rf.GetRandEnemy(wave7.random_enemy_6, rand);
                        wave7IDs[5] = wave7IDs[5] != -1 ? wave7IDs[5] : wave7.enemy_6;

                        dailyEnemyID.Add(wave7IDs);
                    }
                    if (daily.random_enemy_wave_8 != string.Empty && daily.random_enemy_wave_8 != null)
                    {
                        TotalSection = 8;

                        enemyWaveID[7] = rf.GetRandWave(daily.random_enemy_wave_8, rand);
                        TXTenemywave wave8 = EnemyWaveReader.GetInstance().GetTable(enemyWaveID[7]);

                        int[] wave8IDs = new int[6];
                        wave8IDs[0] = rf.GetRandEnemy(wave8.random_enemy_1, rand);
                        wave8IDs[0] = wave8IDs[0] != -1 ? wave8IDs[0] : wave8.enemy_1;

                        wave8IDs[1] = rf.GetRandEnemy(wave8.random_enemy_2, rand);
                        wave8IDs[1] = wave8IDs[1] != -1 ? wave8IDs[1] : wave8.enemy_2;

                        wave8IDs[2] = rf.GetRandEnemy(wave8.random_enemy_3, rand);
                        wave8IDs[2] = wave8IDs[2] != -1 ? wave8IDs[2] : wave8.enemy_3;

                        wave8IDs[3] = rf.GetRandEnemy(wave8.random_enemy_4, rand);
                        wave8IDs[3] = wave8IDs[3] != -1 ? wave8IDs[3] : wave8.enemy_4;

                        wave8IDs[4] = rf.GetRandEnemy(wave8.random_enemy_5, rand);
                        wave8IDs[4] = wave8IDs[4] != -1 ? wave8IDs[4] : wave8.enemy_5;

                        wave8IDs[5] = rf.GetRandEnemy(wave8.random_enemy_6, rand);
                        wave8IDs[5] = wave8IDs[5] != -1 ? wave8IDs[5] : wave8.enemy_6;

                        dailyEnemyID.Add(wave8IDs);
                    }
                    if (daily.random_enemy_wave_9 != string.Empty && daily.random_enemy_wave_9 != null)
                    {
                        TotalSection = 9;

                        enemyWaveID[8] = rf.GetRandWave(daily.random_enemy_wave_9, rand);
                        TXTenemywave wave9 = EnemyWaveReader.GetInstance().GetTable(enemyWaveID[8]);

                        int[] wave9IDs = new int[6];
                        wave9IDs[0] = rf.GetRandEnemy(wave9.random_enemy_1, rand);
                        wave9IDs[0] = wave9IDs[0] != -1 ? wave9IDs[0] : wave9.enemy_1;

                        wave9IDs[1] = rf.GetRandEnemy(wave9.random_enemy_2, rand);
                        wave9IDs[1] = wave9IDs[1] != -1 ? wave9IDs[1] : wave9.enemy_2;

                        wave9IDs[2] = rf.GetRandEnemy(wave9.random_enemy_3, rand);
                        wave9IDs[2] = wave9IDs[2] != -1 ? wave9IDs[2] : wave9.enemy_3;

                        wave9IDs[3] = rf.GetRandEnemy(wave9.random_enemy_4, rand);
                        wave9IDs[3] = wave9IDs[3] != -1 ? wave9IDs[3] : wave9.enemy_4;

                        wave9IDs[4] = rf.GetRandEnemy(wave9.random_enemy_5, rand);
                        wave9IDs[4] = wave9IDs[4] != -1 ? wave9IDs[4] : wave9.enemy_5;

                        wave9IDs[5] = rf.GetRandEnemy(wave9.random_enemy_6, rand);
                        wave9IDs[5] = wave9IDs[5] != -1 ? wave9IDs[5] : wave9.enemy_6;

                        dailyEnemyID.Add(wave9IDs);
                    }
                    if (daily.random_enemy_wave_10 != string.Empty && daily.random_enemy_wave_10 != null)
                    {
                        TotalSection = 10;

                        enemyWaveID[9] = rf.GetRandWave(daily.random_enemy_wave_10, rand);
                        TXTenemywave wave10 = EnemyWaveReader.GetInstance().GetTable(enemyWaveID[9]);

                        int[] wave10IDs = new int[6];
                        wave10IDs[0] = rf.GetRandEnemy(wave10.random_enemy_1, rand);
                        wave10IDs[0] = wave10IDs[0] != -1 ? wave10IDs[0] : wave10.enemy_1;

                        wave10IDs[1] = rf.GetRandEnemy(wave10.random_enemy_2, rand);
                        wave10IDs[1] = wave10IDs[1] != -1 ? wave10IDs[1] : wave10.enemy_2;

                        wave10IDs[2] = rf.GetRandEnemy(wave10.random_enemy_3, rand);
                        wave10IDs[2] = wave10IDs[2] != -1 ? wave10IDs[2] : wave10.enemy_3;

                        wave10IDs[3] = rf.GetRandEnemy(wave10.random_enemy_4, rand);
                        wave10IDs[3] = wave10IDs[3] != -1 ? wave10IDs[3] : wave10.enemy_4;

                        wave10IDs[4] = rf.GetRandEnemy(wave10.random_enemy_5, rand);
                        wave10IDs[4] = wave10IDs[4] != -1 ? wave10IDs[4] : wave10.enemy_5;

                        wave10IDs[5] = rf.GetRandEnemy(wave10.random_enemy_6, rand);
                        wave10IDs[5] = wave10IDs[5] != -1 ? wave10IDs[5] : wave10.enemy_6;

                        dailyEnemyID.Add(wave10IDs);

                    }
                    break;
                // Prop levels copy up to ten fixed wave ids. Each non-zero column sets its
                // `enemyWaveID` entry and raises `TotalSection` to that column's number.
                case (int)BattleType.PROP:
                    TXTlevelprop prop = LevelPropReader.GetInstance().GetTable(levelTypeID);
                    TotalSection = 1;
                    Section = 1;
                    if (prop.enemy_wave_1 != 0)
                    {
                        TotalSection = 1;
                        enemyWaveID[0] = prop.enemy_wave_1;
                    }
                    if (prop.enemy_wave_2 != 0)
                    {
                        TotalSection = 2;
                        enemyWaveID[1] = prop.enemy_wave_2;
                    }
                    if (prop.enemy_wave_3 != 0)
                    {
                        TotalSection = 3;
                        enemyWaveID[2] = prop.enemy_wave_3;
                    }
                    if (prop.enemy_wave_4 != 0)
                    {
                        TotalSection = 4;
                        enemyWaveID[3] = prop.enemy_wave_4;
                    }
                    if (prop.enemy_wave_5 != 0)
                    {
                        TotalSection = 5;
                        enemyWaveID[4] = prop.enemy_wave_5;
                    }
                    if (prop.enemy_wave_6 != 0)
                    {
                        TotalSection = 6;
                        enemyWaveID[5] = prop.enemy_wave_6;
                    }
                    if (prop.enemy_wave_7 != 0)
                    {
                        TotalSection = 7;
                        enemyWaveID[6] = prop.enemy_wave_7;
                    }
                    if (prop.enemy_wave_8 != 0)
                    {
                        TotalSection = 8;
                        enemyWaveID[7] = prop.enemy_wave_8;
                    }
                    if (prop.enemy_wave_9 != 0)
                    {
                        TotalSection = 9;
                        enemyWaveID[8] = prop.enemy_wave_9;
                    }
                    if (prop.enemy_wave_10 != 0)
                    {
                        TotalSection = 10;
                        enemyWaveID[9] = prop.enemy_wave_10;
                    }
                    break;

                // Activity levels use the same ten-column rule as prop levels, with their own
                // table.
                case (int)BattleType.ACTIVITY:
                    TXTlevelactivity act = LevelActivityReader.GetInstance().GetTable(levelTypeID);
                    TotalSection = 1;
                    Section = 1;
                    if (act.enemy_wave_1 != 0)
                    {
                        TotalSection = 1;
                        enemyWaveID[0] = act.enemy_wave_1;
                    }
                    if (act.enemy_wave_2 != 0)
                    {
                        TotalSection = 2;
                        enemyWaveID[1] = act.enemy_wave_2;
                    }
                    if (act.enemy_wave_3 != 0)
                    {
                        TotalSection = 3;
                        enemyWaveID[2] = act.enemy_wave_3;
                    }
                    if (act.enemy_wave_4 != 0)
                    {
                        TotalSection = 4;
                        enemyWaveID[3] = act.enemy_wave_4;
                    }
                    if (act.enemy_wave_5 != 0)
                    {
                        TotalSection = 5;
                        enemyWaveID[4] = act.enemy_wave_5;
                    }
                    if (act.enemy_wave_6 != 0)
                    {
                        TotalSection = 6;
                        enemyWaveID[5] = act.enemy_wave_6;
                    }
                    if (act.enemy_wave_7 != 0)
                    {
                        TotalSection = 7;
                        enemyWaveID[6] = act.enemy_wave_7;
                    }
                    if (act.enemy_wave_8 != 0)
                    {
                        TotalSection = 8;
                        enemyWaveID[7] = act.enemy_wave_8;
                    }
                    if (act.enemy_wave_9 != 0)
                    {
                        TotalSection = 9;
                        enemyWaveID[8] = act.enemy_wave_9;
                    }
                    if (act.enemy_wave_10 != 0)
                    {
                        TotalSection = 10;
                        enemyWaveID[9] = act.enemy_wave_10;
                    }
                    break;

                // Arena-type battles have a single section. The values set at the top of the
                // method already give `Section` and `TotalSection` of 1.
                case (int)BattleType.ARENA_JJC:
                case (int)BattleType.ARENA_PVP:
                case (int)BattleType.ARENADUEL:
                    break;
                // Dungeon battles are a single section. Their enemies come from `DungeonEnemies`,
                // not from wave ids.
                case (int)BattleType.DUNGEON:
                case (int)BattleType.DUNGEON_EVENT:
                    TotalSection = 1;
                    break;
                // SP levels use the same ten-column wave rule, with their own table.
                case (int)BattleType.SP:
                    TXTlevelsp sp = LevelSpReader.GetInstance().GetTable(levelTypeID);
                    TotalSection = 1;
                    Section = 1;
                    if (sp.enemy_wave_1 != 0)
                    {
                        TotalSection = 1;
                        enemyWaveID[0] = sp.enemy_wave_1;
                    }
                    if (sp.enemy_wave_2 != 0)
                    {
                        TotalSection = 2;
                        enemyWaveID[1] = sp.enemy_wave_2;
                    }
                    if (sp.enemy_wave_3 != 0)
                    {
                        TotalSection = 3;
                        enemyWaveID[2] = sp.enemy_wave_3;
                    }
                    if (sp.enemy_wave_4 != 0)
                    {
                        TotalSection = 4;
                        enemyWaveID[3] = sp.enemy_wave_4;
                    }
                    if (sp.enemy_wave_5 != 0)
                    {
                        TotalSection = 5;
                        enemyWaveID[4] = sp.enemy_wave_5;
                    }
                    if (sp.enemy_wave_6 != 0)
                    {
                        TotalSection = 6;
                        enemyWaveID[5] = sp.enemy_wave_6;
                    }
                    if (sp.enemy_wave_7 != 0)
                    {
                        TotalSection = 7;
                        enemyWaveID[6] = sp.enemy_wave_7;
                    }
                    if (sp.enemy_wave_8 != 0)
                    {
                        TotalSection = 8;
                        enemyWaveID[7] = sp.enemy_wave_8;
                    }
                    if (sp.enemy_wave_9 != 0)
                    {
                        TotalSection = 9;
                        enemyWaveID[8] = sp.enemy_wave_9;
                    }
                    if (sp.enemy_wave_10 != 0)
                    {
                        TotalSection = 10;
                        enemyWaveID[9] = sp.enemy_wave_10;
                    }
                    break;
                // Fiend levels store the first wave id as text. `int.Parse` throws
                // `FormatException` for empty or non-numeric text, and a parsed value of 0 leaves
                // the single default section.
                case (int)BattleType.FIEND:
                    TXTlevelfiend lf = LevelFiendReader.GetInstance().GetTable(levelTypeID);
                    if (int.Parse(lf.enemy_wave_1) != 0)
                    {
                        TotalSection = 1;
                        enemyWaveID[0] = int.Parse(lf.enemy_wave_1);
                    }
                    break;
                // Story-type levels are keyed by level id and difficulty and have at most three
                // wave columns.
                case (int)BattleType.LEVEL:
                case (int)BattleType.LEVEL_2:
                case (int)BattleType.LEVEL_3:
                case (int)BattleType.LEVEL_PLOT:
                case (int)BattleType.LEVEL_STORY:
                    TXTlevel level = LevelReader.GetInstance().GetTable(levelTypeID, difficult);
                    if (level.enemy_wave_1 != 0)
                    {
                        TotalSection = 1;
                        enemyWaveID[0] = level.enemy_wave_1;
                    }
                    if (level.enemy_wave_2 != 0)
                    {
                        TotalSection = 2;
                        enemyWaveID[1] = level.enemy_wave_2;
                    }
                    if (level.enemy_wave_3 != 0)
                    {
                        TotalSection = 3;
                        enemyWaveID[2] = level.enemy_wave_3;
                    }
                    break;
            }

            // Logs the final wave count after every case has run.
            battleLog = battleLog + "TotalSection:" + TotalSection + Environment.NewLine;
        }

        /// <summary>
        /// Prepares a new battle from `battleManagerData`. The steps are ordered: reset the log,
        /// quest bonus and default enemy ids; load the speed; link the skill manager and buff
        /// factory; seed `gRand`; compute sections; size `turnsNum` by `TotalSection`, which needs
        /// `SetLevelInfo` to have run first; load the weaken coefficient; and clear the character
        /// list. `InitAlliance` and `InitEnemy` rely on this state.
        /// </summary>
        public void Init()
        {
            battleLog = "";
            dailyEnemyID.Clear();

            this.buffSequenceID = 0;

            this.battleQuestBonus = new BattleQuestBonus(this, this.battleManagerData.LevelID);

            for (int i = 0; i < 6; i++)
            {
                // Gives every opposing slot a valid enemy table id before `GetEnemyArmy` runs,
                // using the table's first row.
                enemyID[i] = EnemyReader.GetInstance().GetFirstTable().id;
            }

            string battleSpeed = "";
            // Outside local test, the player's saved speed choice is read; an empty value keeps
            // the current `timeScaleId`.
            if (!LocalTestApp.GetInstance().localTest)
            {
                battleSpeed = g.save.SaveDataByKeyValue.GetStringWithPid("BattleSpeed");
            }
            if (battleSpeed != "")
            {
                // A non-numeric saved value would make `int.Parse` throw here.
                timeScaleId = int.Parse(battleSpeed);
            }

            // Five counters. `GetComboKillPoints` looks counter i up in the points table with key
            // i + 2, so the keys used are 2 to 6.
            this.comboKillNums = new int[5];


            //初始化战斗技能班长
            skillMgr.SetBattleManager(this);
            //初始化buff工厂
            BuffFactory.GetInstance().SetBattleManager(this);
            //注册系统，配合给内部代码提供随机数
            if (!LocalTestApp.GetInstance().localTest)
            {
                // All battle randomness comes from the seed in `battleManagerData`, so two runs
                // with the same seed and inputs draw the same `gRand` sequence.
                this.randomSeed = this.battleManagerData.RandomSeed;
            }
            else
            {
                this.randomSeed = LocalTestApp.GetInstance().random;
            }
            battleLog = battleLog + "随机种子:" + randomSeed + Environment.NewLine;

            // The seeded generator must exist before characters and skills draw from it.
            this.gRand = new GRandom(this.randomSeed);
            SetLevelInfo();

            //全局关卡区段初始化
            this.turnsNum = new int[TotalSection];

            // Needs `battleManagerData` and appends to `battleLog`, so it stays after the log is
            // reset.
            GetWeakenCoefficient();

            //存储角色列表
            this.charList.Clear();
        }

        /// <summary>
        /// Appends the six local characters to `charList`. It must follow `Init`, which empties the
        /// list, and come before `InitEnemy`, which keeps the first six entries and appends enemies
        /// after them.
        /// </summary>
        public void InitAlliance()
        {
            StartDeadNum = 0;

            //战位
            if (!LocalTestApp.GetInstance().localTest)
            {
                // Normal play takes the lineup from the server formation and owned character
                // records.
                GetSelfArmy();
            }
            else
            {
                // Local test writes all twelve slots, local and opposing, from test data through
                // `SetLocalArmy`.
                for (int i = 0; i < 12; i++)
                {
                    SetLocalArmy(i, LocalTestApp.GetInstance().testChars[i].charType);
                }
            }

            // Pool for random mode: every declared `CharacterType` except `Fafnir`. `None` is
            // included, so a random draw can leave a slot empty.
            List<CharacterType> allChars = new List<CharacterType>();

            foreach (CharacterType value in Enum.GetValues(typeof(CharacterType)))
            {
                if (value != CharacterType.Fafnir)
                {
                    allChars.Add(value);
                }
            }

            //创建角色列表
            for (int i = 0; i < 6; i++)
            {
                // Random mode overwrites both armies slot by slot inside the same loop, before the
                // local character for slot i is created.
                if (isRandomCharacters == true)
                {
                    //随机角色阵营
                    selfArmy[i] = allChars[UnityEngine.Random.Range(0, allChars.Count)];

                    enemyArmy[i] = allChars[UnityEngine.Random.Range(0, allChars.Count)];
                }

                #region 测试用临时
                // Local test with an active dungeon instance fills every slot on each side with
                // that instance's types. It repeats this on each of the six passes.
                if (LocalTestApp.GetInstance().localTest)
                {
                    DungeonInstance d = GameApp.GetInstance().GetDungeonInstance();
                    if (d != null)
                    {
                        for (int j = 0; j < 6; j++)
                        {
                            selfArmy[j] = d.playerType;
                        }
                        for (int j = 0; j < 6; j++)
                        {
                            enemyArmy[j] = d.currentEnemyType;
                        }
                    }
                }
                //测试用假数据
                if (LocalTestApp.GetInstance().localTest && pCharacter[i] == null)
                {
                    // Local test gives a missing local record a blank one with all four skill
                    // levels at 1, so character creation gets a record.
                    pCharacter[i] = new PCharacter();
                    pCharacter[i].skill1Lv = 1;
                    pCharacter[i].skill2Lv = 1;
                    pCharacter[i].skill3Lv = 1;
                    pCharacter[i].skill4Lv = 1;
                }
                #endregion
                Character charInChar = null;
                // The character for slot i is built from its type and record; `Add` places it at
                // index i because the list started empty.
                charInChar = CharacterFactory.GetInstance().CreateCharacter(selfArmy[i], pCharacter[i]);
                charList.Add(charInChar);

                // Level and `PosID` are set before `Init` is called on the character.
                charList[i].Level = selfArmyLevel[i];
                charList[i].PosID = i;
                // Only real characters are initialised. The six-man slot gets the extra true
                // argument, and all others use the four-argument form.
                if (charList[i].cType != CharacterType.None)
                {
                    if (i != battleManagerData.SixManIndex)
                    {
                        charList[i].Init(skillMgr, CharacterTableType.Character, true, battleManagerData.isArenaRep);
                    }
                    else
                    {
                        charList[i].Init(skillMgr, CharacterTableType.Character, true, battleManagerData.isArenaRep, true);
                    }

                    // In dungeons, HP and MP carried over from earlier battles replace the fresh
                    // values. This must come after `Init`, which sets the starting values.
                    if (battleManagerData.BattleType == (int)BattleType.DUNGEON_EVENT || battleManagerData.BattleType == (int)BattleType.DUNGEON)
                    {
                        HoldCharacterState(i, charList[i]);
                    }
                }


                // Empty slots are marked dead so turn order and target searches skip them, and
                // they are counted in `StartDeadNum`.
                if (charList[i].cType == CharacterType.None)
                {
                    charList[i].IsDead = true;
                    StartDeadNum++;
                }



                // Player-arena battles start every local character with MP set to 100.
                if (battleManagerData.BattleType == (int)BattleType.ARENA_JJC && charList[i].cType != CharacterType.None)
                {
                    //jjc
                    this.charList[i].cAttribute.MP = 100;
                }

            }

            // Dungeon buffs run after the loop, because the party-wide buffs iterate over all six
            // local slots, which must exist by then.
            if (battleManagerData.BattleType == (int)BattleType.DUNGEON_EVENT || battleManagerData.BattleType == (int)BattleType.DUNGEON)
            {
                UnityEngine.Debug.LogError("set dungeon buff."+ battleManagerData.dungeonBuff.Count);
                if (battleManagerData.dungeonBuff == null)
                    UnityEngine.Debug.LogError("buff is null.");

                SetDungeonBuff();
            }
        }

        /// <summary>
        /// Applies each stored dungeon buff to the local characters. A buff with a non-zero
        /// character id first resolves that id to a character type through the owned records, then
        /// to the first local slot holding that type, and is skipped when no slot matches.
        /// Percentage buffs use integer arithmetic, which truncates.
        /// </summary>
        private void SetDungeonBuff()
        {

            foreach (PDungeonBuf pbuff in battleManagerData.dungeonBuff.Values)
            {
                UnityEngine.Debug.LogError("**********************************************************************************buff type:" + pbuff.bufId + " charID:" + pbuff.bufCid);
                int charid = 0;
                // A character id of 0 marks a buff that names no single character; `charPos` then
                // stays -1.
                if (pbuff.bufCid != 0)
                {
                    charid = SearchCharacterInOwnCharacters(pbuff.bufCid).characterId;
                }
                int charPos = -1;
                if (pbuff.bufCid != 0)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        if ((int)charList[i].cType == charid)
                        {
                            charPos = i;
                            break;
                        }
                    }
                    // When the named character is not on the field, this buff is skipped and the
                    // next one in the dictionary is applied.
                    if (charPos == -1)
                        continue;
                }

                switch (pbuff.bufId)
                {
                    case (int)PDungeonBufType.DEF_HP:
                        // HP rises by `bufVal` percent of current HP, capped at `MaxHP`. For
                        // example, with HP 1200 and `bufVal` 25: 1200 + 1200 × 25 / 100 = 1500,
                        // which is then capped at `MaxHP`.
                        int hp = charList[charPos].cAttribute.HP + charList[charPos].cAttribute.HP * pbuff.bufVal / 100;
                        charList[charPos].cAttribute.HP = Math.Min(hp, charList[charPos].cAttribute.baseValue[CharAttrType.MaxHP]);
                        break;
                    case (int)PDungeonBufType.DEF_RES:
                        // Resistance gets a flat addition, not a percentage.
                        charList[charPos].cAttribute.baseValue[CharAttrType.Resistence] += pbuff.bufVal;
                        break;
                    case (int)PDungeonBufType.DEF_INT:
                        charList[charPos].cAttribute.baseValue[CharAttrType.Intelligent] += pbuff.bufVal;
                        break;
                    case (int)PDungeonBufType.DEF_MP:
                        // Same rule as the HP buff, applied to MP and capped by `MaxMP`.
                        int mp = charList[charPos].cAttribute.MP + charList[charPos].cAttribute.MP * pbuff.bufVal / 100;
                        charList[charPos].cAttribute.MP = Math.Min(mp, charList[charPos].cAttribute.baseValue[CharAttrType.MaxMP]);
                        break;
                    // Party-wide buffs change every non-empty local slot, whether or not the
                    // character is dead. Strength rises by a truncated percentage: for example,
                    // 999 × 15 / 100 = 149, giving 1148.
                    case (int)PDungeonBufType.FULL_HP:
                        for (int i = 0; i < 6; i++)
                        {
                            if (charList[i].cType == CharacterType.None)
                                continue;
                            charList[i].cAttribute.baseValue[CharAttrType.Strength] =
                            charList[i].cAttribute.baseValue[CharAttrType.Strength] + charList[i].cAttribute.baseValue[CharAttrType.Strength] * pbuff.bufVal / 100;
                        }
                        break;
                    case (int)PDungeonBufType.FULL_DEF:
                        for (int i = 0; i < 6; i++)
                        {
                            if (charList[i].cType == CharacterType.None)
                                continue;
                            charList[i].cAttribute.baseValue[CharAttrType.Defence] =
                            charList[i].cAttribute.baseValue[CharAttrType.Defence] + charList[i].cAttribute.baseValue[CharAttrType.Defence] * pbuff.bufVal / 100;
                        }
                        break;
                    case (int)PDungeonBufType.FULL_INT:
                        for (int i = 0; i < 6; i++)
                        {
                            if (charList[i].cType == CharacterType.None)
                                continue;
                            charList[i].cAttribute.baseValue[CharAttrType.Intelligent] =
                           charList[i].cAttribute.baseValue[CharAttrType.Intelligent] + charList[i].cAttribute.baseValue[CharAttrType.Intelligent] * pbuff.bufVal / 100;
                        }
                        break;
                    case (int)PDungeonBufType.FULL_RES:
                        for (int i = 0; i < 6; i++)
                        {
                            if (charList[i].cType == CharacterType.None)
                                continue;
                            charList[i].cAttribute.baseValue[CharAttrType.Resistence] =
                            charList[i].cAttribute.baseValue[CharAttrType.Resistence] + charList[i].cAttribute.baseValue[CharAttrType.Resistence] * pbuff.bufVal / 100;
                        }
                        break;
                    // Heals the current HP of every non-empty local slot by `bufVal` percent,
                    // capped at each character's `MaxHP`.
                    case (int)PDungeonBufType.FULL_HP_UP:
                        for (int i = 0; i < 6; i++)
                        {
                            if (charList[i].cType == CharacterType.None)
                                continue;
                            int hp2 = charList[i].cAttribute.HP + charList[i].cAttribute.HP * pbuff.bufVal / 100;
                            charList[i].cAttribute.HP = Math.Min(hp2, charList[i].cAttribute.baseValue[CharAttrType.MaxHP]);
                        }
                        break;
                    // Party-wide speed raise by a truncated percentage of base speed.
                    case (int)PDungeonBufType.FULL_SPD:
                        for (int i = 0; i < 6; i++)
                        {
                            if (charList[i].cType == CharacterType.None)
                                continue;
                            charList[i].cAttribute.baseValue[CharAttrType.Speed] =
                            charList[i].cAttribute.baseValue[CharAttrType.Speed] + charList[i].cAttribute.baseValue[CharAttrType.Speed] * pbuff.bufVal / 100;
                        }
                        break;
                }
            }





        }

        /// <summary>
        /// Restores a local character's HP and MP from the stored dungeon record whose id matches
        /// `ArmyId[i]`. Stored values are in ten-thousandths of the maximum: with `MaxHP` 2000 and
        /// `hpPct` 2500, HP becomes 2000 × 2500 / 10000 = 500. A result of 0 or less marks the
        /// character dead. The `fix64` math keeps the calculation deterministic, and the cast
        /// truncates.
        /// </summary>
        private void HoldCharacterState(int i, Character ch)
        {
            foreach (PDungeonCharacter p in battleManagerData.DungeonCharacters.Values())
            {
                // A record with `mpPct` of -1 is passed over, so any later record with the same id
                // is used instead.
                if (p.mpPct == -1)
                {
                    continue;
                }
                else if (ArmyId[i] == p.id)
                {
                    // The maximum is read through `charList[i]`, while the result is written to
                    // `ch`; these are the same character when called from `InitAlliance`.
                    fix64 hp = (fix64)charList[i].cAttribute.baseValue[CharAttrType.MaxHP] * (fix64)p.hpPct / (fix64)10000;
                    ch.cAttribute.HP = (int)(long)hp;
                    if (ch.cAttribute.HP <= 0)
                    {
                        ch.IsDead = true;
                    }
                    fix64 mp = (fix64)charList[i].cAttribute.baseValue[CharAttrType.MaxMP] * (fix64)p.mpPct / (fix64)10000;
                    ch.cAttribute.MP = (int)(long)mp;
                    break;
                }
            }
        }

        /// <summary>
        /// 保存副本人物血量
        /// </summary>
        public void SaveCharactersState()
        {
            // Writes current HP and MP of each local slot back into `DungeonCharacters` as
            // ten-thousandths of the maximum. For example, HP 500 of `MaxHP` 2000 is stored as
            // 2500. The matching record is replaced by a new one, not edited in place.
            for (int i = 0; i < ArmyId.Length; i++)
            {
                foreach (PDungeonCharacter p in battleManagerData.DungeonCharacters.Values())
                {
                    if (ArmyId[i] == p.id)
                    {
                        PDungeonCharacter pdc = new PDungeonCharacter();
                        pdc.id = (int)ArmyId[i];
                        fix64 hpPct = (fix64)charList[i].cAttribute.HP * (fix64)10000 / (fix64)charList[i].cAttribute.baseValue[CharAttrType.MaxHP];
                        pdc.hpPct = (int)(long)hpPct;
                        fix64 mpPct = (fix64)charList[i].cAttribute.MP * (fix64)10000 / (fix64)charList[i].cAttribute.baseValue[CharAttrType.MaxMP];
                        pdc.mpPct = (int)(long)mpPct;
                        // The collection is changed here, and the `break` right after leaves the
                        // enumeration before it continues over the changed collection.
                        battleManagerData.DungeonCharacters.Remove(p);
                        battleManagerData.DungeonCharacters.Add(pdc);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Opposing-side counterpart of `HoldCharacterState`. It matches a dungeon enemy by
        /// position, where slot i corresponds to position i - 6, and uses the same ten-thousandths
        /// scaling and the same dead-at-zero rule.
        /// </summary>
        public void HoldDungeonEnemyState(int i, Character ch)
        {

            foreach (PDungeonEnemy p in battleManagerData.DungeonEnemies)
            {
                if (p.mpPct == -1)
                {
                    continue;
                }
                else if (p.position == i - 6)
                {
                    fix64 hp = (fix64)charList[i].cAttribute.baseValue[CharAttrType.MaxHP] * (fix64)p.hpPct / (fix64)10000;
                    ch.cAttribute.HP = (int)(long)hp;
                    if (ch.cAttribute.HP <= 0)
                    {
                        ch.IsDead = true;
                    }
                    fix64 mp = (fix64)charList[i].cAttribute.baseValue[CharAttrType.MaxMP] * (fix64)p.mpPct / (fix64)10000;
                    ch.cAttribute.MP = (int)(long)mp;
                    break;
                }
            }
        }

        /// <summary>
        /// 保存副本敌人的状态
        /// </summary>
        public void SaveDungeonEnemyState()
        {
            // Stores the current HP and MP of each opposing slot into its dungeon enemy entry,
            // updating the entry in place. The slot's position is i - 6, and values are in
            // ten-thousandths of the maximum.
            List<PDungeonEnemy> dungeonEnemies = battleManagerData.DungeonEnemies;

            for (int i = 6; i < charList.Count; i++)
            {
                for (int j = 0; j < dungeonEnemies.Count; j++)
                {
                    if (dungeonEnemies[j].position == i - 6)
                    {
                        fix64 hp1 = (fix64)charList[i].cAttribute.HP * (fix64)10000 / (fix64)charList[i].cAttribute.baseValue[CharAttrType.MaxHP];
                        dungeonEnemies[j].hpPct = (int)(long)hp1;
                        fix64 mp1 = (fix64)charList[i].cAttribute.MP * (fix64)10000 / (fix64)charList[i].cAttribute.baseValue[CharAttrType.MaxMP];
                        dungeonEnemies[j].mpPct = (int)(long)mp1;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the fiend's current HP and MP into shared data so the next fiend battle can
        /// resume from them. It relies on `fiendPos` having been set by `InitEnemy`.
        /// </summary>
        public void SaveFiendState()
        {

            battleManagerData.fiendHp = charList[fiendPos].cAttribute.HP;
            battleManagerData.fiendMp = charList[fiendPos].cAttribute.MP;
        }

        /// <summary>
        /// Builds the opposing characters for the current wave. The opposing lineup is taken from
        /// data unless local test runs without level text. A fresh game player is created, the list
        /// is trimmed back to the six local characters, and six enemies are then appended and
        /// initialised for the battle type. Calling it again after `NextSection` replaces the
        /// previous wave's enemies while the local characters keep their state.
        /// </summary>
        public void InitEnemy()
        {
            if (!LocalTestApp.GetInstance().localTest || LocalTestApp.GetInstance().isLoadLevelTxt)
            {
                GetEnemyArmy();
            }
            //敌方阵位
            this.GPlayer = new GamePlayer();
            this.GPlayer.Init(this);



            // Removing everything past index 5 makes each appended enemy land at index i, so
            // `charList[i]` below is the character just created.
            while (charList.Count > 6)
            {
                charList.RemoveAt(charList.Count - 1);
            }

            //创建角色列表
            for (int i = 6; i < 12; i++)
            {
                Character charInChar = null;
                // Enemies are created from their type alone; those that need a record get one
                // assigned below before their `Init`.
                charInChar = CharacterFactory.GetInstance().CreateCharacter(enemyArmy[i - 6]);
                charList.Add(charInChar);
                charList[i].PosID = i;

                // Local test without level text takes levels from test data; otherwise the level
                // comes from `GetEnemyArmy`.
                if (LocalTestApp.GetInstance().localTest && !LocalTestApp.GetInstance().isLoadLevelTxt)
                {
                    charList[i].Level = LocalTestApp.GetInstance().testChars[i].pChar.lv;
                }
                else
                {
                    charList[i].Level = enemyArmyLevel[i - 6];
                }
                if (charList[i].cType != CharacterType.None)
                {
                    if (enemyLeaderIndex == 0)
                    {
                        enemyLeaderIndex = i;
                    }
                    charInChar.enemyID = enemyID[i - 6];
                    // Types whose enemies are real or dungeon characters are initialised from
                    // per-slot records with the character table. No weakening is applied to them.
                    if (battleManagerData.BattleType == (int)BattleType.TOURNAMENT || battleManagerData.BattleType == (int)BattleType.ARENADUEL || battleManagerData.BattleType == (int)BattleType.DUNGEON || battleManagerData.BattleType == (int)BattleType.DUNGEON_EVENT || battleManagerData.BattleType == (int)BattleType.ARENA_JJC)
                    {
                        charInChar.pCharacter = enemyPChar[i - 6];
                        charList[i].Init(skillMgr, CharacterTableType.Character, false, battleManagerData.isArenaRep);
                        if (battleManagerData.BattleType == (int)BattleType.DUNGEON)
                        {
                            // Dungeon enemies are first scaled by the dungeon level's HP and
                            // attack/defence rates, then carried-over HP and MP are applied. The
                            // percentages therefore apply to the scaled maximums.
                            TXTdungeonlevel dl = DungeonLevelReader.GetInstance().GetTable(battleManagerData.dungeonLv, battleManagerData.LevelID);
                            charList[i].cAttribute.dungeonEnemyAbilityUp(dl.hp_rate,dl.atkdef_rate);
                            HoldDungeonEnemyState(i, charList[i]);
                        }

                        if(battleManagerData.BattleType== (int)BattleType.DUNGEON_EVENT)
                        {
                            TXTdungeonlevel_event dl_event = DungeonEventLevelReader.GetInstance().GetTable(battleManagerData.dungeonLv, battleManagerData.LevelID);
                            charList[i].cAttribute.dungeonEnemyAbilityUp(dl_event.hp_rate, dl_event.atkdef_rate);
                            HoldDungeonEnemyState(i, charList[i]);
                        }
                    }
                    else if (battleManagerData.BattleType == (int)BattleType.CHALLENGE)
                    {
                        charInChar.pCharacter = enemyPChar[i - 6];
                        // Challenge enemies use the challenge table, with a per-slot random value
                        // and a shared standard battle point.
                        charList[i].Init(skillMgr, CharacterTableType.Challenge, battleManagerData.challengeRandomValue[i - 6], battleManagerData.challengeStandardBattlePoint);
                    }
                    else
                    {
                        // All remaining types build enemies from the enemy table and then weaken
                        // them by `weakenCoefficient`.
                        charList[i].Init(skillMgr, CharacterTableType.Enemy, false, battleManagerData.isArenaRep);
                        charList[i].cAttribute.WeakenAttribute(weakenCoefficient);

                        if (battleManagerData.BattleType == (int)BattleType.FIEND)
                        {
                            // A stored fiend HP of -1 means there is no carried-over state, so the
                            // fresh values are kept.
                            if (battleManagerData.fiendHp != -1)
                            {

                                charList[i].cAttribute.HP = battleManagerData.fiendHp;
                                charList[i].cAttribute.MP = battleManagerData.fiendMp;
                            }
                            fiendPos = i;
                        }
                    }
                }
                if (charList[i].cType == CharacterType.None)
                {
                    charList[i].IsDead = true;
                }
            }

            // In player-arena battles, every real opposing character is overwritten with fixed HP,
            // MP and combat values after initialisation, replacing whatever `Init` produced.
            if (battleManagerData.BattleType == (int)BattleType.ARENA_JJC)
            {
                for (int i = 6; i < 12; i++)
                {
                    if (charList[i].cType != CharacterType.None)
                    {
                        this.charList[i].cAttribute.MP = 90;
                        this.charList[i].cAttribute.HP = 999999;

                        this.charList[i].cAttribute.baseValue[CharAttrType.Intelligent] = 2000;
                        this.charList[i].cAttribute.baseValue[CharAttrType.Strength] = 2000;
                        this.charList[i].cAttribute.baseValue[CharAttrType.AttackerPhysicalDamageAdded] = 5000;
                        this.charList[i].cAttribute.baseValue[CharAttrType.AttackerMagicDamageAdded] = 5000;
                        this.charList[i].cAttribute.baseValue[CharAttrType.Speed] = 100;

                    }
                }

            }

            battleLog += Environment.NewLine;
            // Logs the wave number and then, for every non-empty slot on both sides, its level,
            // stats, HP and MP. Local characters therefore appear again in each wave's log.
            battleLog = battleLog + "第" + this.Section + "波" + Environment.NewLine;
            for (int i = 0; i < charList.Count; i++)
            {
                if (charList[i].cType != CharacterType.None)
                {
                    Character test = this.charList[i];
                    battleLog = battleLog + "位置:" + i + " 名字:" + LocalizationManager.GetInstance().GetString(test.Name) + " 等级:" + test.Level + " 觉醒:" + test.pCharacter.plus + Environment.NewLine;
                    battleLog = battleLog + "物攻:" + test.cAttribute.baseValue[CharAttrType.Strength] + Environment.NewLine;
                    battleLog = battleLog + "物防:" + test.cAttribute.baseValue[CharAttrType.Defence] + Environment.NewLine;
                    battleLog = battleLog + "魔攻:" + test.cAttribute.baseValue[CharAttrType.Intelligent] + Environment.NewLine;
                    battleLog = battleLog + "魔防:" + test.cAttribute.baseValue[CharAttrType.Resistence] + Environment.NewLine;
                    battleLog = battleLog + "速度:" + test.cAttribute.baseValue[CharAttrType.Speed] + Environment.NewLine;
                    battleLog = battleLog + "闪避:" + test.cAttribute.baseValue[CharAttrType.DodgePlus] + Environment.NewLine;
                    battleLog = battleLog + "命中:" + test.cAttribute.baseValue[CharAttrType.AccuracyPlus] + Environment.NewLine;
                    battleLog = battleLog + "暴击率:" + test.cAttribute.baseValue[CharAttrType.CriticalRatePlus] + Environment.NewLine;
                    battleLog = battleLog + "暴击伤害:" + test.cAttribute.baseValue[CharAttrType.CriticalDamagePlus] + Environment.NewLine;
                    battleLog = battleLog + "恢复系数:" + test.cAttribute.baseValue[CharAttrType.RecoveryFactor] + Environment.NewLine;
                    battleLog = battleLog + "HP:" + test.cAttribute.HP + "/" + test.cAttribute.value[CharAttrType.MaxHP] + Environment.NewLine;
                    battleLog = battleLog + "MP:" + test.cAttribute.MP + "/" + test.cAttribute.value[CharAttrType.MaxMP] + Environment.NewLine;
                    battleLog = battleLog + Environment.NewLine;
                }
            }

        }

        /// <summary>
        /// Reads the weaken coefficient for this battle and logs it. `InitEnemy` applies it only to
        /// enemies built from the enemy table.
        /// </summary>
        private void GetWeakenCoefficient()
        {
            weakenCoefficient = battleManagerData.WeakenCoefficient;
            battleLog = battleLog + "weakenCoefficient:" + weakenCoefficient + Environment.NewLine;
        }

        /// <summary>
        /// Replaces the character in `posID` with a new one of the given type. The previous
        /// character is marked dead before being dropped. The new character uses the character
        /// table on both sides, with `isSelf` true for slots 0–5.
        /// </summary>
        public Character RaiseNewCharacter(int charTypeID, int posID)
        {
            if (GetCharacterList()[posID] != null)
            {
                GetCharacterList()[posID].IsDead = true;
            }

            Character charInChar = null;
            charInChar = CharacterFactory.GetInstance().CreateCharacter((CharacterType)charTypeID);
            GetCharacterList()[posID] = charInChar;

            bool isSelf = false;
            if (posID < 6)
            {
                isSelf = true;
            }

            charInChar.Init(skillMgr, CharacterTableType.Character, isSelf, battleManagerData.isArenaRep);

            return charInChar;
        }

        //通过ID号获取Character对象
        public Character GetCharacter(int id)
        {
            // The index is the slot number, 0–11; a value outside the current list throws
            // `ArgumentOutOfRangeException`.
            return charList[id];
        }

        /// <summary>
        /// Queues a character to act next. `GetNextMove` clears the queued slot the first time it
        /// reads it.
        /// </summary>
        public void SetExtraNextMove(int posID)
        {
            this.extraNextMovePosID = posID;
        }

        /// <summary>
        /// Picks who acts next. A queued extra move wins if that character is alive; the queue is
        /// cleared even when the character is dead. Otherwise the living character that has not yet
        /// moved with the highest speed is chosen and marked as moved. Null means everyone has
        /// acted.
        /// </summary>
        public Character GetNextMove()
        {
            if (this.extraNextMovePosID != -1)
            {
                Character theCh = GetCharacter(this.extraNextMovePosID);
                this.extraNextMovePosID = -1;
                if (!theCh.IsDead)
                {
                    return theCh;
                }
            }

            // Every living character, moved or not, has its buff-driven attribute changes applied
            // before speeds are compared.
            int maxSpeed = -1;
            Character moveCharacter = null;
            foreach (Character ch in charList)
            {
                if (!ch.IsDead)
                {
                    ch.DoAttributeChangeByBuff();

                    if (ch.movedThisTurn == false)
                    {
                        int chSpeed = ch.cAttribute.value[CharAttrType.Speed];
                        // First-hand characters get 100000 added to their speed, which puts them
                        // ahead of others as long as ordinary speeds stay below that margin.
                        if (ch.cAttribute.IsFirstHand == true)
                        {
                            //有先手
                            chSpeed += 100000;
                        }
                        // Strict greater-than keeps the earlier index on ties. For example, local
                        // slot 2 and opposing slot 7 both at speed 120 gives slot 2 the move.
                        if (chSpeed > maxSpeed)
                        {
                            maxSpeed = chSpeed;
                            moveCharacter = ch;
                        }
                    }

                }
            }
            if (moveCharacter != null)
            {
                moveCharacter.movedThisTurn = true;
            }
            return moveCharacter;
        }

        /// <summary>
        /// True when no living character is still waiting to move this turn; dead characters are
        /// ignored.
        /// </summary>
        public bool IsLastMove()
        {
            foreach (Character ch in charList)
            {
                if (ch.movedThisTurn == false && !ch.IsDead)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Clears the moved flag on every character, dead ones included, so the next turn starts
        /// fresh.
        /// </summary>
        public void ResetMove()
        {
            foreach (Character ch in charList)
            {
                ch.movedThisTurn = false;
            }
        }

        /// <summary>
        /// 获取左右邻位角色存活状态（用于C000的技能4）
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<Character> GetLeftRightAlliesList(int id)
        {
            // Slots form rows of three, so `id % 3` gives the column. Column 0 returns only the
            // slot to its right and column 2 only the slot to its left; the middle column returns
            // both. For example, id 4 checks slots 3 and 5. Only the dead flag is checked, so
            // stoned neighbours are included.
            List<Character> AlliesList = new List<Character>();

            if (id % 3 == 0)
            {
                Character aliver = skillMgr.GetBattleManager().GetCharacter(id + 1);

                if (!aliver.IsDead)
                {
                    AlliesList.Add(aliver);
                }
            }
            else if (id % 3 == 1)
            {
                Character aliverLeft = skillMgr.GetBattleManager().GetCharacter(id - 1);
                Character aliverRight = skillMgr.GetBattleManager().GetCharacter(id + 1);

                if (!aliverLeft.IsDead)
                {
                    AlliesList.Add(aliverLeft);
                }
                if (!aliverRight.IsDead)
                {
                    AlliesList.Add(aliverRight);
                }
            }
            else if (id % 3 == 2)
            {
                Character aliver = skillMgr.GetBattleManager().GetCharacter(id - 1);

                if (!aliver.IsDead)
                {
                    AlliesList.Add(aliver);
                }
            }

            return AlliesList;
        }

        /// <summary>
        /// 获取最低血量比例指定值
        /// </summary>
        /// <param name="charID">引用技能角色id</param>
        /// <returns></returns>
        public Character GetMinHPRatioAlly(int charID)
        {
            // Finds the living ally with the lowest HP-to-max ratio on the side of `charID`. A
            // ratio of exactly 0 is treated as "not yet set", so the next living ally replaces it.
            // Ties keep the earlier slot. For example, ratios 0.5 in slot 1 and 0.3 in slot 4
            // return slot 4. When the whole side is dead, slot 0 is returned.
            int camp = charID / 6;

            //最小比例
            fix64 tempHpRatio = 0;

            //初始选择的角色位置
            int charPosId = 0;

            for (int i = camp * 6; i < camp * 6 + 6; i++)
            {
                Character aliver = charList[i];
                if (aliver.IsDead)
                {
                    continue;
                }

                if (tempHpRatio == 0)
                {
                    tempHpRatio = (fix64)aliver.cAttribute.HP / (fix64)aliver.cAttribute.value[CharAttrType.MaxHP];
                    charPosId = i;
                    continue;
                }
                else
                {
                    fix64 hpRatio = (fix64)aliver.cAttribute.HP / (fix64)aliver.cAttribute.value[CharAttrType.MaxHP];
                    if (hpRatio < tempHpRatio)
                    {
                        tempHpRatio = hpRatio;
                        charPosId = i;
                    }
                }
            }

            return (charList[charPosId]);
        }

        /// <summary>
        /// Same search as `GetMinHPRatioAlly`, but stoned allies are skipped as well. It has the
        /// same zero-ratio and all-skipped behaviour, returning slot 0 when no ally qualifies.
        /// </summary>
        public Character GetMinHPRatioAndNoStoneAlly(int charID)
        {
            int camp = charID / 6;

            fix64 tempHpRatio = 0;

            int charPosId = 0;

            for (int i = camp * 6; i < camp * 6 + 6; i++)
            {
                Character aliver = charList[i];
                if (aliver.IsDead)
                {
                    continue;
                }

                if (aliver.HasBuff(BuffType.Stone))
                {
                    continue;
                }

                if (tempHpRatio == 0)
                {
                    tempHpRatio = (fix64)aliver.cAttribute.HP / (fix64)aliver.cAttribute.value[CharAttrType.MaxHP];
                    charPosId = i;
                    continue;
                }
                else
                {
                    fix64 hpRatio = (fix64)aliver.cAttribute.HP / (fix64)aliver.cAttribute.value[CharAttrType.MaxHP];
                    if (hpRatio < tempHpRatio)
                    {
                        tempHpRatio = hpRatio;
                        charPosId = i;
                    }
                }

            }

            return (charList[charPosId]);
        }

        /// <summary>
        /// 获取敌方后排随机存活角色
        /// </summary>
        /// <param name="charID">引用技能角色id</param>
        /// <returns></returns>
        public Character GetRandomEnemyInBackRow(int charID)
        {
            // Picks a random target from the opposing back row: slots 9–11 when the caller is
            // local, 3–5 otherwise. Characters that are dead or stoned are skipped. If none
            // qualifies, the opposing front row (6–8 or 0–2) is tried. The choice draws from
            // `gRand` and so follows the battle seed. It returns null when neither row has a
            // target.
            List<int> livingCharID = new List<int>();

            int startPosID = charID < 6 ? 9 : 3;

            int deadNumInEnemyBack = 0;

            for (int i = startPosID; i < startPosID + 3; i++)
            {
                Character aliver = GetCharacter(i);
                if (aliver.IsDeadOrStone())
                {
                    continue;
                }
                else
                {
                    livingCharID.Add(i);
                    // The counter counts the back-row characters added, and a count of 0 is what
                    // switches the search to the front row.
                    deadNumInEnemyBack++;
                }
            }

            if (deadNumInEnemyBack == 0)
            {
                startPosID = charID < 6 ? 6 : 0;
                for (int i = startPosID; i < startPosID + 3; i++)
                {
                    Character aliver = GetCharacter(i);
                    if (!aliver.IsDeadOrStone())
                    {
                        livingCharID.Add(i);
                    }
                }
            }

            if (livingCharID.Count > 0)
            {
                GRandom chooseRandom = GetRandomG();
                int charIndex = chooseRandom.nextInt(0, livingCharID.Count);
                return GetCharacter(livingCharID[charIndex]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取血量最低的敌方角色
        /// </summary>
        /// <param name="charID"></param>
        /// <returns></returns>
        public Character GetMinHPEnemy(int charID)
        {
            // `1 - charID / 6` selects the other side. For example, `charID` 3 gives side 1, slots
            // 6–11. The lowest absolute HP among living characters wins, ties keep the earlier
            // slot, and the result is null when all are dead.
            int camp = 1 - charID / 6;

            int minHP = -1;

            int charPosId = -1;

            for (int i = camp * 6; i < camp * 6 + 6; i++)
            {
                Character aliver = charList[i];
                if (aliver.IsDead)
                {
                    continue;
                }
                if (minHP == -1)
                {
                    minHP = aliver.cAttribute.HP;
                    charPosId = i;
                }
                else if (aliver.cAttribute.HP < minHP)
                {
                    minHP = aliver.cAttribute.HP;
                    charPosId = i;
                }

            }
            if (charPosId != -1)
            {
                return (charList[charPosId]);
            }
            return null;
        }

        /// <summary>
        /// Moves to the next wave and returns true, or logs the win and returns false when the
        /// final wave is done. The caller is expected to call `InitEnemy` afterwards for the new
        /// `Section`.
        /// </summary>
        public bool NextSection()
        {
            if (Section == TotalSection)
            {
                battleLog = battleLog + "完成最后一波次，胜利！" + Environment.NewLine;
                return false;
            }
            Section += 1;
            return true;
        }

        //获取角色列表
        public List<Character> GetCharacterList()
        {
            // Returns the live list itself, so changes made by callers act directly on battle
            // state.
            return this.charList;
        }

        /// <summary>
        /// Accepts only six-entry arrays. The array is stored by reference, so later changes by the
        /// caller change the lineup.
        /// </summary>
        public bool SetSelfArmy(CharacterType[] selfArmy)
        {
            if (selfArmy.Length != 6)
            {
                return false;
            }
            else
            {
                this.selfArmy = selfArmy;
                return true;
            }
        }

        /// <summary>
        /// Same rule as `SetSelfArmy`, applied to the opposing lineup.
        /// </summary>
        public bool SetEnemyArmy(CharacterType[] enemyArmy)
        {
            if (enemyArmy.Length != 6)
            {
                return false;
            }
            else
            {
                this.enemyArmy = enemyArmy;
                return true;
            }
        }

        /// <summary>
        /// True when every listed slot is dead; stoned characters count as alive, and an empty
        /// array returns true.
        /// </summary>
        public bool IsAnyRowAllDead(int[] AnyRow)
        {
            foreach (int id in AnyRow)
            {
                Character ch = this.GetCharacter(id);
                if (ch.IsDead == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 检查敌方前排是否都是阵亡或石化状态
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool IsAnyFrontRowAllDead(int index)
        {
            for (int i = index; i < index + 3; i++)
            {
                Character ch = this.GetCharacter(i);

                if (!ch.IsDeadOrStone())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 计算当前回合数得分加成
        /// </summary>
        /// <returns></returns>
        public int GetDungeonTurnNumPointsRate()
        {
            // Sums the turns used across all sections and caps the total at 30 before the table
            // lookup. For example, turns {12, 25} give 37, which is looked up as 30.
            int allTurnNums = 0;
            foreach (int temp in turnsNum)
            {
                allTurnNums += temp;
            }
            if (allTurnNums >= 30)
            {
                allTurnNums = 30;
            }
            Console.WriteLine("allTurnNums:" +allTurnNums);
            TXTdungeonpointsrate data = DungeonPointsRateReader.GetInstance().GetTable((int)DParameterType.TURN, allTurnNums);
            int turnNumsPointsRate = data.rate;
            return turnNumsPointsRate;
        }

        /// <summary>
        /// Counts dead local slots minus those that started empty. Characters who begin a dungeon
        /// battle at 0 HP are marked dead in `HoldCharacterState` but are not in `StartDeadNum`, so
        /// they count here.
        /// </summary>
        public int GetDeadNum()
        {
            int deadNum = 0;
            for (int i = 0; i < 6; i++)
            {
                if (this.GetCharacter(i).IsDead)
                {
                    deadNum += 1;
                }
            }
            deadNum -= StartDeadNum;
            return deadNum;
        }

        /// <summary>
        /// 计算死亡角色数得分加成
        /// </summary>
        /// <returns></returns>
        public int GetDungeonDeadNumPointsRate()
        {
            // Deaths above 2 share the table row for 2, so for example 4 deaths give the same rate
            // as 2.
            int deadNum = GetDeadNum();
            if (deadNum >= 2)
            {
                deadNum = 2;
            }
            TXTdungeonpointsrate data = DungeonPointsRateReader.GetInstance().GetTable((int)DParameterType.DEAD, deadNum);
            int deadNumRate = data.rate;
            return deadNumRate;
        }

        /// <summary>
        /// 计算连续击杀得分加成
        /// </summary>
        /// <returns></returns>
        public int GetComboKillPoints()
        {
            // Each combo counter i is multiplied by the points stored under key i + 2. For
            // example, counts {3, 1, 0, 0, 0} give 3 × points(2) + 1 × points(3).
            int comboKillPoints = 0;
            for (int i = 0; i < comboKillNums.Length; i++)
            {
                comboKillPoints += DungeonPointsBattleReader.GetInstance().GetTable((int)DPointsType.COMBO_KILL, i + 2).points * this.comboKillNums[i];
            }
            return comboKillPoints;
        }

        /// <summary>
        /// Clears the acted flag for living characters at the start of a turn. Dead characters keep
        /// theirs. This flag is separate from the moved flag that `ResetMove` clears.
        /// </summary>
        public void SetAllNotActWhenTurnStarts()
        {
            foreach (Character ch in charList)
            {
                if (ch.IsDead)
                {
                    continue;
                }
                else
                {
                    ch.cAttribute.alreadyActThisTurn = false;
                }
            }
        }
    }
}
