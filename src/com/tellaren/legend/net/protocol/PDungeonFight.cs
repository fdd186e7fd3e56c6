/*
 * Carries the state of a dungeon fight as 17 optional numbered fields. They mix scalars, a time, a
 * keyed map of PDungeonBuf, a list of PDungeonEnemy, a set of PDungeonCharacter and a nested
 * PChest. As in the other protocol classes, setters mark field numbers, write emits stamps and
 * then the marked fields in ascending order, and read consumes them in that same order, recursing
 * into nested classes through their own read. Replace1 overwrites marked fields wholesale, while
 * Replace2 merges the map, enemy list, character set and chest into the ones already held,
 * invoking callbacks stored in delegateFunctions under the field number with only the entries it
 * appended.
 */
using System;
using System.Collections.Generic;
using g.net;
using g.utils;

namespace com.tellaren.legend.net.protocol
{
        /// <summary>
        /// Field numbers run from 1 (dungeonLastTime) to 17 (treviIsUpdate) in declaration order.
        /// read, write, maxFid and both Replace methods all rely on that numbering.
        /// </summary>
        public class PDungeonFight : GProtocolClass {
                private DateTime _dungeonLastTime;
                private int _dungeonLevelId;
                private sbyte _dungeonLevelState;
                /// <summary>
                /// Values in this map may be null: read stores a null value whenever a value slot
                /// begins with a zero int.
                /// </summary>
                private Dictionary<int,PDungeonBuf> _dungeonBufList;
                private sbyte _chestCount;
                private bool _chestIsOpen;
                private int _dungeonCoin;
                private sbyte _dungeonLv;
                private int _dungeonRandseed;
                /// <summary>
                /// Entries can be null wherever isNullGProtocolClass flagged the slot during read.
                /// Replace2 and Remove1 match entries with IndexOf, which uses the Equals that
                /// PDungeonEnemy inherits, since none is declared in its own code.
                /// </summary>
                private List<PDungeonEnemy> _dungeonEnemyList;
                private int _dungeonResetNum;
                private bool _dungeonOver;
                /// <summary>
                /// This is the g.utils HashSet, not the System one. Replace2 walks it through
                /// Values() and matches members with Equals.
                /// </summary>
                private g.utils.HashSet<PDungeonCharacter> _dungeonCharacterList;
                private PChest _dungeonChestContent;
                private short _dungeonShowCharacterID;
                private long _dungeonEventId;
                private bool _treviIsUpdate;
                /// <summary>
                /// Maps a field number to a callback. The Add methods below fill keys 10 and 13,
                /// and Replace2 looks up exactly those two keys.
                /// </summary>
                public Dictionary<int, object> delegateFunctions = new Dictionary<int, object>();

                public PDungeonFight() {
                }

                public bool HasDungeonLastTime() {
                        return isMark(1);
                }

                public DateTime dungeonLastTime {
                        set {
                                this._dungeonLastTime = value;        
                                this.mark(1);                        
                        }
                        get {
                                return this._dungeonLastTime;
                        }
                }

                public bool HasDungeonLevelId() {
                        return isMark(2);
                }

                public int dungeonLevelId {
                        set {
                                this._dungeonLevelId = value;        
                                this.mark(2);                        
                        }
                        get {
                                return this._dungeonLevelId;
                        }
                }

                public bool HasDungeonLevelState() {
                        return isMark(3);
                }

                public sbyte dungeonLevelState {
                        set {
                                this._dungeonLevelState = value;        
                                this.mark(3);                        
                        }
                        get {
                                return this._dungeonLevelState;
                        }
                }

                public bool HasDungeonBufList() {
                        return isMark(4);
                }

                public Dictionary<int,PDungeonBuf> dungeonBufList {
                        set {
                                this._dungeonBufList = value;        
                                this.mark(4);                        
                        }
                        get {
                                return this._dungeonBufList;
                        }
                }

                public bool HasChestCount() {
                        return isMark(5);
                }

                public sbyte chestCount {
                        set {
                                this._chestCount = value;        
                                this.mark(5);                        
                        }
                        get {
                                return this._chestCount;
                        }
                }

                public bool HasChestIsOpen() {
                        return isMark(6);
                }

                public bool chestIsOpen {
                        set {
                                this._chestIsOpen = value;        
                                this.mark(6);                        
                        }
                        get {
                                return this._chestIsOpen;
                        }
                }

