/*
 * Carries one actor payload of sixteen optional fields, numbered 1 to 16, including nested
 * protocol objects and three lists, and converts it to and from a GByteBuf. Setters store a value
 * and set its numbered mark, and read and write handle only marked fields in number order after
 * the stamps. Replace1 copies marked fields by reference. Replace2 merges them into existing
 * nested objects and lists, and passes newly appended list items to handlers stored in
 * delegateFunctions under the field's number. Remove1 deletes matching list items.
 */
namespace com.tellaren.legend.net.protocol
{
    public class PActorContent : g.net.GProtocolClass {
		/// <summary>
		/// Maps a list field number (4, 9 or 16) to its insert handler. Replace2 casts each entry
		/// back to the matching OnInsert delegate type, so storing any other type under those keys
		/// would throw InvalidCastException there.
		/// </summary>
		public System.Collections.Generic.Dictionary<int, object> delegateFunctions = new System.Collections.Generic.Dictionary<int, object>();
		/// <summary>type</summary>
		private int _type;
		/// <summary>name</summary>
		private string _name;
		/// <summary>pid</summary>
		private sbyte[] _pid;
		/// <summary>mail</summary>
		private System.Collections.Generic.List<com.tellaren.legend.net.protocol.PMail> _mail;
		/// <summary>gameCoin</summary>
		private int _gameCoin;
		/// <summary>pSixthCharacter</summary>
		private com.tellaren.legend.net.protocol.PCharacter _pSixthCharacter;
		/// <summary>num</summary>
		private int _num;
		/// <summary>battleFormation</summary>
		private com.tellaren.legend.net.protocol.PBattleFormation _battleFormation;
		/// <summary>characterList</summary>
		private System.Collections.Generic.List<com.tellaren.legend.net.protocol.PCharacter> _characterList;
		/// <summary>npcid</summary>
		private int _npcid;
		/// <summary>pArenaBattleReport</summary>
		private com.tellaren.legend.net.protocol.PArenaBattleReport _pArenaBattleReport;
		/// <summary>portrait</summary>
		private short _portrait;
		/// <summary>lv</summary>
		private short _lv;
		/// <summary>id</summary>
		private int _id;
		/// <summary>goldCoin</summary>
		private int _goldCoin;
		/// <summary>itemsAndCharacters</summary>
		private System.Collections.Generic.List<com.tellaren.legend.net.protocol.PIdNum> _itemsAndCharacters;
		/// <summary>
		/// An insert delegate is called once per Replace2 merge of its list. It receives the items
		/// that were appended rather than merged into existing ones, and that list may be empty.
		/// </summary>
		public delegate void OnInsertMail(System.Collections.Generic.List<com.tellaren.legend.net.protocol.PMail> value);
		public delegate void OnInsertCharacterList(System.Collections.Generic.List<com.tellaren.legend.net.protocol.PCharacter> value);
		public delegate void OnInsertItemsAndCharacters(System.Collections.Generic.List<com.tellaren.legend.net.protocol.PIdNum> value);

		public bool HasType() {
			return isMark(1);
		}

		public int type {
			set {
				_type = value;
				mark(1);
			}

			get{
				return _type;
			}
		}

		public bool HasName() {
			return isMark(2);
		}

		public string name {
			set {
				_name = value;
				mark(2);
			}

			get{
				return _name;
			}
		}

		public bool HasPid() {
			return isMark(3);
		}

		public sbyte[] pid {
			set {
				_pid = value;
				mark(3);
			}

			get{
				return _pid;
			}
		}

		/// <summary>
		/// Registers or replaces the mail handler under key 4, the same number as the mail field;
		/// only one handler per list is kept. The other two Add...Delegate methods work the same
		/// way with keys 9 and 16.
		/// </summary>
		public void AddMailDelegate(OnInsertMail dfunc) {
			if (!delegateFunctions.ContainsKey(4)){
				delegateFunctions.Add(4, dfunc);
			}else{
			    delegateFunctions[4] = dfunc;
			}
		}
		
		public bool HasMail() {
			return isMark(4);
		}

