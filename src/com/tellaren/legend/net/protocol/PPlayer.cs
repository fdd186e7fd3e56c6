/*
 * Holds one player's state as a record of numbered, optionally present fields and moves it between
 * objects and a GByteBuf. Each property setter records its field id with mark. read, write,
 * Replace1, Replace2 and Remove1 each walk the ids in ascending order and act only on ids for
 * which isMark is true, so the set of marks decides what is serialized, copied or merged. read
 * fills fields after readStamps, write emits them after writeStamps, and copyfrom chains the two.
 * Replace2 merges a partial update into existing lists, sets, maps and nested objects, and reports
 * appended elements through callbacks kept in delegateFunctions.
 */
using com.tellaren.legend.net.protocol;
using g.net;
using g.utils;
using System.Collections.Generic;
namespace com.tellaren.legend.net.protocol
{
    /// <summary>
    /// Field ids run from 1 to 55 with gaps: 12, 19 and 38 are never marked here. Each id is
    /// repeated by hand in the setter, the Has method, read, write, Replace1, Replace2 and, for the
    /// object lists, Remove1 and the delegate key. If one of those copies is changed, data is read
    /// into, written from or merged into the wrong field.
    /// </summary>
    public class PPlayer : GProtocolClass
    {
        /// <summary>
        /// Holds callbacks keyed by field id. Values are stored as object and cast back to the
        /// matching OnInsert delegate type inside Replace2, so a key must only ever hold the
        /// delegate type declared for that id. A value of the wrong type is only caught when it is
        /// used: the cast throws InvalidCastException during a merge. At most one callback per id
        /// is kept, and registering again overwrites the earlier one instead of chaining it. The
        /// dictionary is public, so entries can also be written directly without going through the
        /// typed Add...Delegate methods.
        /// </summary>
        public Dictionary<int,object> delegateFunctions = new Dictionary<int, object>();
        public PPlayer()
        {
        }
        /// <summary>
        /// True once field 1 has been marked. The pattern is the same for every Has method in this
        /// class. The setter marks unconditionally, even when null is assigned, so true does not
        /// guarantee that a reference-typed value is non-null.
        /// </summary>
        public bool HasPid()
        {
            return isMark(1);
        }
        /// <summary>
        /// pid is the only field that GetHashCode and Equals read, so two players with the same pid
        /// bytes count as equal whatever their other fields hold. The array is held by reference,
        /// so changing its bytes after the player has been placed in a hashed collection changes
        /// its hash.
        /// </summary>
        private sbyte[] _pid;
        public sbyte[] pid
        {
            get { return _pid; }
            // Every setter here stores the value first and then marks its field id. The mark is
            // what makes the value visible to write, Replace1, Replace2 and copyfrom. Assigning
            // the backing field directly would keep the value but leave it unmarked, so it would
            // be skipped silently.
            set
            {
                _pid = value;
                mark(1);
            }
        }

        /// <summary>
        /// Registers the single callback that Replace2 calls after merging field 2 into an existing
        /// items list. The ContainsKey branch and the indexer branch end in the same state, so a
        /// second call replaces the first callback. The callback is not called when this.items was
        /// null before the merge, because in that case the incoming list is adopted whole.
        /// </summary>
        public void AddItemsDelegate(OnInsertItems dfunc)
        {
            if(!this.delegateFunctions.ContainsKey(2))
            {
                this.delegateFunctions.Add (2, dfunc);
            }
            else
            {
                this.delegateFunctions [2] = dfunc;
            }
        }
        /// <summary>
        /// Receives only the elements that Replace2 appended, not those merged into matching
        /// entries. The list is empty when every incoming element matched one already present.
        /// </summary>
        public delegate void OnInsertItems(List<PItem> value);
        public bool HasItems()
        {
            return isMark(2);
        }
        private List<PItem> _items;
        /// <summary>
        /// Entries may be null, because read adds a null slot for each element whose null check
        /// succeeds. Replace2 and Remove1 find entries with List.IndexOf, which compares using the
        /// element type's Equals.
        /// </summary>
        public List<PItem> items
        {
            get { return _items; }
            set
            {
                _items = value;
                mark(2);
            }
        }
        public bool HasGameCoin()
        {
            return isMark(3);
        }
        private int _gameCoin;
        /// <summary>
        /// On the wire this int comes after a one-byte width selector that read decodes.
        /// friendshipPoint, exp, iron, the scores, the currencies and the other int counters use
        /// the same scheme.
        /// </summary>
        public int gameCoin
        {
            get { return _gameCoin; }
            set
            {
                _gameCoin = value;
                mark(3);
            }
        }
        public bool HasFriendshipPoint()
        {
            return isMark(4);
        }
        private int _friendshipPoint;
        public int friendshipPoint
        {
            get { return _friendshipPoint; }
            set
            {
                _friendshipPoint = value;
                mark(4);
            }
        }

        /// <summary>
        /// Registers the callback for id 5 in the same way as the items callback. It fires after
        /// Replace2 has appended PCharacter elements to an existing character list.
        /// </summary>
        public void AddCharacterDelegate(OnInsertCharacter dfunc)
        {
            if(!this.delegateFunctions.ContainsKey(5))
            {
                this.delegateFunctions.Add (5, dfunc);
            }
            else
            {
                this.delegateFunctions [5] = dfunc;
            }
        }
        public delegate void OnInsertCharacter(List<PCharacter> value);
        public bool HasCharacter()
        {
            return isMark(5);
        }
        private List<PCharacter> _character;
        /// <summary>
        /// Merged element by element in Replace2 and pruned in Remove1, in both cases by the
        /// PCharacter Equals that IndexOf relies on.
        /// </summary>
        public List<PCharacter> character
        {
            get { return _character; }
            set
            {
                _character = value;
                mark(5);
            }
        }
        public bool HasPlayerFight()
        {
            return isMark(6);
        }
        private PPlayerFight _playerFight;
        /// <summary>
        /// Holds a single nested protocol object. read builds a new instance only when the buffer
        /// holds a non-null entry. Replace2 merges into the existing instance when there is one,
        /// and otherwise adopts o's instance.
        /// </summary>
        public PPlayerFight playerFight
        {
            get { return _playerFight; }
            set
            {
                _playerFight = value;
                mark(6);
            }
        }
        public bool HasLv()
        {
            return isMark(7);
        }
        private short _lv;
        /// <summary>
        /// Unlike the int counters, short fields such as lv, the grid counts, portrait and
        /// initCharacterId are read as a fixed ReadShort with no selector byte.
        /// </summary>
        public short lv
        {
            get { return _lv; }
            set
            {
                _lv = value;
                mark(7);
            }
        }
        public bool HasExp()
        {
            return isMark(8);
        }
        private int _exp;
        public int exp
        {
            get { return _exp; }
            set
            {
                _exp = value;
                mark(8);
            }
        }
        public bool HasExtendItemGridNum()
        {
            return isMark(9);
        }
        private short _extendItemGridNum;
        public short extendItemGridNum
        {
            get { return _extendItemGridNum; }
            set
            {
                _extendItemGridNum = value;
                mark(9);
            }
        }
        public bool HasExtendCharacterGridNum()
        {
            return isMark(10);
        }
        private short _extendCharacterGridNum;
        public short extendCharacterGridNum
        {
            get { return _extendCharacterGridNum; }
            set
            {
                _extendCharacterGridNum = value;
                mark(10);
            }
        }
        public bool HasIron()
        {
            return isMark(11);
        }
        private int _iron;
        public int iron
        {
            get { return _iron; }
            set
            {
                _iron = value;
                mark(11);
            }
        }

        /// <summary>
        /// Registers the callback for id 13. Ids jump from 11 to 13, and every method in the class
        /// uses 13 for levels, so renumbering means changing all of them together.
        /// </summary>
        public void AddLevelsDelegate(OnInsertLevels dfunc)
        {
            if(!this.delegateFunctions.ContainsKey(13))
            {
                this.delegateFunctions.Add (13, dfunc);
            }
            else
            {
                this.delegateFunctions [13] = dfunc;
            }
        }
        public delegate void OnInsertLevels(List<PLevel> value);
        public bool HasLevels()
        {
            return isMark(13);
        }
        private List<PLevel> _levels;
        public List<PLevel> levels
        {
            get { return _levels; }
            set
            {
                _levels = value;
                mark(13);
            }
        }
        public bool HasName()
        {
            return isMark(14);
        }
        private string _name;
        /// <summary>
        /// Read with GByteBuf.ReadString. Like every reference-typed field here, it can be marked
        /// while holding null.
        /// </summary>
        public string name
        {
            get { return _name; }
            set
            {
                _name = value;
                mark(14);
            }
        }
        public bool HasLifetime()
        {
            return isMark(15);
        }
        private long _lifetime;
        /// <summary>
        /// A long field, decoded in read with a four-way width selector: 1 is one signed byte, 2 is
        /// a short, 3 is a four-byte int, and any other value is a full eight-byte long.
        /// </summary>
        public long lifetime
        {
            get { return _lifetime; }
            set
            {
                _lifetime = value;
                mark(15);
            }
        }
        public bool HasPlayerShop()
        {
            return isMark(16);
        }
        private PPlayerShop _playerShop;
        public PPlayerShop playerShop
        {
            get { return _playerShop; }
            set
            {
                _playerShop = value;
                mark(16);
            }
        }
        public bool HasDungeonScore()
        {
            return isMark(17);
        }
        private int _dungeonScore;
        public int dungeonScore
        {
            get { return _dungeonScore; }
            set
            {
                _dungeonScore = value;
                mark(17);
            }
        }
        public bool HasGoldCoin()
        {
            return isMark(18);
        }
        private int _goldCoin;
        public int goldCoin
        {
            get { return _goldCoin; }
            set
            {
                _goldCoin = value;
                mark(18);
            }
        }
        /// <summary>
        /// Ids jump from 18 to 20, and no field uses 19.
        /// </summary>
        public bool HasDaily()
        {
            return isMark(20);
        }
        private PDaily _daily;
        /// <summary>
        /// A nested object with the same read and merge rules as playerFight.
        /// </summary>
        public PDaily daily
        {
            get { return _daily; }
            set
            {
                _daily = value;
                mark(20);
            }
        }
        public bool HasArenaScore()
        {
            return isMark(21);
        }
        private int _arenaScore;
        public int arenaScore
        {
            get { return _arenaScore; }
            set
            {
                _arenaScore = value;
                mark(21);
            }
        }