                public bool HasDungeonCoin() {
                        return isMark(7);
                }

                public int dungeonCoin {
                        set {
                                this._dungeonCoin = value;        
                                this.mark(7);                        
                        }
                        get {
                                return this._dungeonCoin;
                        }
                }

                public bool HasDungeonLv() {
                        return isMark(8);
                }

                public sbyte dungeonLv {
                        set {
                                this._dungeonLv = value;        
                                this.mark(8);                        
                        }
                        get {
                                return this._dungeonLv;
                        }
                }

                public bool HasDungeonRandseed() {
                        return isMark(9);
                }

                public int dungeonRandseed {
                        set {
                                this._dungeonRandseed = value;        
                                this.mark(9);                        
                        }
                        get {
                                return this._dungeonRandseed;
                        }
                }
                
                /// <summary>
                /// Receives only the enemies that Replace2 appended because no equal entry existed;
                /// entries merged in place are not passed.
                /// </summary>
                public delegate void OnInsertDungeonEnemyList(List<PDungeonEnemy> value);
                
                /// <summary>
                /// Registers the single callback for field 10, replacing any earlier one rather
                /// than adding a second. Dictionary.Add throws on an existing key, so that case
                /// assigns through the indexer instead.
                /// </summary>
                public void AddDungeonEnemyListDelegate(OnInsertDungeonEnemyList dfunc) {
                    if(!this.delegateFunctions.ContainsKey(10)){
                        this.delegateFunctions.Add(10, dfunc);
                    }else{
                        this.delegateFunctions[10] = dfunc;
                    }
                }

                public bool HasDungeonEnemyList() {
                        return isMark(10);
                }

                /// <summary>
                /// Assigning the list marks field 10 but never calls the insert callback; only
                /// Replace2 does that.
                /// </summary>
                public List<PDungeonEnemy> dungeonEnemyList {
                        set {
                                this._dungeonEnemyList = value;        
                                this.mark(10);                        
                        }
                        get {
                                return this._dungeonEnemyList;
                        }
                }

                public bool HasDungeonResetNum() {
                        return isMark(11);
                }

                public int dungeonResetNum {
                        set {
                                this._dungeonResetNum = value;        
                                this.mark(11);                        
                        }
                        get {
                                return this._dungeonResetNum;
                        }
                }

                public bool HasDungeonOver() {
                        return isMark(12);
                }

                public bool dungeonOver {
                        set {
                                this._dungeonOver = value;        
                                this.mark(12);                        
                        }
                        get {
                                return this._dungeonOver;
                        }
                }
                
                /// <summary>
                /// Receives only the characters that Replace2 added because no local member was
                /// equal to them.
                /// </summary>
                public delegate void OnInsertDungeonCharacterList(g.utils.HashSet<PDungeonCharacter> value);
                
                /// <summary>
                /// Registers or replaces the one callback for field 13, using the same
                /// Add-or-indexer split as the enemy-list version.
                /// </summary>
                public void AddDungeonCharacterListDelegate(OnInsertDungeonCharacterList dfunc) {
                    if(!this.delegateFunctions.ContainsKey(13)){
                        this.delegateFunctions.Add(13, dfunc);
                    }else{
                        this.delegateFunctions[13] = dfunc;
                    }
                }

                public bool HasDungeonCharacterList() {
                        return isMark(13);
                }

                public g.utils.HashSet<PDungeonCharacter> dungeonCharacterList {
                        set {
                                this._dungeonCharacterList = value;        
                                this.mark(13);                        
                        }
                        get {
                                return this._dungeonCharacterList;
                        }
                }

                public bool HasDungeonChestContent() {
                        return isMark(14);
                }

                public PChest dungeonChestContent {
                        set {
                                this._dungeonChestContent = value;        
                                this.mark(14);                        
                        }
                        get {
                                return this._dungeonChestContent;
                        }
                }

                public bool HasDungeonShowCharacterID() {
                        return isMark(15);
                }

                public short dungeonShowCharacterID {
                        set {
                                this._dungeonShowCharacterID = value;        
                                this.mark(15);                        
                        }
                        get {
                                return this._dungeonShowCharacterID;
                        }
                }

                public bool HasDungeonEventId() {
                        return isMark(16);
                }

