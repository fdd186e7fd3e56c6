/*
 * Nests the other messages: ordersPack holds POrdersListGather, each of which holds POrdersList,
 * each of which holds POrderNum. One read or write therefore walks the whole tree depth-first
 * through the same buffer. Each setter marks its field number, 1 to 10, and read and write process
 * the marked fields in ascending order. Lists, sets and byte arrays use a short count, each int
 * gets a tag byte, sbytes are single bytes and strings use ReadString. Replace2 merges only
 * ordersPack; every other field, the character set included, is replaced as in Replace1.
 */
using System;
using System.Collections.Generic;
using g.utils;

namespace com.battle.check{

public class POrdersPacker : g.net.GProtocolClass{

	private List<POrdersListGather> _ordersPack;
	/// <summary>
	/// Raw signed bytes, framed on the wire as a short length followed by that many bytes.
	/// </summary>
	private sbyte[] _pID;
	private sbyte _isVictory;
	private string _host;
	private int _port;
	/// <summary>
	/// Uses the set type from g.utils, not System.Collections.Generic. read fills it with a
	/// capacity taken from the wire count.
	/// </summary>
	private g.utils.HashSet<PDungeonCharacter> _dungeonCharacters;
	private sbyte _version;
	private string _battleID;
	private int _battleType;
	private int _weakenCoefficient;


	public POrdersPacker (){
		
	}


	public List<POrdersListGather> ordersPack{
		get{
			return this._ordersPack;
		}
		set{
			this._ordersPack = value;
			this.mark (1);
		}
	}

	public sbyte[] pID{
		get{
			return this._pID;
		}
		set{
			this._pID = value;
			this.mark (2);
		}
	}

	public sbyte isVictory{
		get{
			return this._isVictory;
		}
		set{
			this._isVictory = value;
			this.mark (3);
		}
	}

	public string host{
		get{
			return this._host;
		}
		set{
			this._host = value;
			this.mark (4);
		}
	}

	public int port{
		get{
			return this._port;
		}
		set{
			this._port = value;
			this.mark (5);
		}
	}

	public g.utils.HashSet<PDungeonCharacter> dungeonCharacters{
		get{
			return this._dungeonCharacters;
		}
		set{
			this._dungeonCharacters = value;
			this.mark (6);
		}
	}

	public sbyte version{
		get{
			return this._version;
		}
		set{
			this._version = value;
			this.mark (7);
		}
	}

	public string battleID{
		get{
			return this._battleID;
		}
		set{
			this._battleID = value;
			this.mark (8);
		}
	}

	public int battleType{
		get{
			return this._battleType;
		}
		set{
			this._battleType = value;
			this.mark (9);
		}
	}

	public int weakenCoefficient{
		get{
			return this._weakenCoefficient;
		}
		set{
			this._weakenCoefficient = value;
			this.mark (10);
		}
	}


	override public void read(GByteBuf buf){
		this.readStamps (buf);
		if (this.isMark (1)) {
			// Fields are read back in the order write emits them, 1 through 10. The reads below
			// carry no field number of their own, so moving one block on either side misaligns
			// every later field.
			int ordersPack_len = buf.ReadShort ();
			this.ordersPack = new List<POrdersListGather> (ordersPack_len);
			for (int ordersPackIt = 0; ordersPackIt < ordersPack_len; ordersPackIt++) {
				POrdersListGather ordersPackVal = null;
				if (!this.isNullGProtocolClass (buf)) {
					ordersPackVal = new POrdersListGather ();
					ordersPackVal.read (buf);
				}
				this.ordersPack.Add (ordersPackVal);
			}
		}
		if (this.isMark (2)) {
			// For a length of 4 this reads 4 more bytes into an sbyte array. The length is held as
			// a short.
			short pID_len = buf.ReadShort ();
			this.pID = buf.ReadSBytes (pID_len);
		}
		if (this.isMark (3)) {
			// isVictory is a single raw byte cast to sbyte, with no tag byte in front, unlike the
			// int fields.
			this.isVictory = (sbyte)buf.ReadByte ();
		}
		if (this.isMark (4)) {
			this.host = buf.ReadString ();
		}
		if (this.isMark (5)) {
			int portVal = 0;
			byte _typeOf_portVal = buf.ReadByte ();
			if(_typeOf_portVal == 1){
				portVal = (sbyte)buf.ReadByte ();
			}else if(_typeOf_portVal == 2){
				portVal = buf.ReadShort ();
			}else{
				portVal = buf.ReadInt ();
			}
			this.port = portVal;
		}
		if (this.isMark (6)) {
			int dungeonCharacters_len = buf.ReadShort ();
			this.dungeonCharacters = new g.utils.HashSet<PDungeonCharacter> (dungeonCharacters_len);
			for (int dungeonCharactersIt = 0; dungeonCharactersIt < dungeonCharacters_len; dungeonCharactersIt++) {
				PDungeonCharacter dungeonCharactersVal = null;
				if (!this.isNullGProtocolClass (buf)) {
					dungeonCharactersVal = new PDungeonCharacter ();
					dungeonCharactersVal.read (buf);
				}
				// Null entries are added as read too. What the set does with a null or a repeated
				// character is decided by g.utils.HashSet.
				this.dungeonCharacters.Add (dungeonCharactersVal);
			}
		}
		if (this.isMark (7)) {
			// version is also a single byte without a width tag.
			this.version = (sbyte)buf.ReadByte ();
		}
		if (this.isMark (8)) {
			this.battleID = buf.ReadString ();
		}
		if (this.isMark (9)) {
			int battleTypeVal = 0;
			byte _typeOf_battleTypeVal = buf.ReadByte ();
			// Same width tags as the other ints: 1 for a signed byte, 2 for a short, otherwise an
			// int.
			if(_typeOf_battleTypeVal == 1){
				battleTypeVal = (sbyte)buf.ReadByte ();
			}else if(_typeOf_battleTypeVal == 2){
				battleTypeVal = buf.ReadShort ();
			}else{
				battleTypeVal = buf.ReadInt ();
			}
			this.battleType = battleTypeVal;
		}
		if (this.isMark (10)) {
			int weakenCoefficientVal = 0;
			byte _typeOf_weakenCoefficientVal = buf.ReadByte ();
			if(_typeOf_weakenCoefficientVal == 1){
				weakenCoefficientVal = (sbyte)buf.ReadByte ();
			}else if(_typeOf_weakenCoefficientVal == 2){
				weakenCoefficientVal = buf.ReadShort ();
			}else{
				weakenCoefficientVal = buf.ReadInt ();
			}
			this.weakenCoefficient = weakenCoefficientVal;
		}
	}