		public System.Collections.Generic.List<com.tellaren.legend.net.protocol.PMail> mail {
			set {
				_mail = value;
				mark(4);
			}

			get{
				return _mail;
			}
		}

		public bool HasGameCoin() {
			return isMark(5);
		}

		public int gameCoin {
			set {
				_gameCoin = value;
				mark(5);
			}

			get{
				return _gameCoin;
			}
		}

		public bool HasPSixthCharacter() {
			return isMark(6);
		}

		public com.tellaren.legend.net.protocol.PCharacter pSixthCharacter {
			set {
				_pSixthCharacter = value;
				mark(6);
			}

			get{
				return _pSixthCharacter;
			}
		}

		public bool HasNum() {
			return isMark(7);
		}

		public int num {
			set {
				_num = value;
				mark(7);
			}

			get{
				return _num;
			}
		}

		public bool HasBattleFormation() {
			return isMark(8);
		}

		public com.tellaren.legend.net.protocol.PBattleFormation battleFormation {
			set {
				_battleFormation = value;
				mark(8);
			}

			get{
				return _battleFormation;
			}
		}

		public void AddCharacterListDelegate(OnInsertCharacterList dfunc) {
			if (!delegateFunctions.ContainsKey(9)){
				delegateFunctions.Add(9, dfunc);
			}else{
			    delegateFunctions[9] = dfunc;
			}
		}
		
		public bool HasCharacterList() {
			return isMark(9);
		}

		public System.Collections.Generic.List<com.tellaren.legend.net.protocol.PCharacter> characterList {
			set {
				_characterList = value;
				mark(9);
			}

			get{
				return _characterList;
			}
		}

		public bool HasNpcid() {
			return isMark(10);
		}

		public int npcid {
			set {
				_npcid = value;
				mark(10);
			}

			get{
				return _npcid;
			}
		}

		public bool HasPArenaBattleReport() {
			return isMark(11);
		}

		public com.tellaren.legend.net.protocol.PArenaBattleReport pArenaBattleReport {
			set {
				_pArenaBattleReport = value;
				mark(11);
			}

			get{
				return _pArenaBattleReport;
			}
		}

		public bool HasPortrait() {
			return isMark(12);
		}

		public short portrait {
			set {
				_portrait = value;
				mark(12);
			}

			get{
				return _portrait;
			}
		}

		public bool HasLv() {
			return isMark(13);
		}

		public short lv {
			set {
				_lv = value;
				mark(13);
			}

			get{
				return _lv;
			}
		}

		public bool HasId() {
			return isMark(14);
		}

		public int id {
			set {
				_id = value;
				mark(14);
			}

			get{
				return _id;
			}
		}

		public bool HasGoldCoin() {
			return isMark(15);
		}

		public int goldCoin {
			set {
				_goldCoin = value;
				mark(15);
			}

			get{
				return _goldCoin;
			}
		}

		public void AddItemsAndCharactersDelegate(OnInsertItemsAndCharacters dfunc) {
			if (!delegateFunctions.ContainsKey(16)){
				delegateFunctions.Add(16, dfunc);
			}else{
			    delegateFunctions[16] = dfunc;
			}
		}
		
		public bool HasItemsAndCharacters() {
			return isMark(16);
		}

		public System.Collections.Generic.List<com.tellaren.legend.net.protocol.PIdNum> itemsAndCharacters {
			set {
				_itemsAndCharacters = value;
				mark(16);
			}

			get{
				return _itemsAndCharacters;
			}
		}