                public long dungeonEventId {
                        set {
                                this._dungeonEventId = value;        
                                this.mark(16);                        
                        }
                        get {
                                return this._dungeonEventId;
                        }
                }

                public bool HasTreviIsUpdate() {
                        return isMark(17);
                }

                public bool treviIsUpdate {
                        set {
                                this._treviIsUpdate = value;        
                                this.mark(17);                        
                        }
                        get {
                                return this._treviIsUpdate;
                        }
                }
                /// <summary>
                /// readStamps must run first. Every later step reads only the marked fields, in the
                /// ascending order write uses, and nested objects read their own stamps and fields
                /// from the current buffer position.
                /// </summary>
                public override void read(GByteBuf buf) {
		        readStamps(buf);
                        if(isMark(1)){
                                // The time travels as a four-byte count of seconds after
                                // offsetTime. Multiplying by 1000L makes the product a long, so
                                // counts above about 2.1 million seconds do not overflow int.
                                // GProtocolFactory.OffsetMillisecond is then added on top. For
                                // example, 86400 seconds with a zero offset gives offsetTime plus
                                // one day, with DateTime.Kind left Unspecified.
                                DateTime offsetTime = new DateTime (1970, 1, 1);
                                DateTime date = offsetTime.AddMilliseconds (buf.ReadInt() * 1000L /*second->millisecond*/).AddMilliseconds (GProtocolFactory.OffsetMillisecond);
                                dungeonLastTime = date;
                        }
                        if(isMark(2)){
                                int tempdungeonLevelId = 0;
                                byte dungeonLevelIdsizeid = buf.ReadByte();
                                if(dungeonLevelIdsizeid == (byte)sizeof(byte)){
                                        tempdungeonLevelId = (sbyte)buf.ReadByte();
                                }else if(dungeonLevelIdsizeid == (byte)sizeof(short)){
                                        tempdungeonLevelId = buf.ReadShort();
                                }else{
                                        tempdungeonLevelId = buf.ReadInt();
                                }
                                dungeonLevelId = tempdungeonLevelId;
                        }
                        if(isMark(3)){
                                dungeonLevelState = (sbyte)buf.ReadByte();
                        }
                        if(isMark(4)){
                                // The map is a short entry count followed by pairs of a plain int
                                // key, with no size tag, and a value. Before each value the read
                                // position is marked and one int is peeked. Zero means a null
                                // value, and that int stays consumed. Any other value rewinds, so
                                // PDungeonBuf.read starts at that same int. A negative count makes
                                // the Dictionary constructor throw, and a repeated key makes Add
                                // throw.
                                short dungeonBufListKeyCount = buf.ReadShort();
                                Dictionary<int,PDungeonBuf> tempdungeonBufList = new Dictionary<int,PDungeonBuf>(dungeonBufListKeyCount);
                                for(int dungeonBufListKey = 0;dungeonBufListKey < dungeonBufListKeyCount; dungeonBufListKey++){
                                        int tempdungeonBufListKey = buf.ReadInt();
                                        PDungeonBuf tempdungeonBufList_val = null;
                                        buf.MarkReadOffset();
                                        bool dungeonBufListNull = buf.ReadInt() == 0;
                                        if(!dungeonBufListNull){
                                                buf.ResetReadOffset();
                                                tempdungeonBufList_val = new PDungeonBuf ();
                                                tempdungeonBufList_val.read(buf);
                                        }
                                        tempdungeonBufList.Add(tempdungeonBufListKey,tempdungeonBufList_val);
                                }
                                // The map is assigned only after the loop finishes, so a read that
                                // throws partway through leaves the previous map and its mark as
                                // they were.
                                dungeonBufList = tempdungeonBufList;
                        }
                        if(isMark(5)){
                                chestCount = (sbyte)buf.ReadByte();
                        }
                        if(isMark(6)){
                                chestIsOpen = buf.ReadBool();
                        }
                        if(isMark(7)){
                                int tempdungeonCoin = 0;
                                byte dungeonCoinsizeid = buf.ReadByte();
                                if(dungeonCoinsizeid == (byte)sizeof(byte)){
                                        tempdungeonCoin = (sbyte)buf.ReadByte();
                                }else if(dungeonCoinsizeid == (byte)sizeof(short)){
                                        tempdungeonCoin = buf.ReadShort();
                                }else{
                                        tempdungeonCoin = buf.ReadInt();
                                }
                                dungeonCoin = tempdungeonCoin;
                        }
                        if(isMark(8)){
                                dungeonLv = (sbyte)buf.ReadByte();
                        }
                        if(isMark(9)){
                                int tempdungeonRandseed = 0;
                                byte dungeonRandseedsizeid = buf.ReadByte();
                                if(dungeonRandseedsizeid == (byte)sizeof(byte)){
                                        tempdungeonRandseed = (sbyte)buf.ReadByte();
                                }else if(dungeonRandseedsizeid == (byte)sizeof(short)){
                                        tempdungeonRandseed = buf.ReadShort();
                                }else{
                                        tempdungeonRandseed = buf.ReadInt();
                                }
                                dungeonRandseed = tempdungeonRandseed;
                        }
                        if(isMark(10)){
                                short dungeonEnemyListsize = buf.ReadShort();
                                // Unlike the map, the list is assigned before it is filled, so
                                // entries show up in dungeonEnemyList as they are read. A null
                                // slot still adds an entry, so on success the list length equals
                                // the count read. For example, a count of 3 with the middle slot
                                // null gives a three-element list whose second element is null.
                                dungeonEnemyList = new List<PDungeonEnemy>(dungeonEnemyListsize);
                                for(int dungeonEnemyListkey = 0;dungeonEnemyListkey < dungeonEnemyListsize; dungeonEnemyListkey++){
                                        PDungeonEnemy tempdungeonEnemyList = null;
                                        if(!isNullGProtocolClass(buf)){
                                                tempdungeonEnemyList = new PDungeonEnemy ();
                                                tempdungeonEnemyList.read(buf);
                                        }
                                        dungeonEnemyList.Add(tempdungeonEnemyList);
                                }
                        }
                        if(isMark(11)){
                                int tempdungeonResetNum = 0;
                                byte dungeonResetNumsizeid = buf.ReadByte();
                                if(dungeonResetNumsizeid == (byte)sizeof(byte)){
                                        tempdungeonResetNum = (sbyte)buf.ReadByte();
                                }else if(dungeonResetNumsizeid == (byte)sizeof(short)){
                                        tempdungeonResetNum = buf.ReadShort();
                                }else{
                                        tempdungeonResetNum = buf.ReadInt();
                                }
                                dungeonResetNum = tempdungeonResetNum;
                        }
                        if(isMark(12)){
                                dungeonOver = buf.ReadBool();
                        }
                        if(isMark(13)){
                                short dungeonCharacterListsize = buf.ReadShort();
                                // Filled the same way as the enemy list, with null slots added as
                                // null members, into the g.utils HashSet sized from the count.
                                dungeonCharacterList = new g.utils.HashSet<PDungeonCharacter>(dungeonCharacterListsize);
                                for(int dungeonCharacterListkey = 0;dungeonCharacterListkey < dungeonCharacterListsize; dungeonCharacterListkey++){
                                        PDungeonCharacter tempdungeonCharacterList = null;
                                        if(!isNullGProtocolClass(buf)){
                                                tempdungeonCharacterList = new PDungeonCharacter ();
                                                tempdungeonCharacterList.read(buf);
                                        }
                                        dungeonCharacterList.Add(tempdungeonCharacterList);
                                }
                        }
                        // The && short-circuits, so the null check consumes nothing when field 14
                        // is unmarked. When the chest slot is null the property is not assigned,
                        // which leaves any earlier chest and its mark in place.
                        if(isMark(14) && !isNullGProtocolClass(buf)){
                                dungeonChestContent = new PChest ();
            dungeonChestContent.read(buf);
                        }
                        if(isMark(15)){
                                dungeonShowCharacterID = buf.ReadShort();
                        }
                        if(isMark(16)){
                                // dungeonEventId extends the size-tag scheme to long: tag 1 is a
                                // signed byte, 2 a short, 3 an int, and any other tag an
                                // eight-byte long. For example, tag 3 followed by the int 500
                                // gives 500L.
                                long tempdungeonEventId = 0;
                                byte dungeonEventIdsizeid = buf.ReadByte();
                                if(dungeonEventIdsizeid == (byte)sizeof(byte)){
                                        tempdungeonEventId = (sbyte)buf.ReadByte();
                                }else if(dungeonEventIdsizeid == (byte)sizeof(short)){
                                        tempdungeonEventId = buf.ReadShort();
                                }else if(dungeonEventIdsizeid == 3){
                                        tempdungeonEventId = buf.ReadInt();
                                }else{
                                        tempdungeonEventId = buf.ReadLong();
                                }
                                dungeonEventId = tempdungeonEventId;
                        }
                        if(isMark(17)){
                                treviIsUpdate = buf.ReadBool();
                        }
                }

