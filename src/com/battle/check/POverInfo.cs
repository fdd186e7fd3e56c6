/*
 * Reports a finished battle: an int battleID, a win flag, the final turn, a byte payload and a
 * result string, as fields 1 to 5. Setters mark their field number, and read and write handle only
 * the marked fields, in that order. Ints use width tags, the flag is a bool, the payload is an
 * sbyte array with a short length, and the text uses ReadString. Here battleID is an int, while
 * POrdersPacker carries a string battleID.
 */
using g.utils;

namespace com.battle.check{
public class POverInfo : g.net.GProtocolClass{

	private int _battleID;
	private bool _winFlag;
	private int _overTurn;
	private sbyte[] _downLoadData;
	private string _resultString;


	public POverInfo (){
		
	}


	public int battleID{
		get{
			return this._battleID;
		}
		set{
			this._battleID = value;
			this.mark (1);
		}
	}

	public bool winFlag{
		get{
			return this._winFlag;
		}
		set{
			this._winFlag = value;
			this.mark (2);
		}
	}

	public int overTurn{
		get{
			return this._overTurn;
		}
		set{
			this._overTurn = value;
			this.mark (3);
		}
	}

	public sbyte[] downLoadData{
		get{
			return this._downLoadData;
		}
		set{
			this._downLoadData = value;
			this.mark (4);
		}
	}

	public string resultString{
		get{
			return this._resultString;
		}
		set{
			this._resultString = value;
			this.mark (5);
		}
	}


	/// <summary>
	/// Every assignment goes through a setter, so each field decoded here is marked again and a
	/// later write emits it.
	/// </summary>
	override public void read(GByteBuf buf){
		this.readStamps (buf);
		if (this.isMark (1)) {
			int battleIDVal = 0;
			byte _typeOf_battleIDVal = buf.ReadByte ();
			if(_typeOf_battleIDVal == 1){
				battleIDVal = (sbyte)buf.ReadByte ();
			}else if(_typeOf_battleIDVal == 2){
				battleIDVal = buf.ReadShort ();
			}else{
				battleIDVal = buf.ReadInt ();
			}
			this.battleID = battleIDVal;
		}
		if (this.isMark (2)) {
			// winFlag is read as a bool with no width tag.
			this.winFlag = buf.ReadBool ();
		}
		if (this.isMark (3)) {
			int overTurnVal = 0;
			byte _typeOf_overTurnVal = buf.ReadByte ();
			if(_typeOf_overTurnVal == 1){
				overTurnVal = (sbyte)buf.ReadByte ();
			}else if(_typeOf_overTurnVal == 2){
				overTurnVal = buf.ReadShort ();
			}else{
				overTurnVal = buf.ReadInt ();
			}
			this.overTurn = overTurnVal;
		}
		if (this.isMark (4)) {
			// The payload length is read first as a short, then that many signed bytes.
			short downLoadData_len = buf.ReadShort ();
			this.downLoadData = buf.ReadSBytes (downLoadData_len);
		}
		if (this.isMark (5)) {
			this.resultString = buf.ReadString ();
		}
	}


	override public void write(GByteBuf buf){
		this.writeStamps (buf);
		if (this.isMark (1)) {
			this.basicWrite (buf, this.battleID);
		}
		if (this.isMark (2)) {
			this.basicWrite (buf, this.winFlag);
		}
		if (this.isMark (3)) {
			this.basicWrite (buf, this.overTurn);
		}
		if (this.isMark (4)) {
			this.basicWrite (buf, this.downLoadData);
		}
		if (this.isMark (5)) {
			this.basicWrite (buf, this.resultString);
		}
	}


	/// <summary>
	/// Five fields, the highest mark number used.
	/// </summary>
	override public int maxFid(){
		return 5;
	}


	override public int cid(){
		return 4;
	}


	/// <summary>
	/// Round-trip copy through a new buffer. Fields unmarked in from keep this object's values.
	/// </summary>
	public void copyfrom(POverInfo from){
		GByteBuf buf = new GByteBuf();
		from.write (buf);
		this.read (buf);
	}


	public override int GetHashCode ()
	{
		return base.GetHashCode ();
	}


	public void Replace1(POverInfo o){
		if (o != null) {
			if (o.isMark (1)) {
				this.battleID = o.battleID;
			}
			if (o.isMark (2)) {
				this.winFlag = o.winFlag;
			}
			if (o.isMark (3)) {
				this.overTurn = o.overTurn;
			}
			if (o.isMark (4)) {
				// Both Replace methods share o's downLoadData array instead of copying it.
				this.downLoadData = o.downLoadData;
			}
			if (o.isMark (5)) {
				this.resultString = o.resultString;
			}
		}
	}


	public void Replace2(POverInfo o){
		if (o != null) {
			if (o.isMark (1)) {
				this.battleID = o.battleID;
			}
			if (o.isMark (2)) {
				this.winFlag = o.winFlag;
			}
			if (o.isMark (3)) {
				this.overTurn = o.overTurn;
			}
			if (o.isMark (4)) {
				this.downLoadData = o.downLoadData;
			}
			if (o.isMark (5)) {
				this.resultString = o.resultString;
			}
		}
	}


	public void Remove1(POverInfo o){
		if (o != null) {
		}
	}


} // end class
} // end namespace