        public void AddAchievementsDelegate(OnInsertAchievements dfunc)
        {
            if(!this.delegateFunctions.ContainsKey(22))
            {
                this.delegateFunctions.Add (22, dfunc);
            }
            else
            {
                this.delegateFunctions [22] = dfunc;
            }
        }
        public delegate void OnInsertAchievements(List<PAchievement> value);
        public bool HasAchievements()
        {
            return isMark(22);
        }
        private List<PAchievement> _achievements;
        public List<PAchievement> achievements
        {
            get { return _achievements; }
            set
            {
                _achievements = value;
                mark(22);
            }
        }
        public bool HasPortrait()
        {
            return isMark(23);
        }
        private short _portrait;
        public short portrait
        {
            get { return _portrait; }
            set
            {
                _portrait = value;
                mark(23);
            }
        }
        public bool HasAlbum()
        {
            return isMark(24);
        }
        private sbyte[] _album;
        /// <summary>
        /// Byte arrays such as album, pid and tutorial are replaced as a whole by Replace1 and
        /// Replace2, never merged. After either call this player and o share the same array.
        /// </summary>
        public sbyte[] album
        {
            get { return _album; }
            set
            {
                _album = value;
                mark(24);
            }
        }

        public void AddDailyTasksDelegate(OnInsertDailyTasks dfunc)
        {
            if(!this.delegateFunctions.ContainsKey(25))
            {
                this.delegateFunctions.Add (25, dfunc);
            }
            else
            {
                this.delegateFunctions [25] = dfunc;
            }
        }
        public delegate void OnInsertDailyTasks(List<PDailyTask> value);
        public bool HasDailyTasks()
        {
            return isMark(25);
        }
        private List<PDailyTask> _dailyTasks;
        public List<PDailyTask> dailyTasks
        {
            get { return _dailyTasks; }
            set
            {
                _dailyTasks = value;
                mark(25);
            }
        }

        public void AddGrowthsDelegate(OnInsertGrowths dfunc)
        {
            if(!this.delegateFunctions.ContainsKey(26))
            {
                this.delegateFunctions.Add (26, dfunc);
            }
            else
            {
                this.delegateFunctions [26] = dfunc;
            }
        }
        /// <summary>
        /// Receives a new g.utils.HashSet that holds only the growths appended by Replace2. The set
        /// is allocated only when a callback is registered for id 26.
        /// </summary>
        public delegate void OnInsertGrowths(g.utils.HashSet<PGrowth> value);
        public bool HasGrowths()
        {
            return isMark(26);
        }
        private g.utils.HashSet<PGrowth> _growths;
        /// <summary>
        /// Uses g.utils.HashSet instead of a List. Replace2 therefore merges it by enumerating
        /// Values() on both sides and comparing with Equals, and Remove1 does not touch it.
        /// </summary>
        public g.utils.HashSet<PGrowth> growths
        {
            get { return _growths; }
            set
            {
                _growths = value;
                mark(26);
            }
        }
        public bool HasPPromotion()
        {
            return isMark(27);
        }
        private PPromotion _PPromotion;
        /// <summary>
        /// The property has the same name as its type. In read, this.PPromotion names the property
        /// and new PPromotion() names the type, and the this. qualifier keeps the two readings
        /// apart.
        /// </summary>
        public PPromotion PPromotion
        {
            get { return _PPromotion; }
            set
            {
                _PPromotion = value;
                mark(27);
            }
        }
        public bool HasArenaPortrait()
        {
            return isMark(28);
        }
        private short _arenaPortrait;
        public short arenaPortrait
        {
            get { return _arenaPortrait; }
            set
            {
                _arenaPortrait = value;
                mark(28);
            }
        }
        public bool HasTutorial()
        {
            return isMark(29);
        }
        private sbyte[] _tutorial;
        public sbyte[] tutorial
        {
            get { return _tutorial; }
            set
            {
                _tutorial = value;
                mark(29);
            }
        }
        public bool HasBossAlbum()
        {
            return isMark(30);
        }
        private short[] _bossAlbum;
        /// <summary>
        /// Read as a count followed by that many two-byte values. Replace1 and Replace2 both take
        /// the incoming array by reference and do not merge elements.
        /// </summary>
        public short[] bossAlbum
        {
            get { return _bossAlbum; }
            set
            {
                _bossAlbum = value;
                mark(30);
            }
        }
        public bool HasChargeGem()
        {
            return isMark(31);
        }
        private int _chargeGem;
        public int chargeGem
        {
            get { return _chargeGem; }
            set
            {
                _chargeGem = value;
                mark(31);
            }
        }
        public bool HasMonthCardEndTime()
        {
            return isMark(32);
        }
        private System.DateTime _monthCardEndTime;
        /// <summary>
        /// DateTime fields are rebuilt in read from a four-byte count of seconds, to which
        /// GProtocolFactory.OffsetMillisecond is added. A value assigned here survives a write and
        /// read round trip only if the writer encodes the inverse of that conversion.
        /// </summary>
        public System.DateTime monthCardEndTime
        {
            get { return _monthCardEndTime; }
            set
            {
                _monthCardEndTime = value;
                mark(32);
            }
        }
        public bool HasNextFreeSummonTime()
        {
            return isMark(33);
        }
        private System.DateTime _nextFreeSummonTime;
        public System.DateTime nextFreeSummonTime
        {
            get { return _nextFreeSummonTime; }
            set
            {
                _nextFreeSummonTime = value;
                mark(33);
            }
        }
        public bool HasChargeEventInfo()
        {
            return isMark(34);
        }
        private Dictionary<short, short> _chargeEventInfo;
        /// <summary>
        /// Replace2 merges this map key by key instead of replacing it. Incoming keys overwrite
        /// existing ones or are added, and keys that are absent from the update are kept.
        /// </summary>
        public Dictionary<short, short> chargeEventInfo
        {
            get { return _chargeEventInfo; }
            set
            {
                _chargeEventInfo = value;
                mark(34);
            }
        }
        public bool HasInitCharacterId()
        {
            return isMark(35);
        }
        private short _initCharacterId;
        public short initCharacterId
        {
            get { return _initCharacterId; }
            set
            {
                _initCharacterId = value;
                mark(35);
            }
        }
        public bool HasChallengeInfo()
        {
            return isMark(36);
        }
        private PChallengeInfo _challengeInfo;
        public PChallengeInfo challengeInfo
        {
            get { return _challengeInfo; }
            set
            {
                _challengeInfo = value;
                mark(36);
            }
        }

        public void AddStartTasksDelegate(OnInsertStartTasks dfunc)
        {
            if(!this.delegateFunctions.ContainsKey(37))
            {
                this.delegateFunctions.Add (37, dfunc);
            }
            else
            {
                this.delegateFunctions [37] = dfunc;
            }
        }
        public delegate void OnInsertStartTasks(List<PStartTask> value);
        public bool HasStartTasks()
        {
            return isMark(37);
        }
        private List<PStartTask> _startTasks;
        public List<PStartTask> startTasks
        {
            get { return _startTasks; }
            set
            {
                _startTasks = value;
                mark(37);
            }
        }
        /// <summary>
        /// Ids jump from 37 to 39, and 38 is not used.
        /// </summary>
        public bool HasRegisterTime()
        {
            return isMark(39);
        }
        private System.DateTime _registerTime;
        public System.DateTime registerTime
        {
            get { return _registerTime; }
            set
            {
                _registerTime = value;
                mark(39);
            }
        }
        public bool HasServerOpenTime()
        {
            return isMark(40);
        }
        private System.DateTime _serverOpenTime;
        public System.DateTime serverOpenTime
        {
            get { return _serverOpenTime; }
            set
            {
                _serverOpenTime = value;
                mark(40);
            }
        }
        public bool HasLastLoginTime()
        {
            return isMark(41);
        }
        private System.DateTime _lastLoginTime;
        public System.DateTime lastLoginTime
        {
            get { return _lastLoginTime; }
            set
            {
                _lastLoginTime = value;
                mark(41);
            }
        }
        public bool HasLastLogoutTime()
        {
            return isMark(42);
        }
        private System.DateTime _lastLogoutTime;
        public System.DateTime lastLogoutTime
        {
            get { return _lastLogoutTime; }
            set
            {
                _lastLogoutTime = value;
                mark(42);
            }
        }
        public bool HasGameCoinPay()
        {
            return isMark(43);
        }
        private int _gameCoinPay;
        public int gameCoinPay
        {
            get { return _gameCoinPay; }
            set
            {
                _gameCoinPay = value;
                mark(43);
            }
        }
        public bool HasGacha()
        {
            return isMark(44);
        }
        private PGacha _gacha;
        public PGacha gacha
        {
            get { return _gacha; }
            set
            {
                _gacha = value;
                mark(44);
            }
        }

