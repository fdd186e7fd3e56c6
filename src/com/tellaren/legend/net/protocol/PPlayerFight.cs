/*
 * Stores a record of optional fields, each tied to a numeric mark that says whether the field is
 * present, and moves that record to and from a byte buffer. A property setter stores the value and
 * sets its mark, and the matching Has method queries that mark. read and write first handle the
 * stamps, then visit only the marked fields in ascending mark order. Replace1 and Replace2 apply
 * another instance's marked fields onto this one. Replace2 also merges lists, the map and nested
 * objects in place, and reports newly appended list items through delegates kept in
 * delegateFunctions. Remove1 strips matching list items, and copyfrom clones by writing then
 * reading back.
 */
namespace com.tellaren.legend.net.protocol {
	/// <summary>
	/// Mark ids are sparse (1, 2, 6, 7, 8, 13–22, 32, 35, 36, 38–40, 45–51, 53, 54). A field's id
	/// must be the same in its Has method, setter, read, write, Replace1 and Replace2, because
	/// nothing in the stream names a field and the id alone decides its slot.
	/// </summary>
	public class PPlayerFight : g.net.GProtocolClass {
		/// <summary>
		/// Replace2 invokes this with the formations it appended because no equal element already
		/// existed. It runs only when the local list was non-null and a delegate is registered
		/// under key 8, and the list passed in may be empty.
		/// </summary>
		public delegate void OnInsertBattleFormation(System.Collections.Generic.List<com.tellaren.legend.net.protocol.PBattleFormation> value);
		/// <summary>
		/// Same contract as the formation delegate, but for the list under mark 45, with PIdNum
		/// items.
		/// </summary>
		public delegate void OnInsertPlayerFightSPList(System.Collections.Generic.List<com.tellaren.legend.net.protocol.PIdNum> value);
		/// <summary>
		/// read assigns backing fields like this one directly, without calling mark. It relies on
		/// the marks already in place when it checks isMark.
		/// </summary>
		private int _energy;
		/// <summary>
		/// 体力
		/// </summary>
		public bool HasEnergy() {
			// A field counts as present after its setter runs or after a read that found its mark
			// set. Assigning 0 or any default value still counts as present.
			return isMark((int)1);
		}
		public int energy {
			set {
				this._energy = value;
				// The mark is set even when the value is unchanged, so the next write still sends
				// the field.
				mark((int)1);
			}
			get {
				return this._energy;
			}
		}
		private System.DateTime _energyTime;
		/// <summary>
		/// 体力回满的时间
		/// </summary>
		public bool HasEnergyTime() {
			return isMark((int)2);
		}
		/// <summary>
		/// Only whole seconds survive a trip through read, because read rebuilds the time from an
		/// int count of seconds.
		/// </summary>
		public System.DateTime energyTime {
			set {
				this._energyTime = value;
				mark((int)2);
			}
			get {
				return this._energyTime;
			}
		}
		private sbyte _energyBuyCount;
		/// <summary>
		/// 体力购买次数
		/// </summary>
		public bool HasEnergyBuyCount() {
			return isMark((int)6);
		}
		/// <summary>
		/// An sbyte holds only -128 to 127, so larger counts cannot be stored in this field.
		/// </summary>
		public sbyte energyBuyCount {
			set {
				this._energyBuyCount = value;
				mark((int)6);
			}
			get {
				return this._energyBuyCount;
			}
		}
		private System.DateTime _energyBuyTime;
		/// <summary>
		/// 上次购买时间
		/// </summary>
		public bool HasEnergyBuyTime() {
			return isMark((int)7);
		}
		public System.DateTime energyBuyTime {
			set {
				this._energyBuyTime = value;
				mark((int)7);
			}
			get {
				return this._energyBuyTime;
			}
		}
		private System.Collections.Generic.List<com.tellaren.legend.net.protocol.PBattleFormation> _battleFormation;
		/// <summary>
		/// 战斗阵型
		/// </summary>
		public bool HasBattleFormation() {
			return isMark((int)8);
		}
		/// <summary>
		/// Only one delegate is kept per mark, so a second registration replaces the first rather
		/// than adding to it. It is stored as object under key 8 and cast back in Replace2, so that
		/// key must always hold this delegate type.
		/// </summary>
		public void AddBattleFormationDelegate(OnInsertBattleFormation dfunc) {
			if (!this.delegateFunctions.ContainsKey((int)8)) {
				this.delegateFunctions.Add((int)8, dfunc);
			} else {
				this.delegateFunctions[(int)8] = dfunc;
			}
		}
		public System.Collections.Generic.List<com.tellaren.legend.net.protocol.PBattleFormation> battleFormation {
			set {
				// The list is kept by reference. Later edits through the caller's reference change
				// this object too, and they do not set the mark again.
				this._battleFormation = value;
				mark((int)8);
			}
			get {
				return this._battleFormation;
			}
		}
		private int _infinityLastLoseId;
		public bool HasInfinityLastLoseId() {
			return isMark((int)13);
		}
		public int infinityLastLoseId {
			set {
				this._infinityLastLoseId = value;
				mark((int)13);
			}
			get {
				return this._infinityLastLoseId;
			}
		}
		private short _infinityLastLoseCount;
		public bool HasInfinityLastLoseCount() {
			return isMark((int)14);
		}
		public short infinityLastLoseCount {
			set {
				this._infinityLastLoseCount = value;
				mark((int)14);
			}
			get {
				return this._infinityLastLoseCount;
			}
		}
		private sbyte _infinityCount;
		public bool HasInfinityCount() {
			return isMark((int)15);
		}
		/// <summary>
		/// Same sbyte range limit as energyBuyCount.
		/// </summary>
		public sbyte infinityCount {
			set {
				this._infinityCount = value;
				mark((int)15);
			}
			get {
				return this._infinityCount;
			}
		}
		private System.DateTime _infinityLastTime;
		public bool HasInfinityLastTime() {
			return isMark((int)16);
		}
		public System.DateTime infinityLastTime {
			set {
				this._infinityLastTime = value;
				mark((int)16);
			}
			get {
				return this._infinityLastTime;
			}
		}
		private int _infinityLevelId;
		public bool HasInfinityLevelId() {
			return isMark((int)17);
		}
		public int infinityLevelId {
			set {
				this._infinityLevelId = value;
				mark((int)17);
			}
			get {
				return this._infinityLevelId;
			}
		}
		private bool _arenaEnemyRefresh;
		public bool HasArenaEnemyRefresh() {
			return isMark((int)18);
		}
		public bool arenaEnemyRefresh {
			set {
				this._arenaEnemyRefresh = value;
				mark((int)18);
			}
			get {
				return this._arenaEnemyRefresh;
			}
		}
		private System.DateTime _arenaInfoTime;
		public bool HasArenaInfoTime() {
			return isMark((int)19);
		}
		public System.DateTime arenaInfoTime {
			set {
				this._arenaInfoTime = value;
				mark((int)19);
			}
			get {
				return this._arenaInfoTime;
			}
		}
		private sbyte _arenaFightCount;
		public bool HasArenaFightCount() {
			return isMark((int)20);
		}
		public sbyte arenaFightCount {
			set {
				this._arenaFightCount = value;
				mark((int)20);
			}
			get {
				return this._arenaFightCount;
			}
		}
		private System.DateTime _arenaFightTime;
		public bool HasArenaFightTime() {
			return isMark((int)21);
		}
		public System.DateTime arenaFightTime {
			set {
				this._arenaFightTime = value;
				mark((int)21);
			}
			get {
				return this._arenaFightTime;
			}
		}
		private sbyte _arenaBuyCount;
		public bool HasArenaBuyCount() {
			return isMark((int)22);
		}
		public sbyte arenaBuyCount {
			set {
				this._arenaBuyCount = value;
				mark((int)22);
			}
			get {
				return this._arenaBuyCount;
			}
		}
		private int _bestRanking;
		public bool HasBestRanking() {
			return isMark((int)32);
		}
		public int bestRanking {
			set {
				this._bestRanking = value;
				mark((int)32);
			}
			get {
				return this._bestRanking;
			}
		}
		private int _lastBattleFormationId;
		/// <summary>
		/// 上次阵法选择的
		/// </summary>
		public bool HasLastBattleFormationId() {
			return isMark((int)35);
		}
		public int lastBattleFormationId {
			set {
				this._lastBattleFormationId = value;
				mark((int)35);
			}
			get {
				return this._lastBattleFormationId;
			}
		}
		private System.DateTime _arenaLastRecoveryTime;
		/// <summary>
		/// 竞技场Boss上一恢复点
		/// </summary>
		public bool HasArenaLastRecoveryTime() {
			return isMark((int)36);
		}
		public System.DateTime arenaLastRecoveryTime {
			set {
				this._arenaLastRecoveryTime = value;
				mark((int)36);
			}
			get {
				return this._arenaLastRecoveryTime;
			}
		}
		private System.DateTime _infinityLastRecoveryTime;
		/// <summary>
		/// 无尽副本上一次恢复状态时间
		/// </summary>
		public bool HasInfinityLastRecoveryTime() {
			return isMark((int)38);
		}
		public System.DateTime infinityLastRecoveryTime {
			set {
				this._infinityLastRecoveryTime = value;
				mark((int)38);
			}
			get {
				return this._infinityLastRecoveryTime;
			}
		}
		private short _infinityBuyCount;
		/// <summary>
		/// 无尽副本可购买次数
		/// </summary>
		public bool HasInfinityBuyCount() {
			return isMark((int)39);
		}
		/// <summary>
		/// A short holds up to 32767, and read takes it as a plain short with no width tag.
		/// </summary>
		public short infinityBuyCount {
			set {
				this._infinityBuyCount = value;
				mark((int)39);
			}
			get {
				return this._infinityBuyCount;
			}
		}
		private System.DateTime _infinityLastBuyTime;
		/// <summary>
		/// 无尽副本上一次购买时间
		/// </summary>
		public bool HasInfinityLastBuyTime() {
			return isMark((int)40);
		}
		public System.DateTime infinityLastBuyTime {
			set {
				this._infinityLastBuyTime = value;
				mark((int)40);
			}
			get {
				return this._infinityLastBuyTime;
			}
		}
		private System.Collections.Generic.List<com.tellaren.legend.net.protocol.PIdNum> _playerFightSPList;
		/// <summary>
		/// 副本类型列表
		/// </summary>
		public bool HasPlayerFightSPList() {
			return isMark((int)45);
		}
		/// <summary>
		/// Same replace-rather-than-add behavior as AddBattleFormationDelegate, keyed by 45 and
		/// cast back to OnInsertPlayerFightSPList in Replace2.
		/// </summary>
		public void AddPlayerFightSPListDelegate(OnInsertPlayerFightSPList dfunc) {
			if (!this.delegateFunctions.ContainsKey((int)45)) {
				this.delegateFunctions.Add((int)45, dfunc);
			} else {
				this.delegateFunctions[(int)45] = dfunc;
			}
		}
		public System.Collections.Generic.List<com.tellaren.legend.net.protocol.PIdNum> playerFightSPList {
			set {
				this._playerFightSPList = value;
				mark((int)45);
			}
			get {
				return this._playerFightSPList;
			}
		}
		private PPlayerFightFiend _fiendInfo;
		/// <summary>
		/// 妖魔入侵信息
		/// </summary>
		public bool HasFiendInfo() {
			return isMark((int)46);
		}
		/// <summary>
		/// Held by reference. Replace2 may later update this same instance in place rather than
		/// swap in a new one.
		/// </summary>
		public PPlayerFightFiend fiendInfo {
			set {
				this._fiendInfo = value;
				mark((int)46);
			}
			get {
				return this._fiendInfo;
			}
		}
		private int _tournamentFightCount;
		public bool HasTournamentFightCount() {
			return isMark((int)47);
		}
		public int tournamentFightCount {
			set {
				this._tournamentFightCount = value;
				mark((int)47);
			}
			get {
				return this._tournamentFightCount;
			}
		}
		private int _tournamentBuyCount;
		public bool HasTournamentBuyCount() {
			return isMark((int)48);
		}
		/// <summary>
		/// Unlike the sbyte and short counters, this int is read in the tagged variable-width form.
		/// </summary>
		public int tournamentBuyCount {
			set {
				this._tournamentBuyCount = value;
				mark((int)48);
			}
			get {
				return this._tournamentBuyCount;
			}
		}
		private System.DateTime _tournamentLastRecoveryTime;
		public bool HasTournamentLastRecoveryTime() {
			return isMark((int)49);
		}
		public System.DateTime tournamentLastRecoveryTime {
			set {
				this._tournamentLastRecoveryTime = value;
				mark((int)49);
			}
			get {
				return this._tournamentLastRecoveryTime;
			}
		}
		private System.Collections.Generic.Dictionary<int, com.tellaren.legend.net.protocol.PLevelPass> _levelsHistory;
		public bool HasLevelsHistory() {
			return isMark((int)50);
		}
		/// <summary>
		/// Keys are ints read straight from the stream. A repeated key makes read throw from
		/// Dictionary.Add.
		/// </summary>
		public System.Collections.Generic.Dictionary<int, com.tellaren.legend.net.protocol.PLevelPass> levelsHistory {
			set {
				this._levelsHistory = value;
				mark((int)50);
			}
			get {
				return this._levelsHistory;
			}
		}
		private int _volunteerId;
		/// <summary>
		/// 玩家已点击的志愿者
		/// </summary>
		public bool HasVolunteerId() {
			return isMark((int)51);
		}
		public int volunteerId {
			set {
				this._volunteerId = value;
				mark((int)51);
			}
			get {
				return this._volunteerId;
			}
		}
		private PDungeonFight _dungeon;
		/// <summary>
		/// 地牢副本
		/// </summary>
		public bool HasDungeon() {
			return isMark((int)53);
		}
		/// <summary>
		/// dungeon and dungeonEvent share the PDungeonFight type but are independent fields under
		/// marks 53 and 54.
		/// </summary>
		public PDungeonFight dungeon {
			set {
				this._dungeon = value;
				mark((int)53);
			}
			get {
				return this._dungeon;
			}
		}
		private PDungeonFight _dungeonEvent;
		/// <summary>
		/// 地牢副本
		/// </summary>
		public bool HasDungeonEvent() {
			return isMark((int)54);
		}
		public PDungeonFight dungeonEvent {
			set {
				this._dungeonEvent = value;
				mark((int)54);
			}
			get {
				return this._dungeonEvent;
			}
		}
		public PPlayerFight() {
		}
		public override void read(g.utils.GByteBuf buf) {
			// The stamps come first and fix which marks are set. Every field below is then read
			// only if marked, in ascending mark order, and this sequence must mirror write
			// exactly. A field whose mark is clear keeps whatever value it held before.
			readStamps(buf);
			// Compact int: a tag byte picks the width. Tag 1 reads one more byte as a signed byte,
			// tag 2 reads a short, and any other tag reads a full int. For example, tag 2 followed
			// by a short holding 300 gives energy 300.
			if (isMark((int)1)) {
				this._energy = 0;
				byte t = (byte)buf.ReadByte();
				if (t == 1) {
					this._energy = (System.SByte)buf.ReadByte();
				} else if (t == 2) {
					this._energy = (System.Int16)buf.ReadShort();
				} else {
					this._energy = (int)buf.ReadInt();
				}
			}
			if (isMark((int)2)) {
				// The time arrives as an int of whole seconds since 1970-01-01. Multiplying by
				// 1000 gives milliseconds, and GProtocolFactory.OffsetMillisecond is then added.
				// For example, 86400 becomes 1970-01-02 00:00 plus the offset. The result keeps
				// DateTimeKind.Unspecified from the constructor.
				System.DateTime st2 = new System.DateTime(1970, 1, 1);
				System.DateTime temp2 = st2.AddMilliseconds((double)(long)buf.ReadInt() * 1000l);
				this._energyTime = temp2.AddMilliseconds(com.tellaren.legend.net.protocol.GProtocolFactory.OffsetMillisecond);
			}
			if (isMark((int)6)) {
				this._energyBuyCount = (System.SByte)buf.ReadByte();
			}
			if (isMark((int)7)) {
				System.DateTime st7 = new System.DateTime(1970, 1, 1);
				System.DateTime temp7 = st7.AddMilliseconds((double)(long)buf.ReadInt() * 1000l);
				this._energyBuyTime = temp7.AddMilliseconds(com.tellaren.legend.net.protocol.GProtocolFactory.OffsetMillisecond);
			}
			if (isMark((int)8)) {
				// List format: a short count, then a null check before each element body. A
				// flagged null is added as null, so positions match the sender's. A count of 0
				// gives an empty, non-null list, and a negative count makes the List capacity
				// constructor throw ArgumentOutOfRangeException.
				System.Int16 t = (short)buf.ReadShort();
				// This goes through the property, which sets mark 8 again. The loop then fills the
				// backing field that now points at this new list.
				this.battleFormation = new System.Collections.Generic.List<com.tellaren.legend.net.protocol.PBattleFormation>((int)t);
				for (int i = 0; i < t; i++) {
					com.tellaren.legend.net.protocol.PBattleFormation v = null;
					if (!isNullGProtocolClass(buf)) {
						v = new com.tellaren.legend.net.protocol.PBattleFormation();
						v.read(buf);
					}
					this._battleFormation.Add(v);
				}
			}
			if (isMark((int)13)) {
				this._infinityLastLoseId = 0;
				byte t = (byte)buf.ReadByte();
				if (t == 1) {
					this._infinityLastLoseId = (System.SByte)buf.ReadByte();
				} else if (t == 2) {
					this._infinityLastLoseId = (System.Int16)buf.ReadShort();
				} else {
					this._infinityLastLoseId = (int)buf.ReadInt();
				}
			}
			if (isMark((int)14)) {
				this._infinityLastLoseCount = (short)buf.ReadShort();
			}
			if (isMark((int)15)) {
				this._infinityCount = (System.SByte)buf.ReadByte();
			}
			if (isMark((int)16)) {
				System.DateTime st16 = new System.DateTime(1970, 1, 1);
				System.DateTime temp16 = st16.AddMilliseconds((double)(long)buf.ReadInt() * 1000l);
				this._infinityLastTime = temp16.AddMilliseconds(com.tellaren.legend.net.protocol.GProtocolFactory.OffsetMillisecond);
			}
			// Uses the same tag-byte width scheme as energy.
			if (isMark((int)17)) {
				this._infinityLevelId = 0;
				byte t = (byte)buf.ReadByte();
				if (t == 1) {
					this._infinityLevelId = (System.SByte)buf.ReadByte();
				} else if (t == 2) {
					this._infinityLevelId = (System.Int16)buf.ReadShort();
				} else {
					this._infinityLevelId = (int)buf.ReadInt();
				}
			}
			if (isMark((int)18)) {
				this._arenaEnemyRefresh = buf.ReadBool();
			}
			if (isMark((int)19)) {
				System.DateTime st19 = new System.DateTime(1970, 1, 1);
				System.DateTime temp19 = st19.AddMilliseconds((double)(long)buf.ReadInt() * 1000l);
				this._arenaInfoTime = temp19.AddMilliseconds(com.tellaren.legend.net.protocol.GProtocolFactory.OffsetMillisecond);
			}
			if (isMark((int)20)) {
				this._arenaFightCount = (System.SByte)buf.ReadByte();
			}
			if (isMark((int)21)) {
				System.DateTime st21 = new System.DateTime(1970, 1, 1);
				System.DateTime temp21 = st21.AddMilliseconds((double)(long)buf.ReadInt() * 1000l);
				this._arenaFightTime = temp21.AddMilliseconds(com.tellaren.legend.net.protocol.GProtocolFactory.OffsetMillisecond);
			}
			if (isMark((int)22)) {
				this._arenaBuyCount = (System.SByte)buf.ReadByte();
			}
			if (isMark((int)32)) {
				this._bestRanking = 0;
				byte t = (byte)buf.ReadByte();
				if (t == 1) {
					this._bestRanking = (System.SByte)buf.ReadByte();
				} else if (t == 2) {
					this._bestRanking = (System.Int16)buf.ReadShort();
				} else {
					this._bestRanking = (int)buf.ReadInt();
				}
			}
			if (isMark((int)35)) {
				this._lastBattleFormationId = 0;
				byte t = (byte)buf.ReadByte();
				if (t == 1) {
					this._lastBattleFormationId = (System.SByte)buf.ReadByte();
				} else if (t == 2) {
					this._lastBattleFormationId = (System.Int16)buf.ReadShort();
				} else {
					this._lastBattleFormationId = (int)buf.ReadInt();
				}
			}
			if (isMark((int)36)) {
				System.DateTime st36 = new System.DateTime(1970, 1, 1);
				System.DateTime temp36 = st36.AddMilliseconds((double)(long)buf.ReadInt() * 1000l);
				this._arenaLastRecoveryTime = temp36.AddMilliseconds(com.tellaren.legend.net.protocol.GProtocolFactory.OffsetMillisecond);
			}
			if (isMark((int)38)) {
				System.DateTime st38 = new System.DateTime(1970, 1, 1);
				System.DateTime temp38 = st38.AddMilliseconds((double)(long)buf.ReadInt() * 1000l);
				this._infinityLastRecoveryTime = temp38.AddMilliseconds(com.tellaren.legend.net.protocol.GProtocolFactory.OffsetMillisecond);
			}
			if (isMark((int)39)) {
				this._infinityBuyCount = (short)buf.ReadShort();
			}
			if (isMark((int)40)) {
				System.DateTime st40 = new System.DateTime(1970, 1, 1);
				System.DateTime temp40 = st40.AddMilliseconds((double)(long)buf.ReadInt() * 1000l);
				this._infinityLastBuyTime = temp40.AddMilliseconds(com.tellaren.legend.net.protocol.GProtocolFactory.OffsetMillisecond);
			}
			if (isMark((int)45)) {
				System.Int16 t = (short)buf.ReadShort();
				this.playerFightSPList = new System.Collections.Generic.List<com.tellaren.legend.net.protocol.PIdNum>((int)t);
				for (int i = 0; i < t; i++) {
					com.tellaren.legend.net.protocol.PIdNum v = null;
					if (!isNullGProtocolClass(buf)) {
						v = new com.tellaren.legend.net.protocol.PIdNum();
						v.read(buf);
					}
					this._playerFightSPList.Add(v);
				}
			}
			if (isMark((int)46)) {
				// A null marker skips the body and leaves _fiendInfo at its previous value rather
				// than clearing it.
				if (!isNullGProtocolClass(buf)) {
					this._fiendInfo = new com.tellaren.legend.net.protocol.PPlayerFightFiend();
					this._fiendInfo.read(buf);
				}
			}
			if (isMark((int)47)) {
				this._tournamentFightCount = 0;
				byte t = (byte)buf.ReadByte();
				if (t == 1) {
					this._tournamentFightCount = (System.SByte)buf.ReadByte();
				} else if (t == 2) {
					this._tournamentFightCount = (System.Int16)buf.ReadShort();
				} else {
					this._tournamentFightCount = (int)buf.ReadInt();
				}
			}
			if (isMark((int)48)) {
				this._tournamentBuyCount = 0;
				byte t = (byte)buf.ReadByte();
				if (t == 1) {
					this._tournamentBuyCount = (System.SByte)buf.ReadByte();
				} else if (t == 2) {
					this._tournamentBuyCount = (System.Int16)buf.ReadShort();
				} else {
					this._tournamentBuyCount = (int)buf.ReadInt();
				}
			}
			if (isMark((int)49)) {
				System.DateTime st49 = new System.DateTime(1970, 1, 1);
				System.DateTime temp49 = st49.AddMilliseconds((double)(long)buf.ReadInt() * 1000l);
				this._tournamentLastRecoveryTime = temp49.AddMilliseconds(com.tellaren.legend.net.protocol.GProtocolFactory.OffsetMillisecond);
			}
			if (isMark((int)50)) {
				// Map format: a short count, then for each entry an int key followed by a value.
				System.Int16 t = (short)buf.ReadShort();
				this.levelsHistory = new System.Collections.Generic.Dictionary<int, com.tellaren.legend.net.protocol.PLevelPass>((int)t);
				for (int i = 0; i < t; i++) {
					int vk = buf.ReadInt();
					com.tellaren.legend.net.protocol.PLevelPass vv = null;
					// The value is probed by marking the read position and reading an int. A 0
					// means null, and that int stays consumed. Any other value rewinds to the
					// mark, so PLevelPass.read sees its own leading int.
					buf.MarkReadOffset();
					bool isNull = buf.ReadInt() == 0;
					if (!isNull) {
						buf.ResetReadOffset();
						vv = new com.tellaren.legend.net.protocol.PLevelPass();
						vv.read(buf);
					}
					// Dictionary.Add throws ArgumentException on a repeated key, which ends the
					// read with the buffer only partly consumed.
					this.levelsHistory.Add(vk, vv);
				}
			}
			if (isMark((int)51)) {
				this._volunteerId = 0;
				byte t = (byte)buf.ReadByte();
				if (t == 1) {
					this._volunteerId = (System.SByte)buf.ReadByte();
				} else if (t == 2) {
					this._volunteerId = (System.Int16)buf.ReadShort();
				} else {
					this._volunteerId = (int)buf.ReadInt();
				}
			}
			if (isMark((int)53)) {
				// Same null-marker rule as fiendInfo: the previous dungeon value stays when the
				// marker says null.
				if (!isNullGProtocolClass(buf)) {
					this._dungeon = new com.tellaren.legend.net.protocol.PDungeonFight();
					this._dungeon.read(buf);
				}
			}
			if (isMark((int)54)) {
				if (!isNullGProtocolClass(buf)) {
					this._dungeonEvent = new com.tellaren.legend.net.protocol.PDungeonFight();
					this._dungeonEvent.read(buf);
				}
			}
		}
		public override void write(g.utils.GByteBuf buf) {
			// write mirrors read: stamps first, then every marked field in the same ascending
			// order. Each field goes through the basicWrite overload for its type, so a marked
			// field holding a default value is still sent.
			writeStamps(buf);
			if (isMark((int)1)) {
				basicWrite(buf, this._energy);
			}
			if (isMark((int)2)) {
				basicWrite(buf, this._energyTime);
			}
			if (isMark((int)6)) {
				basicWrite(buf, this._energyBuyCount);
			}
			if (isMark((int)7)) {
				basicWrite(buf, this._energyBuyTime);
			}
			if (isMark((int)8)) {
				// The generic overload writes the whole list. Its layout must match the
				// count-then-elements loop in read.
				this.basicWrite<com.tellaren.legend.net.protocol.PBattleFormation>(buf, this._battleFormation);
			}
			if (isMark((int)13)) {
				basicWrite(buf, this._infinityLastLoseId);
			}
			if (isMark((int)14)) {
				basicWrite(buf, this._infinityLastLoseCount);
			}
			if (isMark((int)15)) {
				basicWrite(buf, this._infinityCount);
			}
			if (isMark((int)16)) {
				basicWrite(buf, this._infinityLastTime);
			}
			if (isMark((int)17)) {
				basicWrite(buf, this._infinityLevelId);
			}
			if (isMark((int)18)) {
				basicWrite(buf, this._arenaEnemyRefresh);
			}
			if (isMark((int)19)) {
				basicWrite(buf, this._arenaInfoTime);
			}
			if (isMark((int)20)) {
				basicWrite(buf, this._arenaFightCount);
			}
			if (isMark((int)21)) {
				basicWrite(buf, this._arenaFightTime);
			}
			if (isMark((int)22)) {
				basicWrite(buf, this._arenaBuyCount);
			}
			if (isMark((int)32)) {
				basicWrite(buf, this._bestRanking);
			}
			if (isMark((int)35)) {
				basicWrite(buf, this._lastBattleFormationId);
			}
			if (isMark((int)36)) {
				basicWrite(buf, this._arenaLastRecoveryTime);
			}
			if (isMark((int)38)) {
				basicWrite(buf, this._infinityLastRecoveryTime);
			}
			if (isMark((int)39)) {
				basicWrite(buf, this._infinityBuyCount);
			}
			if (isMark((int)40)) {
				basicWrite(buf, this._infinityLastBuyTime);
			}
			if (isMark((int)45)) {
				this.basicWrite<com.tellaren.legend.net.protocol.PIdNum>(buf, this._playerFightSPList);
			}
			if (isMark((int)46)) {
				basicWrite(buf, this._fiendInfo);
			}
			if (isMark((int)47)) {
				basicWrite(buf, this._tournamentFightCount);
			}
			if (isMark((int)48)) {
				basicWrite(buf, this._tournamentBuyCount);
			}
			if (isMark((int)49)) {
				basicWrite(buf, this._tournamentLastRecoveryTime);
			}
			if (isMark((int)50)) {
				// The map counterpart, whose layout must match the key-then-probed-value loop in
				// read.
				this.basicWrite<com.tellaren.legend.net.protocol.PLevelPass>(buf, this._levelsHistory);
			}
			if (isMark((int)51)) {
				basicWrite(buf, this._volunteerId);
			}
			if (isMark((int)53)) {
				basicWrite(buf, this._dungeon);
			}
			if (isMark((int)54)) {
				basicWrite(buf, this._dungeonEvent);
			}
		}
		public override int maxFid() {
			// Returns 54, the highest mark id used by any field in this class.
			return (int)54;
		}
		public override int cid() {
			// Returns a fixed class number that does not depend on the instance.
			return (int)13;
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		/// <summary>
		/// Overwrites each field that o marks with o's value, and marks it here too. Fields o
		/// leaves unmarked are ignored, and a null o does nothing. Lists, the map and nested
		/// objects are taken by reference, so afterwards both instances share the same collection
		/// or object.
		/// </summary>
		public void Replace1(PPlayerFight o) {
			if (o == null)
				return;
			if (o.isMark((int)1)) {
				this.energy = o.energy;
			}
			if (o.isMark((int)2)) {
				this.energyTime = o.energyTime;
			}
			if (o.isMark((int)6)) {
				this.energyBuyCount = o.energyBuyCount;
			}
			if (o.isMark((int)7)) {
				this.energyBuyTime = o.energyBuyTime;
			}
			if (o.isMark((int)8)) {
				// List
				this.battleFormation = o.battleFormation;
			}
			if (o.isMark((int)13)) {
				this.infinityLastLoseId = o.infinityLastLoseId;
			}
			if (o.isMark((int)14)) {
				this.infinityLastLoseCount = o.infinityLastLoseCount;
			}
			if (o.isMark((int)15)) {
				this.infinityCount = o.infinityCount;
			}
			if (o.isMark((int)16)) {
				this.infinityLastTime = o.infinityLastTime;
			}
			if (o.isMark((int)17)) {
				this.infinityLevelId = o.infinityLevelId;
			}
			if (o.isMark((int)18)) {
				this.arenaEnemyRefresh = o.arenaEnemyRefresh;
			}
			if (o.isMark((int)19)) {
				this.arenaInfoTime = o.arenaInfoTime;
			}
			if (o.isMark((int)20)) {
				this.arenaFightCount = o.arenaFightCount;
			}
			if (o.isMark((int)21)) {
				this.arenaFightTime = o.arenaFightTime;
			}
			if (o.isMark((int)22)) {
				this.arenaBuyCount = o.arenaBuyCount;
			}
			if (o.isMark((int)32)) {
				this.bestRanking = o.bestRanking;
			}
			if (o.isMark((int)35)) {
				this.lastBattleFormationId = o.lastBattleFormationId;
			}
			if (o.isMark((int)36)) {
				this.arenaLastRecoveryTime = o.arenaLastRecoveryTime;
			}
			if (o.isMark((int)38)) {
				this.infinityLastRecoveryTime = o.infinityLastRecoveryTime;
			}
			if (o.isMark((int)39)) {
				this.infinityBuyCount = o.infinityBuyCount;
			}
			if (o.isMark((int)40)) {
				this.infinityLastBuyTime = o.infinityLastBuyTime;
			}
			if (o.isMark((int)45)) {
				// List
				this.playerFightSPList = o.playerFightSPList;
			}
			if (o.isMark((int)46)) {
				// replaceobj
				this.fiendInfo = o.fiendInfo;
			}
			if (o.isMark((int)47)) {
				this.tournamentFightCount = o.tournamentFightCount;
			}
			if (o.isMark((int)48)) {
				this.tournamentBuyCount = o.tournamentBuyCount;
			}
			if (o.isMark((int)49)) {
				this.tournamentLastRecoveryTime = o.tournamentLastRecoveryTime;
			}
			if (o.isMark((int)50)) {
				// Map
				this.levelsHistory = o.levelsHistory;
			}
			if (o.isMark((int)51)) {
				this.volunteerId = o.volunteerId;
			}
			if (o.isMark((int)53)) {
				// replaceobj
				this.dungeon = o.dungeon;
			}
			if (o.isMark((int)54)) {
				// replaceobj
				this.dungeonEvent = o.dungeonEvent;
			}
		}
		/// <summary>
		/// Scalars are handled as in Replace1, but containers are merged. A null local container
		/// adopts o's. Otherwise lists merge by element equality, the map merges by key, and nested
		/// objects merge through their own Replace2.
		/// </summary>
		public void Replace2(PPlayerFight o) {
			if (o == null)
				return;
			if (o.isMark((int)1)) {
				this.energy = o.energy;
			}
			if (o.isMark((int)2)) {
				this.energyTime = o.energyTime;
			}
			if (o.isMark((int)6)) {
				this.energyBuyCount = o.energyBuyCount;
			}
			if (o.isMark((int)7)) {
				this.energyBuyTime = o.energyBuyTime;
			}
			if (o.isMark((int)8)) {
				// List
				if (this.battleFormation == null) {
					this.battleFormation = o.battleFormation;
				} else {
					// The delegate is looked up, and the collector list is built, only when one is
					// registered. Without a delegate, no extra list is allocated.
					OnInsertBattleFormation onInsert8 = null;
					if (delegateFunctions.ContainsKey((int)8)) {
							  onInsert8 = (OnInsertBattleFormation)delegateFunctions[(int)8];
					  }
					System.Collections.Generic.List<com.tellaren.legend.net.protocol.PBattleFormation> insertItem8 = null;
					if (onInsert8 != null) {
							      insertItem8 = new System.Collections.Generic.List<com.tellaren.legend.net.protocol.PBattleFormation>();
					  }
					foreach (com.tellaren.legend.net.protocol.PBattleFormation item in o.battleFormation) {
							  // IndexOf uses PBattleFormation's Equals, and a match merges o's
							  // item into the existing element at its current position. For
							  // example, local [A, B] and incoming [B', C], where B' equals B,
							  // give [A, B merged, C] and report [C].
							  int index = this.battleFormation.IndexOf(item);
							  if (index >= 0) {
							  	    this.battleFormation[index].Replace2(item);
							  } else {
							  	    // The incoming object itself is appended, not a copy, so it is
							  	    // shared with o from then on.
							  	    this.battleFormation.Add(item);
							  	    if (insertItem8 != null) {
							  	    	insertItem8.Add(item);
							  	    }
							  }
					  }
					// This is called once after the loop, with an empty list when nothing was
					// appended.
					if (onInsert8 != null) {
							      onInsert8(insertItem8);
					  }
				}
			}
			if (o.isMark((int)13)) {
				this.infinityLastLoseId = o.infinityLastLoseId;
			}
			if (o.isMark((int)14)) {
				this.infinityLastLoseCount = o.infinityLastLoseCount;
			}
			if (o.isMark((int)15)) {
				this.infinityCount = o.infinityCount;
			}
			if (o.isMark((int)16)) {
				this.infinityLastTime = o.infinityLastTime;
			}
			if (o.isMark((int)17)) {
				this.infinityLevelId = o.infinityLevelId;
			}
			if (o.isMark((int)18)) {
				this.arenaEnemyRefresh = o.arenaEnemyRefresh;
			}
			if (o.isMark((int)19)) {
				this.arenaInfoTime = o.arenaInfoTime;
			}
			if (o.isMark((int)20)) {
				this.arenaFightCount = o.arenaFightCount;
			}
			if (o.isMark((int)21)) {
				this.arenaFightTime = o.arenaFightTime;
			}
			if (o.isMark((int)22)) {
				this.arenaBuyCount = o.arenaBuyCount;
			}
			if (o.isMark((int)32)) {
				this.bestRanking = o.bestRanking;
			}
			if (o.isMark((int)35)) {
				this.lastBattleFormationId = o.lastBattleFormationId;
			}
			if (o.isMark((int)36)) {
				this.arenaLastRecoveryTime = o.arenaLastRecoveryTime;
			}
			if (o.isMark((int)38)) {
				this.infinityLastRecoveryTime = o.infinityLastRecoveryTime;
			}
			if (o.isMark((int)39)) {
				this.infinityBuyCount = o.infinityBuyCount;
			}
			if (o.isMark((int)40)) {
				this.infinityLastBuyTime = o.infinityLastBuyTime;
			}
			if (o.isMark((int)45)) {
				// List
				if (this.playerFightSPList == null) {
					this.playerFightSPList = o.playerFightSPList;
				} else {
					OnInsertPlayerFightSPList onInsert45 = null;
					if (delegateFunctions.ContainsKey((int)45)) {
							  onInsert45 = (OnInsertPlayerFightSPList)delegateFunctions[(int)45];
					  }
					System.Collections.Generic.List<com.tellaren.legend.net.protocol.PIdNum> insertItem45 = null;
					if (onInsert45 != null) {
							      insertItem45 = new System.Collections.Generic.List<com.tellaren.legend.net.protocol.PIdNum>();
					  }
					foreach (com.tellaren.legend.net.protocol.PIdNum item in o.playerFightSPList) {
							  // Same merge rule as the formation list, using PIdNum's Equals for
							  // matching and its Replace2 for updating.
							  int index = this.playerFightSPList.IndexOf(item);
							  if (index >= 0) {
							  	    this.playerFightSPList[index].Replace2(item);
							  } else {
							  	    this.playerFightSPList.Add(item);
							  	    if (insertItem45 != null) {
							  	    	insertItem45.Add(item);
							  	    }
							  }
					  }
					if (onInsert45 != null) {
							      onInsert45(insertItem45);
					  }
				}
			}
			// Merges into the existing fiendInfo object, if there is one, instead of swapping it,
			// so any holders of the current reference see the update.
			if (o.isMark((int)46)) {
				if (this.fiendInfo == null) {
					this.fiendInfo = o.fiendInfo;
				} else {
					this.fiendInfo.Replace2(o.fiendInfo);
				}
			}
			if (o.isMark((int)47)) {
				this.tournamentFightCount = o.tournamentFightCount;
			}
			if (o.isMark((int)48)) {
				this.tournamentBuyCount = o.tournamentBuyCount;
			}
			if (o.isMark((int)49)) {
				this.tournamentLastRecoveryTime = o.tournamentLastRecoveryTime;
			}
			if (o.isMark((int)50)) {
				// Map
				if (this.levelsHistory == null) {
					this.levelsHistory = o.levelsHistory;
				} else {
				// The incoming keys are copied into a list first. Each key then overwrites or adds
				// the local entry, and local keys absent from o are kept. For example, local {1:a,
				// 2:b} with incoming {2:c, 3:d} becomes {1:a, 2:c, 3:d}.
				System.Collections.Generic.List<int> keyList = new System.Collections.Generic.List<int>(o.levelsHistory.Keys);
				foreach (int key in keyList) {
						  // Entry values are replaced whole and shared by reference. They are not
						  // merged through PLevelPass's own Replace2 the way list elements are.
						  this.levelsHistory[key] = o.levelsHistory[key];
				  }
				}
			}
			if (o.isMark((int)51)) {
				this.volunteerId = o.volunteerId;
			}
			// dungeon and dungeonEvent follow the same merge-in-place rule as fiendInfo above.
			if (o.isMark((int)53)) {
				// replaceobj
				if (this.dungeon == null) {
					this.dungeon = o.dungeon;
				} else {
					this.dungeon.Replace2(o.dungeon);
				}
			}
			if (o.isMark((int)54)) {
				// replaceobj
				if (this.dungeonEvent == null) {
					this.dungeonEvent = o.dungeonEvent;
				} else {
					this.dungeonEvent.Replace2(o.dungeonEvent);
				}
			}
		}
		/// <summary>
		/// For each item in o's two lists, removes the first local element that compares equal. No
		/// other field, no mark and no delegate is touched. For example, local [A, A, B] minus [A]
		/// leaves [A, B]. Both local lists must be non-null whenever o marks them.
		/// </summary>
		public void Remove1(PPlayerFight o) {
			if (o == null)
				return;
			if (o.isMark((int)8)) {
				// List
				foreach (com.tellaren.legend.net.protocol.PBattleFormation item in o.battleFormation) {
						  int index = this.battleFormation.IndexOf(item);
						  if (index >= 0) {
						  	    this.battleFormation.RemoveAt(index);
						  }
				  }
			}
			if (o.isMark((int)45)) {
				// List
				foreach (com.tellaren.legend.net.protocol.PIdNum item in o.playerFightSPList) {
						  int index = this.playerFightSPList.IndexOf(item);
						  if (index >= 0) {
						  	    this.playerFightSPList.RemoveAt(index);
						  }
				  }
			}
		}
		/// <summary>
		/// Maps a mark id to a registered insert delegate, stored as object. The code here sets and
		/// reads only keys 8 and 45.
		/// </summary>
		public System.Collections.Generic.Dictionary<int, object> delegateFunctions = new System.Collections.Generic.Dictionary<int, object>();
		/// <summary>
		/// Clones by serializing from into a fresh buffer and reading it back. Lists, the map and
		/// nested objects therefore arrive as new instances rather than shared references. Only
		/// fields marked on from are overwritten here, registered delegates are not copied, and a
		/// null from throws at the write call.
		/// </summary>
		public void copyfrom(com.tellaren.legend.net.protocol.PPlayerFight from) {
			g.utils.GByteBuf buf = new g.utils.GByteBuf();
			from.write(buf);
			read(buf);
		}
	}
}