                /// <summary>
                /// Mirrors read field for field. How basicWrite encodes the time, map, list, set
                /// and chest must match what read decodes for each of them, or every later field
                /// shifts.
                /// </summary>
                public override void write(GByteBuf buf) {
                        writeStamps(buf);
                        if(this.isMark(1)){
                                this.basicWrite(buf, dungeonLastTime);
                        }
                        if(this.isMark(2)){
                                this.basicWrite(buf, dungeonLevelId);
                        }
                        if(this.isMark(3)){
                                this.basicWrite(buf, dungeonLevelState);
                        }
                        if(this.isMark(4)){
                                this.basicWrite(buf, dungeonBufList);
                        }
                        if(this.isMark(5)){
                                this.basicWrite(buf, chestCount);
                        }
                        if(this.isMark(6)){
                                this.basicWrite(buf, chestIsOpen);
                        }
                        if(this.isMark(7)){
                                this.basicWrite(buf, dungeonCoin);
                        }
                        if(this.isMark(8)){
                                this.basicWrite(buf, dungeonLv);
                        }
                        if(this.isMark(9)){
                                this.basicWrite(buf, dungeonRandseed);
                        }
                        if(this.isMark(10)){
                                this.basicWrite(buf, dungeonEnemyList);
                        }
                        if(this.isMark(11)){
                                this.basicWrite(buf, dungeonResetNum);
                        }
                        if(this.isMark(12)){
                                this.basicWrite(buf, dungeonOver);
                        }
                        if(this.isMark(13)){
                                this.basicWrite(buf, dungeonCharacterList);
                        }
                        if(this.isMark(14)){
                                this.basicWrite(buf, dungeonChestContent);
                        }
                        if(this.isMark(15)){
                                this.basicWrite(buf, dungeonShowCharacterID);
                        }
                        if(this.isMark(16)){
                                this.basicWrite(buf, dungeonEventId);
                        }
                        if(this.isMark(17)){
                                this.basicWrite(buf, treviIsUpdate);
                        }
                }

