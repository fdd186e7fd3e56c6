/*
 * Carries one order: a character id, a skill id and a clicked character id, each an int with field
 * numbers 1 to 3. Setters mark their field, write emits the marked fields after writeStamps, and
 * read reverses that with the same per-field width tags. Both sides must keep the same field
 * order. POrdersList holds these in its orders list.
 */
using g.utils;

namespace com.battle.check{
public class POrderNum : g.net.GProtocolClass{

	private int _charID;
	private int _skillID;
	private int _ClickedCharID;


	public POrderNum (){
		
	}


	public int charID{
		get{
			return this._charID;
		}
		set{
			this._charID = value;
			this.mark (1);
		}
	}

	public int skillID{
		get{
			return this._skillID;
		}
		set{
			this._skillID = value;
			this.mark (2);
		}
	}

	public int ClickedCharID{
		get{
			return this._ClickedCharID;
		}
		set{
			this._ClickedCharID = value;
			this.mark (3);
		}
	}


	/// <summary>
	/// Each int field is preceded by a width tag. Tag 2 followed by the short 300 yields charID
	/// 300, and an unknown tag falls through to a four-byte int.
	/// </summary>
	override public void read(GByteBuf buf){
		this.readStamps (buf);
		if (this.isMark (1)) {
			int charIDVal = 0;
			byte _typeOf_charIDVal = buf.ReadByte ();
			if(_typeOf_charIDVal == 1){
				charIDVal = (sbyte)buf.ReadByte ();
			}else if(_typeOf_charIDVal == 2){
				charIDVal = buf.ReadShort ();
			}else{
				charIDVal = buf.ReadInt ();
			}
			this.charID = charIDVal;
		}
		if (this.isMark (2)) {
			int skillIDVal = 0;
			byte _typeOf_skillIDVal = buf.ReadByte ();
			if(_typeOf_skillIDVal == 1){
				skillIDVal = (sbyte)buf.ReadByte ();
			}else if(_typeOf_skillIDVal == 2){
				skillIDVal = buf.ReadShort ();
			}else{
				skillIDVal = buf.ReadInt ();
			}
			this.skillID = skillIDVal;
		}
		if (this.isMark (3)) {
			int ClickedCharIDVal = 0;
			byte _typeOf_ClickedCharIDVal = buf.ReadByte ();
			if(_typeOf_ClickedCharIDVal == 1){
				ClickedCharIDVal = (sbyte)buf.ReadByte ();
			}else if(_typeOf_ClickedCharIDVal == 2){
				ClickedCharIDVal = buf.ReadShort ();
			}else{
				ClickedCharIDVal = buf.ReadInt ();
			}
			this.ClickedCharID = ClickedCharIDVal;
		}
	}


	override public void write(GByteBuf buf){
		this.writeStamps (buf);
		if (this.isMark (1)) {
			this.basicWrite (buf, this.charID);
		}
		if (this.isMark (2)) {
			this.basicWrite (buf, this.skillID);
		}
		if (this.isMark (3)) {
			this.basicWrite (buf, this.ClickedCharID);
		}
	}


	override public int maxFid(){
		return 3;
	}


	override public int cid(){
		return 1;
	}


	/// <summary>
	/// Round-trips from through a fresh buffer. Only fields marked in from are assigned here, and
	/// unmarked fields of this object keep their values.
	/// </summary>
	public void copyfrom(POrderNum from){
		GByteBuf buf = new GByteBuf();
		from.write (buf);
		this.read (buf);
	}


	public override int GetHashCode ()
	{
		return base.GetHashCode ();
	}


	/// <summary>
	/// Replace1 and Replace2 behave the same for this type, since all fields are scalars. A null
	/// argument leaves this object unchanged.
	/// </summary>
	public void Replace1(POrderNum o){
		if (o != null) {
			if (o.isMark (1)) {
				this.charID = o.charID;
			}
			if (o.isMark (2)) {
				this.skillID = o.skillID;
			}
			if (o.isMark (3)) {
				this.ClickedCharID = o.ClickedCharID;
			}
		}
	}


	public void Replace2(POrderNum o){
		if (o != null) {
			if (o.isMark (1)) {
				this.charID = o.charID;
			}
			if (o.isMark (2)) {
				this.skillID = o.skillID;
			}
			if (o.isMark (3)) {
				this.ClickedCharID = o.ClickedCharID;
			}
		}
	}


	public void Remove1(POrderNum o){
		if (o != null) {
		}
	}


} // end class
} // end namespace
