/*
 * Holds one character's id and two float percentages as a protocol message with marked fields.
 * Each property setter records its field number, 1 to 3, with mark. read and write walk the fields
 * in that same order and touch only the marked ones. copyfrom and Replace1/Replace2 copy only the
 * fields the source has marked.
 */
using g.utils;

namespace com.battle.check{
public class PDungeonCharacter : g.net.GProtocolClass{

	private int _id;
	private float _hpPct;
	private float _mpPct;


	public PDungeonCharacter (){
		
	}


	public int id{
		get{
			return this._id;
		}
		set{
			this._id = value;
			this.mark (1);
		}
	}

	public float hpPct{
		get{
			return this._hpPct;
		}
		set{
			this._hpPct = value;
			this.mark (2);
		}
	}

	public float mpPct{
		get{
			return this._mpPct;
		}
		set{
			this._mpPct = value;
			this.mark (3);
		}
	}


	/// <summary>
	/// Reading assigns through the setters, so every field found in the buffer is marked again on
	/// this object.
	/// </summary>
	override public void read(GByteBuf buf){
		this.readStamps (buf);
		if (this.isMark (1)) {
			int idVal = 0;
			// The tag byte picks the width: 1 means one signed byte, 2 a short, and any other
			// value a full int. Tag 1 followed by byte 0xFF gives -1.
			byte _typeOf_idVal = buf.ReadByte ();
			if(_typeOf_idVal == 1){
				idVal = (sbyte)buf.ReadByte ();
			}else if(_typeOf_idVal == 2){
				idVal = buf.ReadShort ();
			}else{
				idVal = buf.ReadInt ();
			}
			this.id = idVal;
		}
		if (this.isMark (2)) {
			this.hpPct = buf.ReadFloat ();
		}
		if (this.isMark (3)) {
			this.mpPct = buf.ReadFloat ();
		}
	}


	override public void write(GByteBuf buf){
		this.writeStamps (buf);
		if (this.isMark (1)) {
			this.basicWrite (buf, this.id);
		}
		if (this.isMark (2)) {
			this.basicWrite (buf, this.hpPct);
		}
		if (this.isMark (3)) {
			this.basicWrite (buf, this.mpPct);
		}
	}


	override public int maxFid(){
		return 3;
	}


	override public int cid(){
		return 8;
	}


	public void copyfrom(PDungeonCharacter from){
		GByteBuf buf = new GByteBuf();
		from.write (buf);
		this.read (buf);
	}


	public override int GetHashCode ()
	{
		return base.GetHashCode ();
	}


	public void Replace1(PDungeonCharacter o){
		if (o != null) {
			if (o.isMark (1)) {
				this.id = o.id;
			}
			if (o.isMark (2)) {
				this.hpPct = o.hpPct;
			}
			if (o.isMark (3)) {
				this.mpPct = o.mpPct;
			}
		}
	}


	public void Replace2(PDungeonCharacter o){
		if (o != null) {
			if (o.isMark (1)) {
				this.id = o.id;
			}
			if (o.isMark (2)) {
				this.hpPct = o.hpPct;
			}
			if (o.isMark (3)) {
				this.mpPct = o.mpPct;
			}
		}
	}


	public void Remove1(PDungeonCharacter o){
		if (o != null) {
		}
	}


} // end class
} // end namespace