	override public void write(GByteBuf buf){
		this.writeStamps (buf);
		if (this.isMark (1)) {
			this.basicWrite (buf, this.ordersPack);
		}
		if (this.isMark (2)) {
			this.basicWrite (buf, this.pID);
		}
		if (this.isMark (3)) {
			this.basicWrite (buf, this.isVictory);
		}
		if (this.isMark (4)) {
			this.basicWrite (buf, this.host);
		}
		if (this.isMark (5)) {
			this.basicWrite (buf, this.port);
		}
		if (this.isMark (6)) {
			this.basicWrite (buf, this.dungeonCharacters);
		}
		if (this.isMark (7)) {
			this.basicWrite (buf, this.version);
		}
		if (this.isMark (8)) {
			this.basicWrite (buf, this.battleID);
		}
		if (this.isMark (9)) {
			this.basicWrite (buf, this.battleType);
		}
		if (this.isMark (10)) {
			this.basicWrite (buf, this.weakenCoefficient);
		}
	}


	override public int maxFid(){
		// Ten fields, so the marks run from 1 to 10.
		return 10;
	}


	override public int cid(){
		return 7;
	}


	/// <summary>
	/// Serialising and reading back walks the nested lists. This builds new POrdersListGather and
	/// PDungeonCharacter objects here rather than sharing from's.
	/// </summary>
	public void copyfrom(POrdersPacker from){
		GByteBuf buf = new GByteBuf();
		from.write (buf);
		this.read (buf);
	}


	public override int GetHashCode ()
	{
		return base.GetHashCode ();
	}


	public void Replace1(POrdersPacker o){
		if (o != null) {
			if (o.isMark (1)) {
				// Replace1 shares every reference-typed field with o: the ordersPack list, the pID
				// array and the character set.
				this.ordersPack = o.ordersPack;
			}
			if (o.isMark (2)) {
				this.pID = o.pID;
			}
			if (o.isMark (3)) {
				this.isVictory = o.isVictory;
			}
			if (o.isMark (4)) {
				this.host = o.host;
			}
			if (o.isMark (5)) {
				this.port = o.port;
			}
			if (o.isMark (6)) {
				this.dungeonCharacters = o.dungeonCharacters;
			}
			if (o.isMark (7)) {
				this.version = o.version;
			}
			if (o.isMark (8)) {
				this.battleID = o.battleID;
			}
			if (o.isMark (9)) {
				this.battleType = o.battleType;
			}
			if (o.isMark (10)) {
				this.weakenCoefficient = o.weakenCoefficient;
			}
		}
	}


	public void Replace2(POrdersPacker o){
		if (o != null) {
			if (o.isMark (1)) {
				// Only ordersPack is merged. An existing POrdersListGather found by IndexOf gets
				// its own Replace2, and a new one is appended as the same object.
				if (this.ordersPack == null) {
					this.ordersPack = o.ordersPack;
				} else {
					int ordersPackPos;
					foreach (POrdersListGather member in o.ordersPack) {
						ordersPackPos = this.ordersPack.IndexOf (member);
						if (ordersPackPos >= 0) {
							this.ordersPack [ordersPackPos].Replace2 (member);
						} else {
							this.ordersPack.Add (member);
						}
					}
				}
			}
			if (o.isMark (2)) {
				this.pID = o.pID;
			}
			if (o.isMark (3)) {
				this.isVictory = o.isVictory;
			}
			if (o.isMark (4)) {
				this.host = o.host;
			}
			if (o.isMark (5)) {
				this.port = o.port;
			}
			if (o.isMark (6)) {
				// Unlike ordersPack, the character set is not merged but replaced by o's set
				// reference.
				this.dungeonCharacters = o.dungeonCharacters;
			}
			if (o.isMark (7)) {
				this.version = o.version;
			}
			if (o.isMark (8)) {
				this.battleID = o.battleID;
			}
			if (o.isMark (9)) {
				this.battleType = o.battleType;
			}
			if (o.isMark (10)) {
				this.weakenCoefficient = o.weakenCoefficient;
			}
		}
	}


	public void Remove1(POrdersPacker o){
		// Removes from ordersPack the first match of each entry in o.ordersPack. Fields 2 to 10
		// are not touched.
		if (o != null && o.isMark(1)) {
			int ordersPackPos;
			foreach (POrdersListGather member in o.ordersPack) {
				ordersPackPos = this.ordersPack.IndexOf (member);
				if (ordersPackPos >= 0) {
					this.ordersPack.RemoveAt (ordersPackPos);
				}
			}
		}
	}


} // end class
} // end namespace