		/// <summary>
		/// Must read fields in the same order that write emits them. Each value is assigned through
		/// its setter, so every field decoded here ends up marked on this object.
		/// </summary>
		public override void read(g.utils.GByteBuf buf) {
			readStamps(buf);
			//标记算法
			if (isMark(1)) {
			    // The header byte chooses the integer width: 1 reads one signed byte, 2 a short,
			    // and any other value a full int. The same scheme repeats for fields 5, 7, 10, 14
			    // and 15.
			    int len_type = 0;
			    byte type_header = (byte)buf.ReadByte();
			    if(type_header == 1)
			    {
			        len_type = unchecked((sbyte)buf.ReadByte());
			    }else if(type_header == 2)
			    {
			        len_type = buf.ReadShort();
			    }else
			    {
			        len_type = buf.ReadInt();
			    }
				type = len_type;
			}
			if (isMark(2)) {
				name = buf.ReadString();
			}
			if (isMark(3)) {
			    // The byte array is prefixed by a short length, and ReadSBytes then takes exactly
			    // that many bytes.
			    short len_pid = buf.ReadShort();
				pid = buf.ReadSBytes(len_pid);
			}
			if (isMark(4)) {
			    // A list field is a short count followed by one entry per element, and each entry
			    // is preceded by a null check on the stream. Null entries are kept as null, so the
			    // list length still equals the count. A negative count makes the List constructor
			    // throw ArgumentOutOfRangeException.
			    short len_mail = buf.ReadShort();
				mail = new System.Collections.Generic.List<com.tellaren.legend.net.protocol.PMail>(len_mail);
				for(short i=0;i<len_mail;i++) {
				    com.tellaren.legend.net.protocol.PMail v_mail = null;
				    if(!isNullGProtocolClass(buf)) {
							v_mail = new com.tellaren.legend.net.protocol.PMail();
						    v_mail.read(buf);
					}
					mail.Add(v_mail);
				}
			}
			if (isMark(5)) {
			    int len_gameCoin = 0;
			    byte gameCoin_header = (byte)buf.ReadByte();
			    if(gameCoin_header == 1)
			    {
			        len_gameCoin = unchecked((sbyte)buf.ReadByte());
			    }else if(gameCoin_header == 2)
			    {
			        len_gameCoin = buf.ReadShort();
			    }else
			    {
			        len_gameCoin = buf.ReadInt();
			    }
				gameCoin = len_gameCoin;
			}
			if (isMark(6)) {
				// A nested object is built only when the stream says it is present. Otherwise the
				// property is not assigned and keeps whatever value it had before.
				if(!isNullGProtocolClass(buf)) {
					pSixthCharacter = new com.tellaren.legend.net.protocol.PCharacter();
					pSixthCharacter.read(buf);
				}
			}
			if (isMark(7)) {
			    int len_num = 0;
			    byte num_header = (byte)buf.ReadByte();
			    if(num_header == 1)
			    {
			        len_num = unchecked((sbyte)buf.ReadByte());
			    }else if(num_header == 2)
			    {
			        len_num = buf.ReadShort();
			    }else
			    {
			        len_num = buf.ReadInt();
			    }
				num = len_num;
			}
			if (isMark(8)) {
				if(!isNullGProtocolClass(buf)) {
					battleFormation = new com.tellaren.legend.net.protocol.PBattleFormation();
					battleFormation.read(buf);
				}
			}
			if (isMark(9)) {
			    short len_characterList = buf.ReadShort();
				characterList = new System.Collections.Generic.List<com.tellaren.legend.net.protocol.PCharacter>(len_characterList);
				for(short j=0;j<len_characterList;j++) {
				    com.tellaren.legend.net.protocol.PCharacter v_characterList = null;
				    if(!isNullGProtocolClass(buf)) {
							v_characterList = new com.tellaren.legend.net.protocol.PCharacter();
						    v_characterList.read(buf);
					}
					characterList.Add(v_characterList);
				}
			}
			if (isMark(10)) {
			    int len_npcid = 0;
			    byte npcid_header = (byte)buf.ReadByte();
			    if(npcid_header == 1)
			    {
			        len_npcid = unchecked((sbyte)buf.ReadByte());
			    }else if(npcid_header == 2)
			    {
			        len_npcid = buf.ReadShort();
			    }else
			    {
			        len_npcid = buf.ReadInt();
			    }
				npcid = len_npcid;
			}
			if (isMark(11)) {
				if(!isNullGProtocolClass(buf)) {
					pArenaBattleReport = new com.tellaren.legend.net.protocol.PArenaBattleReport();
					pArenaBattleReport.read(buf);
				}
			}
			// portrait and lv are plain shorts with no header byte in front of them.
			if (isMark(12)) {
				portrait = buf.ReadShort();
			}
			if (isMark(13)) {
				lv = buf.ReadShort();
			}
			if (isMark(14)) {
			    int len_id = 0;
			    byte id_header = (byte)buf.ReadByte();
			    if(id_header == 1)
			    {
			        len_id = unchecked((sbyte)buf.ReadByte());
			    }else if(id_header == 2)
			    {
			        len_id = buf.ReadShort();
			    }else
			    {
			        len_id = buf.ReadInt();
			    }
				id = len_id;
			}
			if (isMark(15)) {
			    int len_goldCoin = 0;
			    byte goldCoin_header = (byte)buf.ReadByte();
			    if(goldCoin_header == 1)
			    {
			        len_goldCoin = unchecked((sbyte)buf.ReadByte());
			    }else if(goldCoin_header == 2)
			    {
			        len_goldCoin = buf.ReadShort();
			    }else
			    {
			        len_goldCoin = buf.ReadInt();
			    }
				goldCoin = len_goldCoin;
			}
			if (isMark(16)) {
			    short len_itemsAndCharacters = buf.ReadShort();
				itemsAndCharacters = new System.Collections.Generic.List<com.tellaren.legend.net.protocol.PIdNum>(len_itemsAndCharacters);
				for(short k=0;k<len_itemsAndCharacters;k++) {
				    com.tellaren.legend.net.protocol.PIdNum v_itemsAndCharacters = null;
				    if(!isNullGProtocolClass(buf)) {
							v_itemsAndCharacters = new com.tellaren.legend.net.protocol.PIdNum();
						    v_itemsAndCharacters.read(buf);
					}
					itemsAndCharacters.Add(v_itemsAndCharacters);
				}
			}
		}