        public void AddWeeklyTasksDelegate(OnInsertWeeklyTasks dfunc)
        {
            if(!this.delegateFunctions.ContainsKey(45))
            {
                this.delegateFunctions.Add (45, dfunc);
            }
            else
            {
                this.delegateFunctions [45] = dfunc;
            }
        }
        public delegate void OnInsertWeeklyTasks(List<PWeeklyTask> value);
        public bool HasWeeklyTasks()
        {
            return isMark(45);
        }
        private List<PWeeklyTask> _weeklyTasks;
        public List<PWeeklyTask> weeklyTasks
        {
            get { return _weeklyTasks; }
            set
            {
                _weeklyTasks = value;
                mark(45);
            }
        }
        public bool HasPushSetting()
        {
            return isMark(46);
        }
        private int _pushSetting;
        public int pushSetting
        {
            get { return _pushSetting; }
            set
            {
                _pushSetting = value;
                mark(46);
            }
        }
        public bool HasGachaCount()
        {
            return isMark(47);
        }
        private Dictionary<int, int> _gachaCount;
        /// <summary>
        /// Each entry is a fixed four-byte key followed by a value with its own width selector,
        /// decoded per entry in read.
        /// </summary>
        public Dictionary<int, int> gachaCount
        {
            get { return _gachaCount; }
            set
            {
                _gachaCount = value;
                mark(47);
            }
        }
        public bool HasTournamentRewardInfo()
        {
            return isMark(48);
        }
        private long _tournamentRewardInfo;
        public long tournamentRewardInfo
        {
            get { return _tournamentRewardInfo; }
            set
            {
                _tournamentRewardInfo = value;
                mark(48);
            }
        }
        public bool HasConsumeGem()
        {
            return isMark(49);
        }
        private int _consumeGem;
        public int consumeGem
        {
            get { return _consumeGem; }
            set
            {
                _consumeGem = value;
                mark(49);
            }
        }

        public void AddCumulativecostRewardDelegate(OnInsertCumulativecostReward dfunc)
        {
            if(!this.delegateFunctions.ContainsKey(50))
            {
                this.delegateFunctions.Add (50, dfunc);
            }
            else
            {
                this.delegateFunctions [50] = dfunc;
            }
        }
        public delegate void OnInsertCumulativecostReward(List<int> value);
        public bool HasCumulativecostReward()
        {
            return isMark(50);
        }
        private List<int> _cumulativecostReward;
        /// <summary>
        /// A plain int list read as fixed four-byte ints with no null markers. Replace2 replaces it
        /// by reference and does not merge elements. cumulativepurchaseReward, collectionAllReward
        /// and collectionPersonalReward behave the same way.
        /// </summary>
        public List<int> cumulativecostReward
        {
            get { return _cumulativecostReward; }
            set
            {
                _cumulativecostReward = value;
                mark(50);
            }
        }

        public void AddCumulativepurchaseRewardDelegate(OnInsertCumulativepurchaseReward dfunc)
        {
            if(!this.delegateFunctions.ContainsKey(51))
            {
                this.delegateFunctions.Add (51, dfunc);
            }
            else
            {
                this.delegateFunctions [51] = dfunc;
            }
        }
        public delegate void OnInsertCumulativepurchaseReward(List<int> value);
        public bool HasCumulativepurchaseReward()
        {
            return isMark(51);
        }
        private List<int> _cumulativepurchaseReward;
        public List<int> cumulativepurchaseReward
        {
            get { return _cumulativepurchaseReward; }
            set
            {
                _cumulativepurchaseReward = value;
                mark(51);
            }
        }
        public bool HasCollectionPersonal()
        {
            return isMark(52);
        }
        private Dictionary<int, int> _collectionPersonal;
        /// <summary>
        /// Merged key by key in Replace2 in the same way as chargeEventInfo. Its values use the
        /// same per-entry width selector as gachaCount.
        /// </summary>
        public Dictionary<int, int> collectionPersonal
        {
            get { return _collectionPersonal; }
            set
            {
                _collectionPersonal = value;
                mark(52);
            }
        }
        public bool HasChargeMoney()
        {
            return isMark(53);
        }
        private int _chargeMoney;
        public int chargeMoney
        {
            get { return _chargeMoney; }
            set
            {
                _chargeMoney = value;
                mark(53);
            }
        }

        public void AddCollectionAllRewardDelegate(OnInsertCollectionAllReward dfunc)
        {
            if(!this.delegateFunctions.ContainsKey(54))
            {
                this.delegateFunctions.Add (54, dfunc);
            }
            else
            {
                this.delegateFunctions [54] = dfunc;
            }
        }
        public delegate void OnInsertCollectionAllReward(List<int> value);
        public bool HasCollectionAllReward()
        {
            return isMark(54);
        }
        private List<int> _collectionAllReward;
        public List<int> collectionAllReward
        {
            get { return _collectionAllReward; }
            set
            {
                _collectionAllReward = value;
                mark(54);
            }
        }