                /// <summary>
                /// Matches the highest field number used by mark and isMark here.
                /// </summary>
                public override int maxFid() {
                        return 17;
                }

                public override int cid() {
                        return 48;
                }

                /// <summary>
                /// Round-trips through a fresh buffer. read constructs new enemies, characters, map
                /// values and chest, so those nested objects are not shared with from. Fields
                /// unmarked on from are not written and so are not assigned here.
                /// </summary>
                public void copyfrom(PDungeonFight from) {
                        GByteBuf buf = new GByteBuf();
                        from.write(buf);
                        read(buf);
                }

                public override int GetHashCode() {
                        return base.GetHashCode();
                }

                /// <summary>
                /// Copies each marked field of o by plain assignment, including the map, list, set
                /// and chest. Afterwards both objects hold the very same collection and chest
                /// instances, so a change made through one is seen through the other.
                /// </summary>
                public void Replace1(PDungeonFight o) {
                        if(o != null){
                                if(o.isMark(1)){
                                        this.dungeonLastTime = o.dungeonLastTime;
                                }
                                if(o.isMark(2)){
                                        this.dungeonLevelId = o.dungeonLevelId;
                                }
                                if(o.isMark(3)){
                                        this.dungeonLevelState = o.dungeonLevelState;
                                }
                                if(o.isMark(4)){
                                        this.dungeonBufList = o.dungeonBufList;
                                }
                                if(o.isMark(5)){
                                        this.chestCount = o.chestCount;
                                }
                                if(o.isMark(6)){
                                        this.chestIsOpen = o.chestIsOpen;
                                }
                                if(o.isMark(7)){
                                        this.dungeonCoin = o.dungeonCoin;
                                }
                                if(o.isMark(8)){
                                        this.dungeonLv = o.dungeonLv;
                                }
                                if(o.isMark(9)){
                                        this.dungeonRandseed = o.dungeonRandseed;
                                }
                                if(o.isMark(10)){
                                        this.dungeonEnemyList = o.dungeonEnemyList;
                                }
                                if(o.isMark(11)){
                                        this.dungeonResetNum = o.dungeonResetNum;
                                }
                                if(o.isMark(12)){
                                        this.dungeonOver = o.dungeonOver;
                                }
                                if(o.isMark(13)){
                                        this.dungeonCharacterList = o.dungeonCharacterList;
                                }
                                if(o.isMark(14)){
                                        this.dungeonChestContent = o.dungeonChestContent;
                                }
                                if(o.isMark(15)){
                                        this.dungeonShowCharacterID = o.dungeonShowCharacterID;
                                }
                                if(o.isMark(16)){
                                        this.dungeonEventId = o.dungeonEventId;
                                }
                                if(o.isMark(17)){
                                        this.treviIsUpdate = o.treviIsUpdate;
                                }
                        }
                }