		/// <summary>
		/// Writes marked fields in ascending number order, matching read. The three lists go
		/// through the generic basicWrite with their element type given explicitly.
		/// </summary>
		public override void write(g.utils.GByteBuf buf) {
			writeStamps(buf);
			//标记算法
			if (isMark(1)) {
				basicWrite(buf, type);
			}
			if (isMark(2)) {
				basicWrite(buf, name);
			}
			if (isMark(3)) {
				basicWrite(buf, pid);
			}
			if (isMark(4)) {
				this.basicWrite<com.tellaren.legend.net.protocol.PMail>(buf, mail);
			}
			if (isMark(5)) {
				basicWrite(buf, gameCoin);
			}
			if (isMark(6)) {
				basicWrite(buf, pSixthCharacter);
			}
			if (isMark(7)) {
				basicWrite(buf, num);
			}
			if (isMark(8)) {
				basicWrite(buf, battleFormation);
			}
			if (isMark(9)) {
				this.basicWrite<com.tellaren.legend.net.protocol.PCharacter>(buf, characterList);
			}
			if (isMark(10)) {
				basicWrite(buf, npcid);
			}
			if (isMark(11)) {
				basicWrite(buf, pArenaBattleReport);
			}
			if (isMark(12)) {
				basicWrite(buf, portrait);
			}
			if (isMark(13)) {
				basicWrite(buf, lv);
			}
			if (isMark(14)) {
				basicWrite(buf, id);
			}
			if (isMark(15)) {
				basicWrite(buf, goldCoin);
			}
			if (isMark(16)) {
				this.basicWrite<com.tellaren.legend.net.protocol.PIdNum>(buf, itemsAndCharacters);
			}
		}

		/// <summary>
		/// Matches the highest field number used with mark and isMark in this class.
		/// </summary>
		public override int maxFid() {
			return 16;
		}