        public void AddCollectionPersonalRewardDelegate(OnInsertCollectionPersonalReward dfunc)
        {
            if(!this.delegateFunctions.ContainsKey(55))
            {
                this.delegateFunctions.Add (55, dfunc);
            }
            else
            {
                this.delegateFunctions [55] = dfunc;
            }
        }
        public delegate void OnInsertCollectionPersonalReward(List<int> value);
        public bool HasCollectionPersonalReward()
        {
            return isMark(55);
        }
        private List<int> _collectionPersonalReward;
        public List<int> collectionPersonalReward
        {
            get { return _collectionPersonalReward; }
            set
            {
                _collectionPersonalReward = value;
                mark(55);
            }
        }
        /// <summary>
        /// Decodes fields in ascending id order, each gated on isMark once readStamps has run. The
        /// buffer must therefore hold exactly the marked fields in exactly this order, because one
        /// missing or extra field shifts every later read. Values are assigned through the setters,
        /// which mark them again. A field whose block is skipped keeps this object's earlier value,
        /// so reading into a used instance mixes old and new data.
        /// </summary>
        public override void read(GByteBuf buf)
        {
            readStamps(buf);
            if (isMark(1))
            {
                // A byte array is prefixed with a two-byte length, so an array read this way has
                // at most 32767 entries, the largest positive short.
                short len = buf.ReadShort();
                pid = buf.ReadSBytes(len);
            }
            if (isMark(2))
            {
                short len = buf.ReadShort();
                // A new list is created on every read, presized to len. A negative len from the
                // buffer makes the List constructor throw ArgumentOutOfRangeException before any
                // element is read.
                this.items = new List<PItem>(len);
                for (int i = 0; i < len; ++i)
                {
                    PItem o = null;
                    // Each element is preceded by a null check on the buffer. When
                    // isNullGProtocolClass reports true, no element body is read but a null entry
                    // is still added, so the list always ends with len slots.
                    if (!isNullGProtocolClass(buf))
                    {
                        o = new PItem();
                        o.read(buf);
                    }
                    items.Add(o);
                }
            }
            if (isMark(3))
            {
                var val2 = 0;
                // A selector byte picks the payload width. Selector 1 reads one byte and casts it
                // to sbyte so that it is sign-extended, for example 0xFE becomes -2. Selector 2
                // reads a short, and any other selector reads a full int.
                byte strategy = buf.ReadByte();
                if (strategy == 1)
                { val2 = (sbyte)buf.ReadByte();  }
                else if (strategy == 2)
                { val2 = buf.ReadShort(); }
                else
                { val2 = buf.ReadInt(); }
                gameCoin = val2;
            }
            if (isMark(4))
            {
                var val2 = 0;
                byte strategy = buf.ReadByte();
                if (strategy == 1)
                { val2 = (sbyte)buf.ReadByte();  }
                else if (strategy == 2)
                { val2 = buf.ReadShort(); }
                else
                { val2 = buf.ReadInt(); }
                friendshipPoint = val2;
            }
            if (isMark(5))
            {
                short len = buf.ReadShort();
                this.character = new List<PCharacter>(len);
                for (int i = 0; i < len; ++i)
                {
                    PCharacter o = null;
                    if (!isNullGProtocolClass(buf))
                    {
                        o = new PCharacter();
                        o.read(buf);
                    }
                    character.Add(o);
                }
            }
            if (isMark(6))
            {
                // When the null check reports true, the property is not assigned at all, so it
                // keeps its previous value. This differs from list slots, which receive an
                // explicit null.
                if (!isNullGProtocolClass(buf))
                {
                    playerFight = new PPlayerFight();
                    playerFight.read(buf);
                }
            }
            if (isMark(7))
            {
                lv = buf.ReadShort();
            }
            if (isMark(8))
            {
                var val2 = 0;
                byte strategy = buf.ReadByte();
                if (strategy == 1)
                { val2 = (sbyte)buf.ReadByte();  }
                else if (strategy == 2)
                { val2 = buf.ReadShort(); }
                else
                { val2 = buf.ReadInt(); }
                exp = val2;
            }
            if (isMark(9))
            {
                extendItemGridNum = buf.ReadShort();
            }
            if (isMark(10))
            {
                extendCharacterGridNum = buf.ReadShort();
            }
            if (isMark(11))
            {
                var val2 = 0;
                byte strategy = buf.ReadByte();
                if (strategy == 1)
                { val2 = (sbyte)buf.ReadByte();  }
                else if (strategy == 2)
                { val2 = buf.ReadShort(); }
                else
                { val2 = buf.ReadInt(); }
                iron = val2;
            }
            if (isMark(13))
            {
                short len = buf.ReadShort();
                this.levels = new List<PLevel>(len);
                for (int i = 0; i < len; ++i)
                {
                    PLevel o = null;
                    if (!isNullGProtocolClass(buf))
                    {
                        o = new PLevel();
                        o.read(buf);
                    }
                    levels.Add(o);
                }
            }
            if (isMark(14))
            {
                name = buf.ReadString();
            }
            if (isMark(15))
            {
                // Starting val2 as (long)0 makes var infer long, so every branch widens into it.
                // For example, selector 2 followed by a short of -5 gives lifetime = -5L. Selector
                // 3 reads four bytes, and every other selector reads eight.
                var val2 = (long)0;
                byte strategy = buf.ReadByte();
                if (strategy == 1)
                { val2 = (sbyte)buf.ReadByte();  }
                else if (strategy == 2)
                { val2 = buf.ReadShort(); }
                else if (strategy == 3)
                { val2 = buf.ReadInt();  }
                else
                { val2 = buf.ReadLong(); }
                lifetime = val2;
            }
            if (isMark(16))
            {
                if (!isNullGProtocolClass(buf))
                {
                    playerShop = new PPlayerShop();
                    playerShop.read(buf);
                }
            }
            if (isMark(17))
            {
                var val2 = 0;
                byte strategy = buf.ReadByte();
                if (strategy == 1)
                { val2 = (sbyte)buf.ReadByte();  }
                else if (strategy == 2)
                { val2 = buf.ReadShort(); }
                else
                { val2 = buf.ReadInt(); }
                dungeonScore = val2;
            }
            if (isMark(18))
            {
                var val2 = 0;
                byte strategy = buf.ReadByte();
                if (strategy == 1)
                { val2 = (sbyte)buf.ReadByte();  }
                else if (strategy == 2)
                { val2 = buf.ReadShort(); }
                else
                { val2 = buf.ReadInt(); }
                goldCoin = val2;
            }
            if (isMark(20))
            {
                if (!isNullGProtocolClass(buf))
                {
                    daily = new PDaily();
                    daily.read(buf);
                }
            }
            if (isMark(21))
            {
                var val2 = 0;
                byte strategy = buf.ReadByte();
                if (strategy == 1)
                { val2 = (sbyte)buf.ReadByte();  }
                else if (strategy == 2)
                { val2 = buf.ReadShort(); }
                else
                { val2 = buf.ReadInt(); }
                arenaScore = val2;
            }
            if (isMark(22))
            {
                short len = buf.ReadShort();
                this.achievements = new List<PAchievement>(len);
                for (int i = 0; i < len; ++i)
                {
                    PAchievement o = null;
                    if (!isNullGProtocolClass(buf))
                    {
                        o = new PAchievement();
                        o.read(buf);
                    }
                    achievements.Add(o);
                }
            }
            if (isMark(23))
            {
                portrait = buf.ReadShort();
            }
            if (isMark(24))
            {
                short len = buf.ReadShort();
                album = buf.ReadSBytes(len);
            }
            if (isMark(25))
            {
                short len = buf.ReadShort();
                this.dailyTasks = new List<PDailyTask>(len);
                for (int i = 0; i < len; ++i)
                {
                    PDailyTask o = null;
                    if (!isNullGProtocolClass(buf))
                    {
                        o = new PDailyTask();
                        o.read(buf);
                    }
                    dailyTasks.Add(o);
                }
            }
            if (isMark(26))
            {
                short len = buf.ReadShort();
                // Built with the set's integer constructor and filled through its Add. Null
                // entries are passed to Add just as they are for the lists.
                this.growths = new g.utils.HashSet<PGrowth>(len);
                for (int i = 0; i < len; ++i)
                {
                    PGrowth o = null;
                    if (!isNullGProtocolClass(buf))
                    {
                        o = new PGrowth();
                        o.read(buf);
                    }
                    growths.Add(o);
                }
            }
            if (isMark(27))
            {
                if (!isNullGProtocolClass(buf))
                {
                    // The setter runs before the nested read, so field 27 is marked even if
                    // reading the nested body then throws.
                    this.PPromotion = new PPromotion();
                    this.PPromotion.read(buf);
                }
            }
            if (isMark(28))
            {
                arenaPortrait = buf.ReadShort();
            }
            if (isMark(29))
            {
                short len = buf.ReadShort();
                tutorial = buf.ReadSBytes(len);
            }
            if (isMark(30))
            {
                short len = buf.ReadShort();
                // Allocates an array of exactly len shorts and fills every slot with ReadShort.
                // There is no per-element null check, because the elements are value types.
                this.bossAlbum = new short[len];
                for (int i = 0; i < len; ++i)
                {
                    bossAlbum[i] = buf.ReadShort();
                }
            }
            if (isMark(31))
            {
                var val2 = 0;
                byte strategy = buf.ReadByte();
                if (strategy == 1)
                { val2 = (sbyte)buf.ReadByte();  }
                else if (strategy == 2)
                { val2 = buf.ReadShort(); }
                else
                { val2 = buf.ReadInt(); }
                chargeGem = val2;
            }
            if (isMark(32))
            {
                // The seconds are turned into milliseconds before being added to the fixed base.
                // Multiplying by 1000L makes the product a long, so large counts do not overflow
                // int: 1,500,000,000 seconds becomes 1,500,000,000,000 ms, far beyond
                // int.MaxValue. A count of 86400 lands exactly one day after the base. The base
                // has DateTimeKind.Unspecified, so the result carries no zone.
                System.DateTime time = new System.DateTime(1970, 1, 1);
                System.DateTime val2 = time.AddMilliseconds(buf.ReadInt()*1000L); 
                // The shared offset is added last, in milliseconds. Every DateTime field read here
                // receives the same shift.
                System.DateTime val4 = val2.AddMilliseconds(GProtocolFactory.OffsetMillisecond);
                monthCardEndTime = val4;
            }
            if (isMark(33))
            {
                System.DateTime time = new System.DateTime(1970, 1, 1);
                System.DateTime val2 = time.AddMilliseconds(buf.ReadInt()*1000L); 
                System.DateTime val4 = val2.AddMilliseconds(GProtocolFactory.OffsetMillisecond);
                nextFreeSummonTime = val4;
            }
            if (isMark(34))
            {
                short len = buf.ReadShort();
                // Pairs are read as a key followed by a value, each a fixed short. Dictionary.Add
                // throws ArgumentException if the buffer repeats a key within one map.
                this.chargeEventInfo = new Dictionary<short,short>(len);
                for (int i = 0; i < len; ++i)
                {
                    short tmpkey = buf.ReadShort();
                    short tmpval = buf.ReadShort();
                    chargeEventInfo.Add(tmpkey, tmpval);
                }
            }
            if (isMark(35))
            {
                initCharacterId = buf.ReadShort();
            }
            if (isMark(36))
            {
                if (!isNullGProtocolClass(buf))
                {
                    challengeInfo = new PChallengeInfo();
                    challengeInfo.read(buf);
                }
            }
            if (isMark(37))
            {
                short len = buf.ReadShort();
                this.startTasks = new List<PStartTask>(len);
                for (int i = 0; i < len; ++i)
                {
                    PStartTask o = null;
                    if (!isNullGProtocolClass(buf))
                    {
                        o = new PStartTask();
                        o.read(buf);
                    }
                    startTasks.Add(o);
                }
            }
            if (isMark(39))
            {
                System.DateTime time = new System.DateTime(1970, 1, 1);
                System.DateTime val2 = time.AddMilliseconds(buf.ReadInt()*1000L); 
                System.DateTime val4 = val2.AddMilliseconds(GProtocolFactory.OffsetMillisecond);
                registerTime = val4;
            }
            if (isMark(40))
            {
                System.DateTime time = new System.DateTime(1970, 1, 1);
                System.DateTime val2 = time.AddMilliseconds(buf.ReadInt()*1000L); 
                System.DateTime val4 = val2.AddMilliseconds(GProtocolFactory.OffsetMillisecond);
                serverOpenTime = val4;
            }
            if (isMark(41))
            {
                System.DateTime time = new System.DateTime(1970, 1, 1);
                System.DateTime val2 = time.AddMilliseconds(buf.ReadInt()*1000L); 
                System.DateTime val4 = val2.AddMilliseconds(GProtocolFactory.OffsetMillisecond);
                lastLoginTime = val4;
            }
            if (isMark(42))
            {
                System.DateTime time = new System.DateTime(1970, 1, 1);
                System.DateTime val2 = time.AddMilliseconds(buf.ReadInt()*1000L);
                System.DateTime val4 = val2.AddMilliseconds(GProtocolFactory.OffsetMillisecond);
                lastLogoutTime = val4;
            }
            if (isMark(43))
            {
                var val2 = 0;
                byte strategy = buf.ReadByte();
                if (strategy == 1)
                { val2 = (sbyte)buf.ReadByte();  }
                else if (strategy == 2)
                { val2 = buf.ReadShort(); }
                else
                { val2 = buf.ReadInt(); }
                gameCoinPay = val2;
            }
            if (isMark(44))
            {
                if (!isNullGProtocolClass(buf))
                {
                    gacha = new PGacha();
                    gacha.read(buf);
                }
            }
            if (isMark(45))
            {
                short len = buf.ReadShort();
                this.weeklyTasks = new List<PWeeklyTask>(len);
                for (int i = 0; i < len; ++i)
                {
                    PWeeklyTask o = null;
                    if (!isNullGProtocolClass(buf))
                    {
                        o = new PWeeklyTask();
                        o.read(buf);
                    }
                    weeklyTasks.Add(o);
                }
            }
            if (isMark(46))
            {
                var val2 = 0;
                byte strategy = buf.ReadByte();
                if (strategy == 1)
                { val2 = (sbyte)buf.ReadByte();  }
                else if (strategy == 2)
                { val2 = buf.ReadShort(); }
                else
                { val2 = buf.ReadInt(); }
                pushSetting = val2;
            }
            if (isMark(47))
            {
                short len = buf.ReadShort();
                // Keys are fixed four-byte ints, and each value is preceded by its own selector: 1
                // reads one byte, 2 reads a short, and anything else reads an int. A repeated key
                // makes Add throw.
                this.gachaCount = new Dictionary<int,int>(len);
                for (int i = 0; i < len; ++i)
                {
                    int tmpkey = buf.ReadInt();
                    var tmpval = 0;
                    byte strategy = buf.ReadByte();
                    if (strategy == 1)
                    { tmpval = buf.ReadByte();  }
                    else if (strategy == 2)
                    { tmpval = buf.ReadShort(); }
                    else
                    { tmpval = buf.ReadInt(); }
                    gachaCount.Add(tmpkey, tmpval);
                }
            }
            if (isMark(48))
            {
                var val2 = (long)0;
                byte strategy = buf.ReadByte();
                if (strategy == 1)
                { val2 = (sbyte)buf.ReadByte();  }
                else if (strategy == 2)
                { val2 = buf.ReadShort(); }
                else if (strategy == 3)
                { val2 = buf.ReadInt();  }
                else
                { val2 = buf.ReadLong(); }
                tournamentRewardInfo = val2;
            }
            if (isMark(49))
            {
                var val2 = 0;
                byte strategy = buf.ReadByte();
                if (strategy == 1)
                { val2 = (sbyte)buf.ReadByte();  }
                else if (strategy == 2)
                { val2 = buf.ReadShort(); }
                else
                { val2 = buf.ReadInt(); }
                consumeGem = val2;
            }
            if (isMark(50))
            {
                short len = buf.ReadShort();
                // Int lists carry no width selector and no null markers, so every element is a
                // fixed four-byte ReadInt.
                this.cumulativecostReward = new List<int>(len);
                for (int i = 0; i < len; ++i)
                {
                    cumulativecostReward.Add(buf.ReadInt());
                }
            }
            if (isMark(51))
            {
                short len = buf.ReadShort();
                this.cumulativepurchaseReward = new List<int>(len);
                for (int i = 0; i < len; ++i)
                {
                    cumulativepurchaseReward.Add(buf.ReadInt());
                }
            }
            if (isMark(52))
            {
                short len = buf.ReadShort();
                this.collectionPersonal = new Dictionary<int,int>(len);
                for (int i = 0; i < len; ++i)
                {
                    int tmpkey = buf.ReadInt();
                    var tmpval = 0;
                    byte strategy = buf.ReadByte();
                    if (strategy == 1)
                    { tmpval = buf.ReadByte();  }
                    else if (strategy == 2)
                    { tmpval = buf.ReadShort(); }
                    else
                    { tmpval = buf.ReadInt(); }
                    collectionPersonal.Add(tmpkey, tmpval);
                }
            }
            if (isMark(53))
            {
                var val2 = 0;
                byte strategy = buf.ReadByte();
                if (strategy == 1)
                { val2 = (sbyte)buf.ReadByte();  }
                else if (strategy == 2)
                { val2 = buf.ReadShort(); }
                else
                { val2 = buf.ReadInt(); }
                chargeMoney = val2;
            }
            if (isMark(54))
            {
                short len = buf.ReadShort();
                this.collectionAllReward = new List<int>(len);
                for (int i = 0; i < len; ++i)
                {
                    collectionAllReward.Add(buf.ReadInt());
                }
            }
            if (isMark(55))
            {
                short len = buf.ReadShort();
                this.collectionPersonalReward = new List<int>(len);
                for (int i = 0; i < len; ++i)
                {
                    collectionPersonalReward.Add(buf.ReadInt());
                }
            }
        }
        /// <summary>
        /// Calls writeStamps first and then writes each marked field in the same ascending id order
        /// that read uses. A field added here must be added to read at the same position. Each
        /// basicWrite overload must produce exactly the bytes that the matching read block
        /// consumes, otherwise copyfrom and anything decoding this buffer lose alignment.
        /// </summary>
        public override void write(GByteBuf buf)
        {
            writeStamps(buf);
            if (isMark(1))
            {
                // read consumes pid as a two-byte length followed by that many bytes, so the
                // overload chosen here has to produce that shape.
                this.basicWrite(buf, this.pid);
            }
            if (isMark(2))
            {
                // The explicit type argument selects the overload for lists of protocol objects.
                // read expects a count and then, for each element, a null check followed by the
                // element body.
                this.basicWrite<PItem>(buf, this.items);
            }
            if (isMark(3))
            {
                // read expects a selector byte before this value, so the width written by this
                // overload decides which branch read takes.
                this.basicWrite(buf, gameCoin);
            }
            if (isMark(4))
            {
                this.basicWrite(buf, friendshipPoint);
            }
            if (isMark(5))
            {
                this.basicWrite<PCharacter>(buf, this.character);
            }
            if (isMark(6))
            {
                this.basicWrite(buf, playerFight);
            }
            if (isMark(7))
            {
                this.basicWrite(buf, lv);
            }
            if (isMark(8))
            {
                this.basicWrite(buf, exp);
            }
            if (isMark(9))
            {
                this.basicWrite(buf, extendItemGridNum);
            }
            if (isMark(10))
            {
                this.basicWrite(buf, extendCharacterGridNum);
            }
            if (isMark(11))
            {
                this.basicWrite(buf, iron);
            }
            if (isMark(13))
            {
                this.basicWrite<PLevel>(buf, this.levels);
            }
            if (isMark(14))
            {
                this.basicWrite(buf, name);
            }
            if (isMark(15))
            {
                this.basicWrite(buf, lifetime);
            }
            if (isMark(16))
            {
                this.basicWrite(buf, playerShop);
            }
            if (isMark(17))
            {
                this.basicWrite(buf, dungeonScore);
            }
            if (isMark(18))
            {
                this.basicWrite(buf, goldCoin);
            }
            if (isMark(20))
            {
                this.basicWrite(buf, daily);
            }
            if (isMark(21))
            {
                this.basicWrite(buf, arenaScore);
            }
            if (isMark(22))
            {
                this.basicWrite<PAchievement>(buf, this.achievements);
            }
            if (isMark(23))
            {
                this.basicWrite(buf, portrait);
            }
            if (isMark(24))
            {
                this.basicWrite(buf, this.album);
            }
            if (isMark(25))
            {
                this.basicWrite<PDailyTask>(buf, this.dailyTasks);
            }
            if (isMark(26))
            {
                // Growths are written through the same generic overload as the lists even though
                // they are held in a g.utils.HashSet. read decodes them with the same count, null
                // check and body layout.
                this.basicWrite<PGrowth>(buf, this.growths);
            }
            if (isMark(27))
            {
                this.basicWrite(buf, this.PPromotion);
            }
            if (isMark(28))
            {
                this.basicWrite(buf, arenaPortrait);
            }
            if (isMark(29))
            {
                this.basicWrite(buf, this.tutorial);
            }
            if (isMark(30))
            {
                this.basicWrite(buf, this.bossAlbum);
            }
            if (isMark(31))
            {
                this.basicWrite(buf, chargeGem);
            }
            if (isMark(32))
            {
                // The DateTime is passed as is. read reverses the layout by taking an int of
                // seconds and adding OffsetMillisecond, so the writer must remove the same offset
                // for the value to come back unchanged.
                this.basicWrite(buf, monthCardEndTime);
            }
            if (isMark(33))
            {
                this.basicWrite(buf, nextFreeSummonTime);
            }
            if (isMark(34))
            {
                // read expects a count and then short key and value pairs, with no null checks.
                this.basicWrite(buf, chargeEventInfo);
            }
            if (isMark(35))
            {
                this.basicWrite(buf, initCharacterId);
            }
            if (isMark(36))
            {
                this.basicWrite(buf, challengeInfo);
            }
            if (isMark(37))
            {
                this.basicWrite<PStartTask>(buf, this.startTasks);
            }
            if (isMark(39))
            {
                this.basicWrite(buf, registerTime);
            }
            if (isMark(40))
            {
                this.basicWrite(buf, serverOpenTime);
            }
            if (isMark(41))
            {
                this.basicWrite(buf, lastLoginTime);
            }
            if (isMark(42))
            {
                this.basicWrite(buf, lastLogoutTime);
            }
            if (isMark(43))
            {
                this.basicWrite(buf, gameCoinPay);
            }
            if (isMark(44))
            {
                this.basicWrite(buf, gacha);
            }
            if (isMark(45))
            {
                this.basicWrite<PWeeklyTask>(buf, this.weeklyTasks);
            }
            if (isMark(46))
            {
                this.basicWrite(buf, pushSetting);
            }
            if (isMark(47))
            {
                this.basicWrite(buf, this.gachaCount);
            }
            if (isMark(48))
            {
                this.basicWrite(buf, tournamentRewardInfo);
            }
            if (isMark(49))
            {
                this.basicWrite(buf, consumeGem);
            }
            if (isMark(50))
            {
                this.basicWrite(buf, this.cumulativecostReward);
            }
            if (isMark(51))
            {
                this.basicWrite(buf, this.cumulativepurchaseReward);
            }
            if (isMark(52))
            {
                this.basicWrite(buf, this.collectionPersonal);
            }
            if (isMark(53))
            {
                this.basicWrite(buf, chargeMoney);
            }
            if (isMark(54))
            {
                this.basicWrite(buf, this.collectionAllReward);
            }
            if (isMark(55))
            {
                this.basicWrite(buf, this.collectionPersonalReward);
            }
        }
        /// <summary>
        /// Returns 55, which is the same number as the highest field id marked in this class.
        /// </summary>
        public override int maxFid()
        {
            return 55;
        }
        public override int cid()
        {
            return 6;
        }