                /// <summary>
                /// Scalar fields are overwritten just as in Replace1. Fields 4, 10, 13 and 14 are
                /// instead merged into what this object already holds, and o's instance is adopted
                /// when the local one is null.
                /// </summary>
                public void Replace2(PDungeonFight o) {
                        if(o != null){
                                if(o.isMark(1)){
                                        this.dungeonLastTime = o.dungeonLastTime;
                                }
                                if(o.isMark(2)){
                                        this.dungeonLevelId = o.dungeonLevelId;
                                }
                                if(o.isMark(3)){
                                        this.dungeonLevelState = o.dungeonLevelState;
                                }
                                if(o.isMark(4)){
                                        // The keys are copied first. Entries from o are added or
                                        // overwritten, and keys that o lacks are kept. A map missing
                                        // here starts empty.
                                        if(this.dungeonBufList == null){
                                                this.dungeonBufList = new Dictionary<int,PDungeonBuf>();
                                        }
                                        List<int> tempdungeonBufListkeys = new List<int>(o.dungeonBufList.Keys);
                                        foreach (int tempdungeonBufListkey in tempdungeonBufListkeys) {
                                                dungeonBufList [tempdungeonBufListkey] = o.dungeonBufList [tempdungeonBufListkey];
                                        }
                                }
                                if(o.isMark(5)){
                                        this.chestCount = o.chestCount;
                                }
                                if(o.isMark(6)){
                                        this.chestIsOpen = o.chestIsOpen;
                                }
                                if(o.isMark(7)){
                                        this.dungeonCoin = o.dungeonCoin;
                                }
                                if(o.isMark(8)){
                                        this.dungeonLv = o.dungeonLv;
                                }
                                if(o.isMark(9)){
                                        this.dungeonRandseed = o.dungeonRandseed;
                                }
                                if(o.isMark(10)){
                                    // With no local list, o's list instance is adopted as it is,
                                    // and no insert callback fires even though every entry is new
                                    // here.
                                    if(this.dungeonEnemyList == null){
                                        this.dungeonEnemyList = o.dungeonEnemyList;
                                    }else{
                                        object fun = null;
                                        if(this.delegateFunctions.ContainsKey(10)){
                                            fun = this.delegateFunctions[10];
                                        }
                                        
                                        // The collecting list exists only when a callback is
                                        // registered, so without one no extra list is allocated.
                                        List<PDungeonEnemy> tempdungeonEnemyList = null;
                                        if(fun != null){
                                            tempdungeonEnemyList = new List<PDungeonEnemy>();
                                        }
                                        foreach (PDungeonEnemy tempdungeonEnemyList_val in o.dungeonEnemyList) {
                                                // IndexOf finds the first local entry equal to the
                                                // incoming one. A match is merged in place through
                                                // PDungeonEnemy.Replace2; otherwise the incoming
                                                // object itself is appended. For example, with local
                                                // [A, B] and incoming [B2, C], where B2 equals B and
                                                // C matches nothing, B takes B2's marked fields, C
                                                // is appended, and the callback receives [C].
                                                int index = this.dungeonEnemyList.IndexOf(tempdungeonEnemyList_val);
                                                if(index >= 0){
                                                        this.dungeonEnemyList[index].Replace2(tempdungeonEnemyList_val);
                                                }else{
                                                        this.dungeonEnemyList.Add(tempdungeonEnemyList_val);
                                                        if(tempdungeonEnemyList != null){
                                                            tempdungeonEnemyList.Add(tempdungeonEnemyList_val);
                                                        }
                                                }
                                        }
                                        
                                        // Called once after the loop, even when nothing was
                                        // appended, in which case the callback gets an empty list.
                                        if(fun != null){
                                            (fun as OnInsertDungeonEnemyList)(tempdungeonEnemyList);
                                        }
                                    }
                                }
                                if(o.isMark(11)){
                                        this.dungeonResetNum = o.dungeonResetNum;
                                }
                                if(o.isMark(12)){
                                        this.dungeonOver = o.dungeonOver;
                                }
                                if(o.isMark(13)){
                                    // With no local set, o's set is adopted directly and no
                                    // callback fires. Otherwise each incoming member is checked by
                                    // a linear scan of the local members with Equals, stopping at
                                    // the first hit. That makes the merge cost up to one full pass
                                    // over the local set per incoming member.
                                    if(this.dungeonCharacterList == null){
                                        this.dungeonCharacterList = o.dungeonCharacterList;
                                    }else{
                                        object fun = null;
                                        if(this.delegateFunctions.ContainsKey(13)){
                                            fun = this.delegateFunctions[13];
                                        }
                                        
                                        g.utils.HashSet<PDungeonCharacter> tempdungeonCharacterList = null;
                                        if(fun != null){
                                            tempdungeonCharacterList = new g.utils.HashSet<PDungeonCharacter>();
                                        }
                                        foreach (PDungeonCharacter tempdungeonCharacterList_val in o.dungeonCharacterList.Values()) {
                                                bool isupdate = false;
                                                foreach (PDungeonCharacter tmptempdungeonCharacterList_val in dungeonCharacterList.Values()) {
                                                        if(tmptempdungeonCharacterList_val.Equals(tempdungeonCharacterList_val)){
                                                                tmptempdungeonCharacterList_val.Replace2(tempdungeonCharacterList_val);
                                                                isupdate = true;        
                                                                break;
                                                        }
                                                }
                                                // An unmatched member is added both to this set and
                                                // to the set handed to the callback.
                                                if(!isupdate){
                                                        dungeonCharacterList.Add(tempdungeonCharacterList_val);
                                                        if(tempdungeonCharacterList != null){
                                                            tempdungeonCharacterList.Add(tempdungeonCharacterList_val);
                                                        }
                                                }
                                        }
                                        
                                        // Invoked once after the merge, with an empty set if every
                                        // incoming member matched an existing one.
                                        if(fun != null){
                                            (fun as OnInsertDungeonCharacterList)(tempdungeonCharacterList);
                                        }
                                    }
                                }
                                if(o.isMark(14)){
                                        // The chest is merged into the current object, or adopted
                                        // from o when there is none locally yet.
                                        if(this.dungeonChestContent == null){
                                                this.dungeonChestContent = o.dungeonChestContent;
                                        }else{
                                                this.dungeonChestContent.Replace2(o.dungeonChestContent);
                                        }
                                }
                                if(o.isMark(15)){
                                        this.dungeonShowCharacterID = o.dungeonShowCharacterID;
                                }
                                if(o.isMark(16)){
                                        this.dungeonEventId = o.dungeonEventId;
                                }
                                if(o.isMark(17)){
                                        this.treviIsUpdate = o.treviIsUpdate;
                                }
                        }
                }

                /// <summary>
                /// Only field 10 is handled. For each enemy in o's list, the first equal entry in
                /// this list is removed, so two equal entries in o remove two local ones. Enemies
                /// with no match are skipped, and every other field stays untouched.
                /// </summary>
                public void Remove1(PDungeonFight o) {
                        if(o != null){
                                if(o.isMark(10)){
                                        foreach (PDungeonEnemy tempdungeonEnemyList_val in o.dungeonEnemyList) {
                                                int index = this.dungeonEnemyList.IndexOf(tempdungeonEnemyList_val);
                                                if(index >= 0){
                                                        this.dungeonEnemyList.RemoveAt(index);
                                                }
                                                
                                        }
                                }
                        }
                }

        }}