		public override int cid() {
			return 9;
		}
	
	
		/// <summary>
		/// Makes a deep copy by round trip: nested objects and lists are rebuilt from the bytes.
		/// Replace1, by contrast, shares them by reference.
		/// </summary>
		public void copyfrom(PActorContent from) {
			g.utils.GByteBuf gbuf = new g.utils.GByteBuf();
			from.write(gbuf);
			read(gbuf);
		}


		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Assigns each field marked on o by reference, so lists and nested objects become shared
		/// between the two instances and later edits to one show in the other. A null o is ignored.
		/// </summary>
		public void Replace1(PActorContent o) {
			if(o != null) {
				if (o.isMark(1)) {
				    type = o.type;
				}
				if (o.isMark(2)) {
				    name = o.name;
				}
				if (o.isMark(3)) {
				    pid = o.pid;
				}
				if (o.isMark(4)) {
				    mail = o.mail;
				}
				if (o.isMark(5)) {
				    gameCoin = o.gameCoin;
				}
				if (o.isMark(6)) {
				    pSixthCharacter = o.pSixthCharacter;
				}
				if (o.isMark(7)) {
				    num = o.num;
				}
				if (o.isMark(8)) {
				    battleFormation = o.battleFormation;
				}
				if (o.isMark(9)) {
				    characterList = o.characterList;
				}
				if (o.isMark(10)) {
				    npcid = o.npcid;
				}
				if (o.isMark(11)) {
				    pArenaBattleReport = o.pArenaBattleReport;
				}
				if (o.isMark(12)) {
				    portrait = o.portrait;
				}
				if (o.isMark(13)) {
				    lv = o.lv;
				}
				if (o.isMark(14)) {
				    id = o.id;
				}
				if (o.isMark(15)) {
				    goldCoin = o.goldCoin;
				}
				if (o.isMark(16)) {
				    itemsAndCharacters = o.itemsAndCharacters;
				}
			}
		}
		
