/*
 * Holds one character record for the network protocol. Each of its 26 fields has a number, and
 * every setter calls mark with that number so the record knows which fields are present. write
 * calls writeStamps and then writes only the marked fields in ascending field order. read calls
 * readStamps first, and the marks it then tests decide which fields follow in that same order, so
 * the two methods must stay in step whenever a field is added or reordered. copyfrom copies
 * through that round trip, while Replace1, Replace2 and Remove1 merge another partial record field
 * by field, with Replace2 and Remove1 matching equipment items by Equals.
 */
using g.net;
namespace com.tellaren.legend.net.protocol {
public class PCharacter : GProtocolClass{
	private int _id;
	private int _characterId;
	private short _lv;
	private int _exp;
	private sbyte _trait;
	private int _equipment1;
	private sbyte _skill1Lv;
	private sbyte _skill2Lv;
	private sbyte _skill3Lv;
	private sbyte _skill4Lv;
	private sbyte[] _playerId;
	private string _playerName;
	private short _playerLv;
	private sbyte _isFriend;
	private int _equipment2;
	private int _equipment3;
	private int _equipment4;
	private bool _locked;
	private sbyte _plus;
	private short _encHp;
	private short _encStr;
	private short _encDef;
	private short _encInt;
	private short _encRes;
	private System.DateTime _lastLoginTime;
	private System.Collections.Generic.List<PItem> _equipments;
	/// <summary>
	/// Insert callbacks keyed by field number. Only key 26 is used in this class; the callback is
	/// stored as object and cast back to OnInsertEquipments inside Replace2.
	/// </summary>
	public System.Collections.Generic.Dictionary< int, object > delegateFunctions = new System.Collections.Generic.Dictionary< int, object >();
	public PCharacter() {
	}
	/// <summary>
	/// True once field 1 has been assigned through its setter, including the assignment made by
	/// read; the other Has methods do the same for their own field numbers.
	/// </summary>
	public bool HasId(){ 
		return isMark(1); 
	}
	public int id { 
		get { 
			return _id; 
		}
		// Any assignment marks field 1, even one that stores the value already held, so the field
		// will then be written and copied by Replace1 and Replace2.
		set { 
			_id = value;
			mark(1);
		} 
	}
	public bool HasCharacterId(){ 
		return isMark(2); 
	}
	public int characterId { 
		get { 
			return _characterId; 
		}
		set { 
			_characterId = value;
			mark(2);
		} 
	}
	public bool HasLv(){ 
		return isMark(3); 
	}
	public short lv { 
		get { 
			return _lv; 
		}
		set { 
			_lv = value;
			mark(3);
		} 
	}
	public bool HasExp(){ 
		return isMark(4); 
	}
	public int exp { 
		get { 
			return _exp; 
		}
		set { 
			_exp = value;
			mark(4);
		} 
	}
	public bool HasTrait(){ 
		return isMark(5); 
	}
	public sbyte trait { 
		get { 
			return _trait; 
		}
		set { 
			_trait = value;
			mark(5);
		} 
	}
	public bool HasEquipment1(){ 
		return isMark(6); 
	}
	public int equipment1 { 
		get { 
			return _equipment1; 
		}
		set { 
			_equipment1 = value;
			mark(6);
		} 
	}
	public bool HasSkill1Lv(){ 
		return isMark(7); 
	}
	public sbyte skill1Lv { 
		get { 
			return _skill1Lv; 
		}
		set { 
			_skill1Lv = value;
			mark(7);
		} 
	}
	public bool HasSkill2Lv(){ 
		return isMark(8); 
	}
	public sbyte skill2Lv { 
		get { 
			return _skill2Lv; 
		}
		set { 
			_skill2Lv = value;
			mark(8);
		} 
	}
	public bool HasSkill3Lv(){ 
		return isMark(9); 
	}
	public sbyte skill3Lv { 
		get { 
			return _skill3Lv; 
		}
		set { 
			_skill3Lv = value;
			mark(9);
		} 
	}
	public bool HasSkill4Lv(){ 
		return isMark(10); 
	}
	public sbyte skill4Lv { 
		get { 
			return _skill4Lv; 
		}
		set { 
			_skill4Lv = value;
			mark(10);
		} 
	}
	public bool HasPlayerId(){ 
		return isMark(11); 
	}
	public sbyte[] playerId { 
		get { 
			return _playerId; 
		}
		set { 
			_playerId = value;
			mark(11);
		} 
	}
	public bool HasPlayerName(){ 
		return isMark(12); 
	}
	public string playerName { 
		get { 
			return _playerName; 
		}
		set { 
			_playerName = value;
			mark(12);
		} 
	}
	public bool HasPlayerLv(){ 
		return isMark(13); 
	}
	public short playerLv { 
		get { 
			return _playerLv; 
		}
		set { 
			_playerLv = value;
			mark(13);
		} 
	}
	public bool HasIsFriend(){ 
		return isMark(14); 
	}
	public sbyte isFriend { 
		get { 
			return _isFriend; 
		}
		set { 
			_isFriend = value;
			mark(14);
		} 
	}
	public bool HasEquipment2(){ 
		return isMark(15); 
	}
	public int equipment2 { 
		get { 
			return _equipment2; 
		}
		set { 
			_equipment2 = value;
			mark(15);
		} 
	}
	public bool HasEquipment3(){ 
		return isMark(16); 
	}
	public int equipment3 { 
		get { 
			return _equipment3; 
		}
		set { 
			_equipment3 = value;
			mark(16);
		} 
	}
	public bool HasEquipment4(){ 
		return isMark(17); 
	}
	public int equipment4 { 
		get { 
			return _equipment4; 
		}
		set { 
			_equipment4 = value;
			mark(17);
		} 
	}
	public bool HasLocked(){ 
		return isMark(18); 
	}
	public bool locked { 
		get { 
			return _locked; 
		}
		set { 
			_locked = value;
			mark(18);
		} 
	}
	public bool HasPlus(){ 
		return isMark(19); 
	}
	public sbyte plus { 
		get { 
			return _plus; 
		}
		set { 
			_plus = value;
			mark(19);
		} 
	}
	public bool HasEncHp(){ 
		return isMark(20); 
	}
	public short encHp { 
		get { 
			return _encHp; 
		}
		set { 
			_encHp = value;
			mark(20);
		} 
	}
	public bool HasEncStr(){ 
		return isMark(21); 
	}
	public short encStr { 
		get { 
			return _encStr; 
		}
		set { 
			_encStr = value;
			mark(21);
		} 
	}
	public bool HasEncDef(){ 
		return isMark(22); 
	}
	public short encDef { 
		get { 
			return _encDef; 
		}
		set { 
			_encDef = value;
			mark(22);
		} 
	}
	public bool HasEncInt(){ 
		return isMark(23); 
	}
	public short encInt { 
		get { 
			return _encInt; 
		}
		set { 
			_encInt = value;
			mark(23);
		} 
	}
	public bool HasEncRes(){ 
		return isMark(24); 
	}
	public short encRes { 
		get { 
			return _encRes; 
		}
		set { 
			_encRes = value;
			mark(24);
		} 
	}
	public bool HasLastLoginTime(){ 
		return isMark(25); 
	}
	public System.DateTime lastLoginTime { 
		get { 
			return _lastLoginTime; 
		}
		set { 
			_lastLoginTime = value;
			mark(25);
		} 
	}
	/// <summary>
	/// Called by Replace2 with the equipment items it appended to an existing list.
	/// </summary>
	public delegate void OnInsertEquipments(System.Collections.Generic.List<PItem> value);
	/// <summary>
	/// Stores the callback under key 26, replacing any earlier one, so at most one is active.
	/// </summary>
	public void AddEquipmentsDelegate(OnInsertEquipments dfunc){
		if(!delegateFunctions.ContainsKey(26)){
			delegateFunctions.Add(26, dfunc);
		}else{
			delegateFunctions[26] = dfunc;
		}
	}
	public bool HasEquipments(){ 
		return isMark(26); 
	}
	public System.Collections.Generic.List<PItem> equipments { 
		get { 
			return _equipments; 
		}
		// Assigning a new list marks field 26; the in-place changes that Replace2 and Remove1 make
		// to the list do not go through this setter.
		set { 
			_equipments = value;
			mark(26);
		} 
	}
	/// <summary>
	/// Fields arrive in ascending field order and only when marked, so the order of the blocks
	/// below must match write exactly.
	/// </summary>
	override public void read(g.utils.GByteBuf buf) {
		readStamps(buf);
		if(isMark(1)) {
			int val1 = 0;
			// A width byte comes before this int: 1 means one signed byte follows, 2 a short, and
			// any other value a full int. For example, bytes 1 and 0xFF give -1 through the sbyte
			// cast. characterId, exp and equipment1 to equipment4 are read with the same scheme.
			byte fid2 = buf.ReadByte();
			if(fid2 == 1) {
				val1 = (sbyte)buf.ReadByte();
			}else if(fid2 == 2) {
				val1 = buf.ReadShort();
			}else{
				val1 = buf.ReadInt();
			}
			this.id = val1;
		} 
		if(isMark(2)) {
			int val3 = 0;
			byte fid4 = buf.ReadByte();
			if(fid4 == 1) {
				val3 = (sbyte)buf.ReadByte();
			}else if(fid4 == 2) {
				val3 = buf.ReadShort();
			}else{
				val3 = buf.ReadInt();
			}
			this.characterId = val3;
		} 
		if(isMark(3)) {
			this.lv = buf.ReadShort();
		} 
		if(isMark(4)) {
			int val5 = 0;
			byte fid6 = buf.ReadByte();
			if(fid6 == 1) {
				val5 = (sbyte)buf.ReadByte();
			}else if(fid6 == 2) {
				val5 = buf.ReadShort();
			}else{
				val5 = buf.ReadInt();
			}
			this.exp = val5;
		} 
		if(isMark(5)) {
			this.trait = (sbyte)buf.ReadByte();
		} 
		if(isMark(6)) {
			int val7 = 0;
			byte fid8 = buf.ReadByte();
			if(fid8 == 1) {
				val7 = (sbyte)buf.ReadByte();
			}else if(fid8 == 2) {
				val7 = buf.ReadShort();
			}else{
				val7 = buf.ReadInt();
			}
			this.equipment1 = val7;
		} 
		if(isMark(7)) {
			this.skill1Lv = (sbyte)buf.ReadByte();
		} 
		if(isMark(8)) {
			this.skill2Lv = (sbyte)buf.ReadByte();
		} 
		if(isMark(9)) {
			this.skill3Lv = (sbyte)buf.ReadByte();
		} 
		if(isMark(10)) {
			this.skill4Lv = (sbyte)buf.ReadByte();
		} 
		if(isMark(11)) {
			// Length-prefixed: a short count followed by that many signed bytes.
			short len9 = buf.ReadShort();
			this.playerId = buf.ReadSBytes(len9);
		} 
		if(isMark(12)) {
			this.playerName = buf.ReadString();
		} 
		if(isMark(13)) {
			this.playerLv = buf.ReadShort();
		} 
		if(isMark(14)) {
			this.isFriend = (sbyte)buf.ReadByte();
		} 
		if(isMark(15)) {
			int val10 = 0;
			byte fid11 = buf.ReadByte();
			if(fid11 == 1) {
				val10 = (sbyte)buf.ReadByte();
			}else if(fid11 == 2) {
				val10 = buf.ReadShort();
			}else{
				val10 = buf.ReadInt();
			}
			this.equipment2 = val10;
		} 
		if(isMark(16)) {
			int val12 = 0;
			byte fid13 = buf.ReadByte();
			if(fid13 == 1) {
				val12 = (sbyte)buf.ReadByte();
			}else if(fid13 == 2) {
				val12 = buf.ReadShort();
			}else{
				val12 = buf.ReadInt();
			}
			this.equipment3 = val12;
		} 
		if(isMark(17)) {
			int val14 = 0;
			byte fid15 = buf.ReadByte();
			if(fid15 == 1) {
				val14 = (sbyte)buf.ReadByte();
			}else if(fid15 == 2) {
				val14 = buf.ReadShort();
			}else{
				val14 = buf.ReadInt();
			}
			this.equipment4 = val14;
		} 
		if(isMark(18)) {
			this.locked = buf.ReadBool();
		} 
		if(isMark(19)) {
			this.plus = (sbyte)buf.ReadByte();
		} 
		if(isMark(20)) {
			this.encHp = buf.ReadShort();
		} 
		if(isMark(21)) {
			this.encStr = buf.ReadShort();
		} 
		if(isMark(22)) {
			this.encDef = buf.ReadShort();
		} 
		if(isMark(23)) {
			this.encInt = buf.ReadShort();
		} 
		if(isMark(24)) {
			this.encRes = buf.ReadShort();
		} 
		if(isMark(25)) {
			System.DateTime dt = new System.DateTime(1970, 1, 1);
			// The int counts seconds from the DateTime built just above. Multiplying by 1000L
			// turns it into a long millisecond value before it is added, and the factory's
			// OffsetMillisecond is then added on top. For example, 86400 moves the date forward
			// one day before the offset is applied.
			System.DateTime tmp16 = dt.AddMilliseconds(buf.ReadInt() * 1000L).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
			this.lastLoginTime = tmp16;
		}  
		if(isMark(26)) {
			// A short item count comes first, then a null check before each item. A null entry
			// stays null in the list, so positions match what was sent.
			short num17 = buf.ReadShort();
			this.equipments = new System.Collections.Generic.List<PItem>((int)num17);
			for(int i18 = 0; i18 < num17; i18++) {
				PItem obj20 = null;
				if(!isNullGProtocolClass(buf)) {
					obj20 = new PItem();
					obj20.read(buf);
				}
				equipments.Add(obj20);
			}
		}             
	}
	/// <summary>
	/// Mirrors read: writeStamps first, then each marked field in ascending order through the
	/// basicWrite overload for its type. Unmarked fields take no space.
	/// </summary>
	override public void write(g.utils.GByteBuf buf) {
		writeStamps(buf);
		if(isMark(1)) {
			basicWrite( buf, this.id);
		} 
		if(isMark(2)) {
			basicWrite( buf, this.characterId);
		} 
		if(isMark(3)) {
			basicWrite( buf, this.lv);
		} 
		if(isMark(4)) {
			basicWrite( buf, this.exp);
		} 
		if(isMark(5)) {
			basicWrite( buf, this.trait);
		} 
		if(isMark(6)) {
			basicWrite( buf, this.equipment1);
		} 
		if(isMark(7)) {
			basicWrite( buf, this.skill1Lv);
		} 
		if(isMark(8)) {
			basicWrite( buf, this.skill2Lv);
		} 
		if(isMark(9)) {
			basicWrite( buf, this.skill3Lv);
		} 
		if(isMark(10)) {
			basicWrite( buf, this.skill4Lv);
		} 
		if(isMark(11)) {
			basicWrite( buf, this.playerId);
		} 
		if(isMark(12)) {
			basicWrite( buf, this.playerName);
		} 
		if(isMark(13)) {
			basicWrite( buf, this.playerLv);
		} 
		if(isMark(14)) {
			basicWrite( buf, this.isFriend);
		} 
		if(isMark(15)) {
			basicWrite( buf, this.equipment2);
		} 
		if(isMark(16)) {
			basicWrite( buf, this.equipment3);
		} 
		if(isMark(17)) {
			basicWrite( buf, this.equipment4);
		} 
		if(isMark(18)) {
			basicWrite( buf, this.locked);
		} 
		if(isMark(19)) {
			basicWrite( buf, this.plus);
		} 
		if(isMark(20)) {
			basicWrite( buf, this.encHp);
		} 
		if(isMark(21)) {
			basicWrite( buf, this.encStr);
		} 
		if(isMark(22)) {
			basicWrite( buf, this.encDef);
		} 
		if(isMark(23)) {
			basicWrite( buf, this.encInt);
		} 
		if(isMark(24)) {
			basicWrite( buf, this.encRes);
		} 
		if(isMark(25)) {
			basicWrite( buf, this.lastLoginTime);
		} 
		if(isMark(26)) {
			basicWrite<PItem>( buf, this.equipments);
		}             
	}
	/// <summary>
	/// Highest field number this class marks.
	/// </summary>
	override public int maxFid(){
		return 26;
	}
	/// <summary>
	/// Class number for this type; each class in these files returns a different value.
	/// </summary>
	override public int cid(){
		return 11;
	}
	/// <summary>
	/// Copies by writing from into a fresh buffer and reading it back, so only the fields marked on
	/// from are taken. The equipments list and its items are built anew by read rather than shared
	/// with from, and fields not marked on from keep their current values.
	/// </summary>
	public void copyfrom(PCharacter from){
		g.utils.GByteBuf writeTo = new g.utils.GByteBuf();
		from.write(writeTo);
		this.read(writeTo);
	}
	/// <summary>
	/// Uses only id, matching Equals: 17 * 37 + id, so id 5 gives 634.
	/// </summary>
	public override int GetHashCode() {
		int hash = 17;
		{ {hash = 37 * hash + this.id;} }
		return hash;
	}
	/// <summary>
	/// Two characters are equal when their ids match, whatever their other fields; null or any
	/// other type gives false.
	/// </summary>
	public override bool Equals(object obj) {
		if(obj is PCharacter) {
			PCharacter o = (PCharacter)obj;
			if(this.id  != o.id) {
				return false;
			}
			return true;
		}else{
			return false;
		}
	}
	/// <summary>
	/// Copies every field marked on o through the setters, so each copied field becomes marked here
	/// too. The equipments list is taken by reference and is then shared with o. Does nothing when
	/// o is null.
	/// </summary>
	public void Replace1(PCharacter o){
		if(o == null) {return;}
		if(o.isMark(1)){
			this.id = o.id;
		}
		if(o.isMark(2)){
			this.characterId = o.characterId;
		}
		if(o.isMark(3)){
			this.lv = o.lv;
		}
		if(o.isMark(4)){
			this.exp = o.exp;
		}
		if(o.isMark(5)){
			this.trait = o.trait;
		}
		if(o.isMark(6)){
			this.equipment1 = o.equipment1;
		}
		if(o.isMark(7)){
			this.skill1Lv = o.skill1Lv;
		}
		if(o.isMark(8)){
			this.skill2Lv = o.skill2Lv;
		}
		if(o.isMark(9)){
			this.skill3Lv = o.skill3Lv;
		}
		if(o.isMark(10)){
			this.skill4Lv = o.skill4Lv;
		}
		if(o.isMark(11)){
			this.playerId = o.playerId;
		}
		if(o.isMark(12)){
			this.playerName = o.playerName;
		}
		if(o.isMark(13)){
			this.playerLv = o.playerLv;
		}
		if(o.isMark(14)){
			this.isFriend = o.isFriend;
		}
		if(o.isMark(15)){
			this.equipment2 = o.equipment2;
		}
		if(o.isMark(16)){
			this.equipment3 = o.equipment3;
		}
		if(o.isMark(17)){
			this.equipment4 = o.equipment4;
		}
		if(o.isMark(18)){
			this.locked = o.locked;
		}
		if(o.isMark(19)){
			this.plus = o.plus;
		}
		if(o.isMark(20)){
			this.encHp = o.encHp;
		}
		if(o.isMark(21)){
			this.encStr = o.encStr;
		}
		if(o.isMark(22)){
			this.encDef = o.encDef;
		}
		if(o.isMark(23)){
			this.encInt = o.encInt;
		}
		if(o.isMark(24)){
			this.encRes = o.encRes;
		}
		if(o.isMark(25)){
			this.lastLoginTime = o.lastLoginTime;
		}
		if(o.isMark(26)){
			this.equipments = o.equipments;
		}
	}
	/// <summary>
	/// Works like Replace1, except that equipments are merged rather than replaced when this record
	/// already has a list.
	/// </summary>
	public void Replace2(PCharacter o){
		if(o == null) {return;}
		if(o.isMark(1)){
			this.id = o.id;
		}
		if(o.isMark(2)){
			this.characterId = o.characterId;
		}
		if(o.isMark(3)){
			this.lv = o.lv;
		}
		if(o.isMark(4)){
			this.exp = o.exp;
		}
		if(o.isMark(5)){
			this.trait = o.trait;
		}
		if(o.isMark(6)){
			this.equipment1 = o.equipment1;
		}
		if(o.isMark(7)){
			this.skill1Lv = o.skill1Lv;
		}
		if(o.isMark(8)){
			this.skill2Lv = o.skill2Lv;
		}
		if(o.isMark(9)){
			this.skill3Lv = o.skill3Lv;
		}
		if(o.isMark(10)){
			this.skill4Lv = o.skill4Lv;
		}
		if(o.isMark(11)){
			this.playerId = o.playerId;
		}
		if(o.isMark(12)){
			this.playerName = o.playerName;
		}
		if(o.isMark(13)){
			this.playerLv = o.playerLv;
		}
		if(o.isMark(14)){
			this.isFriend = o.isFriend;
		}
		if(o.isMark(15)){
			this.equipment2 = o.equipment2;
		}
		if(o.isMark(16)){
			this.equipment3 = o.equipment3;
		}
		if(o.isMark(17)){
			this.equipment4 = o.equipment4;
		}
		if(o.isMark(18)){
			this.locked = o.locked;
		}
		if(o.isMark(19)){
			this.plus = o.plus;
		}
		if(o.isMark(20)){
			this.encHp = o.encHp;
		}
		if(o.isMark(21)){
			this.encStr = o.encStr;
		}
		if(o.isMark(22)){
			this.encDef = o.encDef;
		}
		if(o.isMark(23)){
			this.encInt = o.encInt;
		}
		if(o.isMark(24)){
			this.encRes = o.encRes;
		}
		if(o.isMark(25)){
			this.lastLoginTime = o.lastLoginTime;
		}
		if(o.isMark(26)){
			// With no list yet, o's list is shared by reference. A non-null list can only have
			// come through the setter, so field 26 is already marked and the in-place merge needs
			// no mark call.
			if(this.equipments == null) {
				this.equipments = o.equipments;
			}else{
				System.Object calltmp21 = null;
				// A registered callback makes the loop collect the items it appends. The callback
				// is then called once after the loop, even when nothing was appended and the list
				// is empty.
				if(delegateFunctions.ContainsKey(26)){
					calltmp21 = delegateFunctions[26];
				}
				System.Collections.Generic.List<PItem> list22 = null;
				if(calltmp21 != null){
					list22 = new System.Collections.Generic.List<PItem >();
				}
				// Items are matched by PItem's Equals: a match is updated in place by its own
				// Replace2, and anything else is appended. For example, with items A and B here
				// and, in o, A2 (equal to A) and C, A takes A2's marked fields, C is appended and
				// the callback receives [C].
				foreach(var v in o.equipments) {
					int i = this.equipments.IndexOf(v);
					if(i >= 0) {
						this.equipments[i].Replace2(v);
					}else{
						this.equipments.Add(v);
						if(list22 != null){
							list22.Add(v); 
						}
					}
				}
				if(calltmp21 != null){
					((OnInsertEquipments)calltmp21)(list22);
				}
			}
		}
	}
	/// <summary>
	/// For each item in o's equipments, removes the first item here that Equals it. Items with no
	/// match are skipped, later duplicates here stay, and the other fields of o are ignored.
	/// </summary>
	public void Remove1(PCharacter o){
		if(o == null){ return; }
		if(o.isMark(26)){
			foreach(var v in o.equipments) {
				int i = this.equipments.IndexOf(v);
				if(i >= 0) {
					this.equipments.RemoveAt(i);
				}
			}
		}
	}
}
}