		/// <summary>
		/// Copies by serialization: from is written into a new GByteBuf, and this object reads the
		/// result back. Only fields marked on from are transferred, and fields not marked there
		/// keep this object's current values. Lists, sets, maps and nested objects come out of read
		/// as newly built instances, unlike Replace1, which shares references. The round trip holds
		/// only while write and read agree on the layout.
		/// </summary>
		public void copyfrom(PPlayer from)
		{
			GByteBuf buffer = new GByteBuf ();
			from.write (buffer);
			this.read (buffer);
		}
		/// <summary>
		/// Hashes only pid, using the 17 and 37 multiply-add scheme, so it stays consistent with
		/// Equals. For example, pid {1, 2} gives 17*37+1 = 630, then 630*37+2 = 23312. A null or
		/// empty pid gives 17. Signed bytes enter as negative ints, and the running value can wrap
		/// around without error because C# arithmetic is unchecked by default.
		/// </summary>
		public override int GetHashCode()
		{
			int __hash = 17;
			if(this.pid == null)
				return __hash;
			for(int i=0; i<this.pid.Length; i++)
				__hash = 37*__hash + (int)this.pid[i];
			return __hash;
		}
		/// <summary>
		/// Two PPlayer objects are equal when their pids hold the same bytes in the same order, and
		/// every other field is ignored. The first reference comparison short-circuits when both
		/// pids are the same array or both are null, so two players with no pid compare equal. If
		/// exactly one pid is null the result is false. Anything that is not a PPlayer, including
		/// null, is unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(obj is PPlayer)
			{
				PPlayer a = (PPlayer)obj;
				if(this.pid != a.pid)
				{
					if(this.pid == null || a.pid == null)
						return false;
					if(this.pid.Length != a.pid.Length)
						return false;
					// The byte-by-byte loop runs only when both arrays exist and have the same
					// length, and it returns at the first byte that differs.
					for(int i=0; i<this.pid.Length; i++)
						if(this.pid[i] != a.pid[i])
							return false;
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// Overwrites this object's fields with every field marked on o, using plain assignment
		/// through the setters, so each copied field also becomes marked here. Lists, sets, maps,
		/// arrays and nested objects are shared with o afterwards, so later changes made through
		/// either object appear in both. Fields not marked on o are left untouched, a null o does
		/// nothing, and no callbacks are invoked.
		/// </summary>
		public void Replace1(PPlayer o)
		{
			if(o != null)
			{
                if(o.isMark(1))
                {
                    this.pid = o.pid;
                }
                if(o.isMark(2))
                {
                    this.items = o.items;
                }
                if(o.isMark(3))
                {
                    this.gameCoin = o.gameCoin;
                }
                if(o.isMark(4))
                {
                    this.friendshipPoint = o.friendshipPoint;
                }
                if(o.isMark(5))
                {
                    this.character = o.character;
                }
                if(o.isMark(6))
                {
                    this.playerFight = o.playerFight;
                }
                if(o.isMark(7))
                {
                    this.lv = o.lv;
                }
                if(o.isMark(8))
                {
                    this.exp = o.exp;
                }
                if(o.isMark(9))
                {
                    this.extendItemGridNum = o.extendItemGridNum;
                }
                if(o.isMark(10))
                {
                    this.extendCharacterGridNum = o.extendCharacterGridNum;
                }
                if(o.isMark(11))
                {
                    this.iron = o.iron;
                }
                if(o.isMark(13))
                {
                    this.levels = o.levels;
                }
                if(o.isMark(14))
                {
                    this.name = o.name;
                }
                if(o.isMark(15))
                {
                    this.lifetime = o.lifetime;
                }
                if(o.isMark(16))
                {
                    this.playerShop = o.playerShop;
                }
                if(o.isMark(17))
                {
                    this.dungeonScore = o.dungeonScore;
                }
                if(o.isMark(18))
                {
                    this.goldCoin = o.goldCoin;
                }
                if(o.isMark(20))
                {
                    this.daily = o.daily;
                }
                if(o.isMark(21))
                {
                    this.arenaScore = o.arenaScore;
                }
                if(o.isMark(22))
                {
                    this.achievements = o.achievements;
                }
                if(o.isMark(23))
                {
                    this.portrait = o.portrait;
                }
                if(o.isMark(24))
                {
                    this.album = o.album;
                }
                if(o.isMark(25))
                {
                    this.dailyTasks = o.dailyTasks;
                }
                if(o.isMark(26))
                {
                    this.growths = o.growths;
                }
                if(o.isMark(27))
                {
                    this.PPromotion = o.PPromotion;
                }
                if(o.isMark(28))
                {
                    this.arenaPortrait = o.arenaPortrait;
                }
                if(o.isMark(29))
                {
                    this.tutorial = o.tutorial;
                }
                if(o.isMark(30))
                {
                    this.bossAlbum = o.bossAlbum;
                }
                if(o.isMark(31))
                {
                    this.chargeGem = o.chargeGem;
                }
                if(o.isMark(32))
                {
                    this.monthCardEndTime = o.monthCardEndTime;
                }
                if(o.isMark(33))
                {
                    this.nextFreeSummonTime = o.nextFreeSummonTime;
                }
                if(o.isMark(34))
                {
                    this.chargeEventInfo = o.chargeEventInfo;
                }
                if(o.isMark(35))
                {
                    this.initCharacterId = o.initCharacterId;
                }
                if(o.isMark(36))
                {
                    this.challengeInfo = o.challengeInfo;
                }
                if(o.isMark(37))
                {
                    this.startTasks = o.startTasks;
                }
                if(o.isMark(39))
                {
                    this.registerTime = o.registerTime;
                }
                if(o.isMark(40))
                {
                    this.serverOpenTime = o.serverOpenTime;
                }
                if(o.isMark(41))
                {
                    this.lastLoginTime = o.lastLoginTime;
                }
                if(o.isMark(42))
                {
                    this.lastLogoutTime = o.lastLogoutTime;
                }
                if(o.isMark(43))
                {
                    this.gameCoinPay = o.gameCoinPay;
                }
                if(o.isMark(44))
                {
                    this.gacha = o.gacha;
                }
                if(o.isMark(45))
                {
                    this.weeklyTasks = o.weeklyTasks;
                }
                if(o.isMark(46))
                {
                    this.pushSetting = o.pushSetting;
                }
                if(o.isMark(47))
                {
                    this.gachaCount = o.gachaCount;
                }
                if(o.isMark(48))
                {
                    this.tournamentRewardInfo = o.tournamentRewardInfo;
                }
                if(o.isMark(49))
                {
                    this.consumeGem = o.consumeGem;
                }
                if(o.isMark(50))
                {
                    this.cumulativecostReward = o.cumulativecostReward;
                }
                if(o.isMark(51))
                {
                    this.cumulativepurchaseReward = o.cumulativepurchaseReward;
                }
                if(o.isMark(52))
                {
                    this.collectionPersonal = o.collectionPersonal;
                }
                if(o.isMark(53))
                {
                    this.chargeMoney = o.chargeMoney;
                }
                if(o.isMark(54))
                {
                    this.collectionAllReward = o.collectionAllReward;
                }
                if(o.isMark(55))
                {
                    this.collectionPersonalReward = o.collectionPersonalReward;
                }
			}
		}
		/// <summary>
		/// Applies o as a partial update. Scalars, strings, arrays and int lists are overwritten.
		/// Nested objects are merged with their own Replace2, object lists and the growths set are
		/// merged element by element, and maps are merged key by key. Where this side is still
		/// null, o's instance is adopted by reference. Fields are handled in ascending id order, so
		/// the callbacks fire in that order, items first.
		/// </summary>
		public void Replace2(PPlayer o)
		{
			if(o != null)
			{
                if(o.isMark(1))
                {
                        this.pid = o.pid;
                }
                if(o.isMark(2))
                {
                    // With nothing to merge into, the incoming list is adopted whole and the
                    // OnInsertItems callback is not called, even though every element is new to
                    // this object.
                    if (this.items == null)
                    {
                        this.items = o.items;
                    }
                    else
                    {
                        // The callback is looked up before the loop so that delegateValues is
                        // allocated only when something will receive it.
                        object func = null;
                        if (this.delegateFunctions.ContainsKey(2))
                        {
                            func = this.delegateFunctions [2];
                        }
                        List<PItem> delegateValues = null;
                        if(func != null)
                        {
                            delegateValues = new List<PItem>();
                        }
                        // Matching uses List.IndexOf and therefore the element's Equals. A match
                        // is updated in place with Replace2, and a miss is appended. For example,
                        // this.items [A, B] and o.items [B2, C], with B2 equal to B, leave [A, B,
                        // C] with B updated from B2, and the callback receives [C]. Entries
                        // present here but absent from o are kept, since removal is done by
                        // Remove1.
                        foreach (PItem o1 in o.items)
                        {
                            int ind = this.items.IndexOf (o1);
                            if (ind >= 0)
                            {
                                this.items [ind].Replace2 (o1);
                            }
                            else
                            {
                                // The appended element is the same instance that o.items holds, so
                                // both players share it afterwards.
                                this.items.Add (o1);
                                if(delegateValues != null)
                                {
                                    delegateValues.Add (o1);
                                }
                            }
                        }
                        // Runs whenever a callback is registered, even if nothing was appended, in
                        // which case the callback receives an empty list.
                        if(func != null)
                        {
                            ((OnInsertItems)func) (delegateValues);
                        }
                    }
                }
                if(o.isMark(3))
                {
                        this.gameCoin = o.gameCoin;
                }
                if(o.isMark(4))
                {
                        this.friendshipPoint = o.friendshipPoint;
                }
                if(o.isMark(5))
                {
                    if (this.character == null)
                    {
                        this.character = o.character;
                    }
                    else
                    {
                        object func = null;
                        if (this.delegateFunctions.ContainsKey(5))
                        {
                            func = this.delegateFunctions [5];
                        }
                        List<PCharacter> delegateValues = null;
                        if(func != null)
                        {
                            delegateValues = new List<PCharacter>();
                        }
                        foreach (PCharacter o1 in o.character)
                        {
                            int ind = this.character.IndexOf (o1);
                            if (ind >= 0)
                            {
                                this.character [ind].Replace2 (o1);
                            }
                            else
                            {
                                this.character.Add (o1);
                                if(delegateValues != null)
                                {
                                    delegateValues.Add (o1);
                                }
                            }
                        }
                        if(func != null)
                        {
                            ((OnInsertCharacter)func) (delegateValues);
                        }
                    }
                }
                // When this side already has a nested object, that instance is merged in place and
                // keeps its identity, so references to it held elsewhere see the update.
                if(o.isMark(6))
                {
                        if (this.playerFight == null)
                        {
                            this.playerFight = o.playerFight;
                        }
                        else
                        {
                            this.playerFight.Replace2 (o.playerFight);
                        }
                }
                if(o.isMark(7))
                {
                        this.lv = o.lv;
                }
                if(o.isMark(8))
                {
                        this.exp = o.exp;
                }
                if(o.isMark(9))
                {
                        this.extendItemGridNum = o.extendItemGridNum;
                }
                if(o.isMark(10))
                {
                        this.extendCharacterGridNum = o.extendCharacterGridNum;
                }
                if(o.isMark(11))
                {
                        this.iron = o.iron;
                }
                if(o.isMark(13))
                {
                    if (this.levels == null)
                    {
                        this.levels = o.levels;
                    }
                    else
                    {
                        object func = null;
                        if (this.delegateFunctions.ContainsKey(13))
                        {
                            func = this.delegateFunctions [13];
                        }
                        List<PLevel> delegateValues = null;
                        if(func != null)
                        {
                            delegateValues = new List<PLevel>();
                        }
                        foreach (PLevel o1 in o.levels)
                        {
                            int ind = this.levels.IndexOf (o1);
                            if (ind >= 0)
                            {
                                this.levels [ind].Replace2 (o1);
                            }
                            else
                            {
                                this.levels.Add (o1);
                                if(delegateValues != null)
                                {
                                    delegateValues.Add (o1);
                                }
                            }
                        }
                        if(func != null)
                        {
                            ((OnInsertLevels)func) (delegateValues);
                        }
                    }
                }
                if(o.isMark(14))
                {
                        this.name = o.name;
                }
                if(o.isMark(15))
                {
                        this.lifetime = o.lifetime;
                }
                if(o.isMark(16))
                {
                        if (this.playerShop == null)
                        {
                            this.playerShop = o.playerShop;
                        }
                        else
                        {
                            this.playerShop.Replace2 (o.playerShop);
                        }
                }
                if(o.isMark(17))
                {
                        this.dungeonScore = o.dungeonScore;
                }
                if(o.isMark(18))
                {
                        this.goldCoin = o.goldCoin;
                }
                if(o.isMark(20))
                {
                        if (this.daily == null)
                        {
                            this.daily = o.daily;
                        }
                        else
                        {
                            this.daily.Replace2 (o.daily);
                        }
                }
                if(o.isMark(21))
                {
                        this.arenaScore = o.arenaScore;
                }
                if(o.isMark(22))
                {
                    if (this.achievements == null)
                    {
                        this.achievements = o.achievements;
                    }
                    else
                    {
                        object func = null;
                        if (this.delegateFunctions.ContainsKey(22))
                        {
                            func = this.delegateFunctions [22];
                        }
                        List<PAchievement> delegateValues = null;
                        if(func != null)
                        {
                            delegateValues = new List<PAchievement>();
                        }
                        foreach (PAchievement o1 in o.achievements)
                        {
                            int ind = this.achievements.IndexOf (o1);
                            if (ind >= 0)
                            {
                                this.achievements [ind].Replace2 (o1);
                            }
                            else
                            {
                                this.achievements.Add (o1);
                                if(delegateValues != null)
                                {
                                    delegateValues.Add (o1);
                                }
                            }
                        }
                        if(func != null)
                        {
                            ((OnInsertAchievements)func) (delegateValues);
                        }
                    }
                }
                if(o.isMark(23))
                {
                        this.portrait = o.portrait;
                }
                if(o.isMark(24))
                {
                        this.album = o.album;
                }
                if(o.isMark(25))
                {
                    if (this.dailyTasks == null)
                    {
                        this.dailyTasks = o.dailyTasks;
                    }
                    else
                    {
                        object func = null;
                        if (this.delegateFunctions.ContainsKey(25))
                        {
                            func = this.delegateFunctions [25];
                        }
                        List<PDailyTask> delegateValues = null;
                        if(func != null)
                        {
                            delegateValues = new List<PDailyTask>();
                        }
                        foreach (PDailyTask o1 in o.dailyTasks)
                        {
                            int ind = this.dailyTasks.IndexOf (o1);
                            if (ind >= 0)
                            {
                                this.dailyTasks [ind].Replace2 (o1);
                            }
                            else
                            {
                                this.dailyTasks.Add (o1);
                                if(delegateValues != null)
                                {
                                    delegateValues.Add (o1);
                                }
                            }
                        }
                        if(func != null)
                        {
                            ((OnInsertDailyTasks)func) (delegateValues);
                        }
                    }
                }
                if(o.isMark(26))
                {
                    if (this.growths == null)
                    {
                        this.growths = o.growths;
                    }
                    else
                    {
                        object func = null;
                        if (this.delegateFunctions.ContainsKey(26))
                        {
                            func = this.delegateFunctions [26];
                        }
                        g.utils.HashSet<PGrowth> delegateValues = null;
                        if(func != null)
                        {
                            delegateValues = new g.utils.HashSet<PGrowth>();
                        }
                        // The set is merged with a nested linear scan: each incoming element is
                        // compared with Equals against this set's elements, so the cost grows with
                        // the product of the two sizes. The first match is updated in place and
                        // the inner scan stops. Unmatched elements are added to the set and
                        // collected for OnInsertGrowths.
                        foreach (PGrowth o1 in o.growths.Values())
                        {
                            bool found = false;
                            foreach (PGrowth o2 in this.growths.Values())
                            {
                                if(o2.Equals (o1))
                                {
                                    o2.Replace2 (o1);
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                this.growths.Add (o1);
                                if(delegateValues != null)
                                {
                                    delegateValues.Add (o1);
                                }
                            }
                        }
                        if(func != null)
                        {
                            ((OnInsertGrowths)func) (delegateValues);
                        }
                    }
                }
                if(o.isMark(27))
                {
                        if (this.PPromotion == null)
                        {
                            this.PPromotion = o.PPromotion;
                        }
                        else
                        {
                            this.PPromotion.Replace2 (o.PPromotion);
                        }
                }
                if(o.isMark(28))
                {
                        this.arenaPortrait = o.arenaPortrait;
                }
                if(o.isMark(29))
                {
                        this.tutorial = o.tutorial;
                }
                if(o.isMark(30))
                {
                        this.bossAlbum = o.bossAlbum;
                }
                if(o.isMark(31))
                {
                        this.chargeGem = o.chargeGem;
                }
                if(o.isMark(32))
                {
                        this.monthCardEndTime = o.monthCardEndTime;
                }
                if(o.isMark(33))
                {
                        this.nextFreeSummonTime = o.nextFreeSummonTime;
                }
                // Maps are merged key by key, creating an empty map first when needed, and the
                // keys are copied into a List before the loop. For example, {1:5, 2:7} updated
                // from {2:9, 3:1} becomes {1:5, 2:9, 3:1}, and keys absent from o are never
                // removed. The setter, and so mark(34), runs only on the path that creates a new
                // map.
                if(o.isMark(34))
                {
                    if (this.chargeEventInfo == null)
                    {
                        this.chargeEventInfo = new Dictionary<short, short>();
                    }
                    foreach(short k in new List<short>(o.chargeEventInfo.Keys)) 
                    {
                        this.chargeEventInfo[k] = o.chargeEventInfo[k];
                    }
                }
                if(o.isMark(35))
                {
                        this.initCharacterId = o.initCharacterId;
                }
                if(o.isMark(36))
                {
                        if (this.challengeInfo == null)
                        {
                            this.challengeInfo = o.challengeInfo;
                        }
                        else
                        {
                            this.challengeInfo.Replace2 (o.challengeInfo);
                        }
                }
                if(o.isMark(37))
                {
                    if (this.startTasks == null)
                    {
                        this.startTasks = o.startTasks;
                    }
                    else
                    {
                        object func = null;
                        if (this.delegateFunctions.ContainsKey(37))
                        {
                            func = this.delegateFunctions [37];
                        }
                        List<PStartTask> delegateValues = null;
                        if(func != null)
                        {
                            delegateValues = new List<PStartTask>();
                        }
                        foreach (PStartTask o1 in o.startTasks)
                        {
                            int ind = this.startTasks.IndexOf (o1);
                            if (ind >= 0)
                            {
                                this.startTasks [ind].Replace2 (o1);
                            }
                            else
                            {
                                this.startTasks.Add (o1);
                                if(delegateValues != null)
                                {
                                    delegateValues.Add (o1);
                                }
                            }
                        }
                        if(func != null)
                        {
                            ((OnInsertStartTasks)func) (delegateValues);
                        }
                    }
                }
                if(o.isMark(39))
                {
                        this.registerTime = o.registerTime;
                }
                if(o.isMark(40))
                {
                        this.serverOpenTime = o.serverOpenTime;
                }
                if(o.isMark(41))
                {
                        this.lastLoginTime = o.lastLoginTime;
                }
                if(o.isMark(42))
                {
                        this.lastLogoutTime = o.lastLogoutTime;
                }
                if(o.isMark(43))
                {
                        this.gameCoinPay = o.gameCoinPay;
                }
                if(o.isMark(44))
                {
                        if (this.gacha == null)
                        {
                            this.gacha = o.gacha;
                        }
                        else
                        {
                            this.gacha.Replace2 (o.gacha);
                        }
                }
                if(o.isMark(45))
                {
                    if (this.weeklyTasks == null)
                    {
                        this.weeklyTasks = o.weeklyTasks;
                    }
                    else
                    {
                        object func = null;
                        if (this.delegateFunctions.ContainsKey(45))
                        {
                            func = this.delegateFunctions [45];
                        }
                        List<PWeeklyTask> delegateValues = null;
                        if(func != null)
                        {
                            delegateValues = new List<PWeeklyTask>();
                        }
                        foreach (PWeeklyTask o1 in o.weeklyTasks)
                        {
                            int ind = this.weeklyTasks.IndexOf (o1);
                            if (ind >= 0)
                            {
                                this.weeklyTasks [ind].Replace2 (o1);
                            }
                            else
                            {
                                this.weeklyTasks.Add (o1);
                                if(delegateValues != null)
                                {
                                    delegateValues.Add (o1);
                                }
                            }
                        }
                        if(func != null)
                        {
                            ((OnInsertWeeklyTasks)func) (delegateValues);
                        }
                    }
                }
                if(o.isMark(46))
                {
                        this.pushSetting = o.pushSetting;
                }
                // Merged key by key in the same way as chargeEventInfo. If gachaCount already
                // exists, the entries are written through the indexer and not through the setter.
                if(o.isMark(47))
                {
                    if (this.gachaCount == null)
                    {
                        this.gachaCount = new Dictionary<int, int>();
                    }
                    foreach(int k in new List<int>(o.gachaCount.Keys)) 
                    {
                        this.gachaCount[k] = o.gachaCount[k];
                    }
                }
                if(o.isMark(48))
                {
                        this.tournamentRewardInfo = o.tournamentRewardInfo;
                }
                if(o.isMark(49))
                {
                        this.consumeGem = o.consumeGem;
                }
                if(o.isMark(50))
                {
                        // Replaced by reference and not merged element by element, so this list
                        // afterwards is o's list.
                        this.cumulativecostReward = o.cumulativecostReward;
                }
                if(o.isMark(51))
                {
                        this.cumulativepurchaseReward = o.cumulativepurchaseReward;
                }
                if(o.isMark(52))
                {
                    if (this.collectionPersonal == null)
                    {
                        this.collectionPersonal = new Dictionary<int, int>();
                    }
                    foreach(int k in new List<int>(o.collectionPersonal.Keys)) 
                    {
                        this.collectionPersonal[k] = o.collectionPersonal[k];
                    }
                }
                if(o.isMark(53))
                {
                        this.chargeMoney = o.chargeMoney;
                }
                if(o.isMark(54))
                {
                        this.collectionAllReward = o.collectionAllReward;
                }
                if(o.isMark(55))
                {
                        this.collectionPersonalReward = o.collectionPersonalReward;
                }
			}
		}

		/// <summary>
		/// Removes the elements listed in o's marked object lists from this object's matching
		/// lists: items, character, levels, achievements, dailyTasks, startTasks and weeklyTasks.
		/// Lists are edited in place without setters or callbacks, so the marks on this object are
		/// not changed. Every other marked field of o is ignored, and a null o does nothing.
		/// </summary>
		public void Remove1(PPlayer o)
		{
			if(o != null)
			{
                if(o.isMark(2))
                {
                    // Each incoming element removes at most one entry, the first one IndexOf finds
                    // by Equals. For example, this.items [A, B, A] and o.items [A] leave [B, A].
                    foreach (PItem o1 in o.items)
                    {
                        int ind = this.items.IndexOf (o1);
                        if (ind >= 0)
                        {
                            this.items.RemoveAt (ind);
                        }
                    }
                }
                if(o.isMark(5))
                {
                    foreach (PCharacter o1 in o.character)
                    {
                        int ind = this.character.IndexOf (o1);
                        if (ind >= 0)
                        {
                            this.character.RemoveAt (ind);
                        }
                    }
                }
                if(o.isMark(13))
                {
                    foreach (PLevel o1 in o.levels)
                    {
                        int ind = this.levels.IndexOf (o1);
                        if (ind >= 0)
                        {
                            this.levels.RemoveAt (ind);
                        }
                    }
                }
                if(o.isMark(22))
                {
                    foreach (PAchievement o1 in o.achievements)
                    {
                        int ind = this.achievements.IndexOf (o1);
                        if (ind >= 0)
                        {
                            this.achievements.RemoveAt (ind);
                        }
                    }
                }
                if(o.isMark(25))
                {
                    foreach (PDailyTask o1 in o.dailyTasks)
                    {
                        int ind = this.dailyTasks.IndexOf (o1);
                        if (ind >= 0)
                        {
                            this.dailyTasks.RemoveAt (ind);
                        }
                    }
                }
                if(o.isMark(37))
                {
                    foreach (PStartTask o1 in o.startTasks)
                    {
                        int ind = this.startTasks.IndexOf (o1);
                        if (ind >= 0)
                        {
                            this.startTasks.RemoveAt (ind);
                        }
                    }
                }
                if(o.isMark(45))
                {
                    foreach (PWeeklyTask o1 in o.weeklyTasks)
                    {
                        int ind = this.weeklyTasks.IndexOf (o1);
                        if (ind >= 0)
                        {
                            this.weeklyTasks.RemoveAt (ind);
                        }
                    }
                }
			}
		}
    }
}