		/// <summary>
		/// Merges o into this object. Scalars and pid are overwritten. Nested objects and lists are
		/// merged into the local ones when those exist, and adopted from o when they are null here.
		/// </summary>
		public void Replace2(PActorContent o) {
			if(o != null) {
				if (o.isMark(1)) {
					type = o.type;
				}
				if (o.isMark(2)) {
				    name = o.name;
				}
				if (o.isMark(3)) {
				    pid = o.pid;
				}
				if (o.isMark(4)) {
					// When the local list is null, the source list is adopted by reference and no
					// insert handler runs.
					if(mail == null) {
					    mail = o.mail;
					} else {
					    // The list of added items is allocated only when a handler is registered
					    // under this field's key.
					    object dfunc4 = null;
					    if(delegateFunctions.ContainsKey(4)) {
					        dfunc4 = delegateFunctions[4];
					    }
					    System.Collections.Generic.List<com.tellaren.legend.net.protocol.PMail> j4result = null;
					    if (dfunc4 != null) {
					        j4result = new System.Collections.Generic.List<com.tellaren.legend.net.protocol.PMail>();
					    }
					    // IndexOf decides matching through PMail equality, so it settles whether
					    // an incoming mail is merged or appended. Example: local [A,B] with
					    // incoming [B',C], where B' equals B, merges B' into B, appends C, and
					    // passes [C] to the handler. o.mail must be non-null when field 4 is
					    // marked.
					    foreach (com.tellaren.legend.net.protocol.PMail v4 in o.mail) {
						    int j4 = mail.IndexOf(v4);
    						if(j4 >= 0) {
    						    mail[j4].Replace2(v4);
							} else {
							    mail.Add(v4);
					            if (j4result != null) {
					                j4result.Add(v4);
					            }
							}
    					}
				        // The handler is called once per merge even when nothing was appended; in
				        // that case it receives an empty list.
				        if (dfunc4 != null) {
				            ((OnInsertMail)dfunc4)(j4result);
				        }
					}
				}
				if (o.isMark(5)) {
				    gameCoin = o.gameCoin;
				}
				if (o.isMark(6)) {
				    // Merges into the existing pSixthCharacter; with none yet the source object
				    // is adopted by reference.
				    if(pSixthCharacter == null) {
				        pSixthCharacter = o.pSixthCharacter;
				    } else {
				        pSixthCharacter.Replace2(o.pSixthCharacter);
				    }
				}
				if (o.isMark(7)) {
				    num = o.num;
				}
				// battleFormation and pArenaBattleReport follow the same merge-or-adopt rule as
				// field 6.
				if (o.isMark(8)) {
				    if(battleFormation == null) {
				        battleFormation = o.battleFormation;
				    } else {
				        battleFormation.Replace2(o.battleFormation);
				    }
				}
				// characterList merges the same way as mail, using PCharacter equality and the
				// handler stored under key 9.
				if (o.isMark(9)) {
					if(characterList == null) {
					    characterList = o.characterList;
					} else {
					    object dfunc9 = null;
					    if(delegateFunctions.ContainsKey(9)) {
					        dfunc9 = delegateFunctions[9];
					    }
					    System.Collections.Generic.List<com.tellaren.legend.net.protocol.PCharacter> j9result = null;
					    if (dfunc9 != null) {
					        j9result = new System.Collections.Generic.List<com.tellaren.legend.net.protocol.PCharacter>();
					    }
					    foreach (com.tellaren.legend.net.protocol.PCharacter v9 in o.characterList) {
						    int j9 = characterList.IndexOf(v9);
    						if(j9 >= 0) {
    						    characterList[j9].Replace2(v9);
							} else {
							    characterList.Add(v9);
					            if (j9result != null) {
					                j9result.Add(v9);
					            }
							}
    					}
				        if (dfunc9 != null) {
				            ((OnInsertCharacterList)dfunc9)(j9result);
				        }
					}
				}
				if (o.isMark(10)) {
				    npcid = o.npcid;
				}
				if (o.isMark(11)) {
				    if(pArenaBattleReport == null) {
				        pArenaBattleReport = o.pArenaBattleReport;
				    } else {
				        pArenaBattleReport.Replace2(o.pArenaBattleReport);
				    }
				}
				if (o.isMark(12)) {
				    portrait = o.portrait;
				}
				if (o.isMark(13)) {
				    lv = o.lv;
				}
				if (o.isMark(14)) {
				    id = o.id;
				}
				if (o.isMark(15)) {
				    goldCoin = o.goldCoin;
				}
				// itemsAndCharacters merges the same way, using PIdNum equality and the handler
				// stored under key 16.
				if (o.isMark(16)) {
					if(itemsAndCharacters == null) {
					    itemsAndCharacters = o.itemsAndCharacters;
					} else {
					    object dfunc16 = null;
					    if(delegateFunctions.ContainsKey(16)) {
					        dfunc16 = delegateFunctions[16];
					    }
					    System.Collections.Generic.List<com.tellaren.legend.net.protocol.PIdNum> j16result = null;
					    if (dfunc16 != null) {
					        j16result = new System.Collections.Generic.List<com.tellaren.legend.net.protocol.PIdNum>();
					    }
					    foreach (com.tellaren.legend.net.protocol.PIdNum v16 in o.itemsAndCharacters) {
						    int j16 = itemsAndCharacters.IndexOf(v16);
    						if(j16 >= 0) {
    						    itemsAndCharacters[j16].Replace2(v16);
							} else {
							    itemsAndCharacters.Add(v16);
					            if (j16result != null) {
					                j16result.Add(v16);
					            }
							}
    					}
				        if (dfunc16 != null) {
				            ((OnInsertItemsAndCharacters)dfunc16)(j16result);
				        }
					}
				}
			}
		}
		
		/// <summary>
		/// For each element of o's marked lists, removes the first equal element from the local
		/// list and skips elements that are absent. A duplicated local item therefore loses one
		/// copy per incoming match. Marks are not changed, and both the incoming and the local list
		/// must be non-null when the field is marked.
		/// </summary>
		public void Remove1(PActorContent o) {
			if(o != null) {
				if (o.isMark(4)) {
				    foreach (com.tellaren.legend.net.protocol.PMail v4 in o.mail) {
						int j4 = mail.IndexOf(v4);
						if(j4 >= 0) {
						    mail.RemoveAt(j4);
						}
					}
				}
				if (o.isMark(9)) {
				    foreach (com.tellaren.legend.net.protocol.PCharacter v9 in o.characterList) {
						int j9 = characterList.IndexOf(v9);
						if(j9 >= 0) {
						    characterList.RemoveAt(j9);
						}
					}
				}
				if (o.isMark(16)) {
				    foreach (com.tellaren.legend.net.protocol.PIdNum v16 in o.itemsAndCharacters) {
						int j16 = itemsAndCharacters.IndexOf(v16);
						if(j16 >= 0) {
						    itemsAndCharacters.RemoveAt(j16);
						}
					}
				}
			}
		}	
    }
}
