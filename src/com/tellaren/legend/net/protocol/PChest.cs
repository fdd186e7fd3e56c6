/*
 * Holds six numbered protocol fields, each marked by its setter. wave, position and type are
 * signed bytes, num is a short, and id and weight are ints that read takes with a width-byte
 * prefix. read and write handle only the marked fields, in ascending number order after the
 * stamps. copyfrom copies by round-tripping through a buffer, and Replace1 and Replace2 both copy
 * each field marked on the argument.
 */
using g.net;
namespace com.tellaren.legend.net.protocol {
public class PChest : GProtocolClass{
	private sbyte _wave;
	private sbyte _position;
	private int _id;
	private sbyte _type;
	private short _num;
	private int _weight;
	public System.Collections.Generic.Dictionary< int, object > delegateFunctions = new System.Collections.Generic.Dictionary< int, object >();
	public PChest() {
	}
	public bool HasWave(){ 
		return isMark(1); 
	}
	public sbyte wave { 
		get { 
			return _wave; 
		}
		set { 
			_wave = value;
			mark(1);
		} 
	}
	public bool HasPosition(){ 
		return isMark(2); 
	}
	public sbyte position { 
		get { 
			return _position; 
		}
		set { 
			_position = value;
			mark(2);
		} 
	}
	public bool HasId(){ 
		return isMark(3); 
	}
	public int id { 
		get { 
			return _id; 
		}
		set { 
			_id = value;
			mark(3);
		} 
	}
	public bool HasType(){ 
		return isMark(4); 
	}
	public sbyte type { 
		get { 
			return _type; 
		}
		set { 
			_type = value;
			mark(4);
		} 
	}
	public bool HasNum(){ 
		return isMark(5); 
	}
	public short num { 
		get { 
			return _num; 
		}
		set { 
			_num = value;
			mark(5);
		} 
	}
	public bool HasWeight(){ 
		return isMark(6); 
	}
	public int weight { 
		get { 
			return _weight; 
		}
		set { 
			_weight = value;
			mark(6);
		} 
	}
	override public void read(g.utils.GByteBuf buf) {
		readStamps(buf);
		if(isMark(1)) {
			this.wave = (sbyte)buf.ReadByte();
		} 
		if(isMark(2)) {
			this.position = (sbyte)buf.ReadByte();
		} 
		if(isMark(3)) {
			int val1 = 0;
			// Width byte: 1 selects a signed byte, 2 a short, and any other value a full int;
			// weight below uses the same scheme.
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
		if(isMark(4)) {
			this.type = (sbyte)buf.ReadByte();
		} 
		if(isMark(5)) {
			this.num = buf.ReadShort();
		} 
		if(isMark(6)) {
			int val3 = 0;
			byte fid4 = buf.ReadByte();
			if(fid4 == 1) {
				val3 = (sbyte)buf.ReadByte();
			}else if(fid4 == 2) {
				val3 = buf.ReadShort();
			}else{
				val3 = buf.ReadInt();
			}
			this.weight = val3;
		}             
	}
	/// <summary>
	/// The order must stay identical to read, which consumes exactly the marked fields in this
	/// sequence.
	/// </summary>
	override public void write(g.utils.GByteBuf buf) {
		writeStamps(buf);
		if(isMark(1)) {
			basicWrite( buf, this.wave);
		} 
		if(isMark(2)) {
			basicWrite( buf, this.position);
		} 
		if(isMark(3)) {
			basicWrite( buf, this.id);
		} 
		if(isMark(4)) {
			basicWrite( buf, this.type);
		} 
		if(isMark(5)) {
			basicWrite( buf, this.num);
		} 
		if(isMark(6)) {
			basicWrite( buf, this.weight);
		}             
	}
	override public int maxFid(){
		return 6;
	}
	override public int cid(){
		return 22;
	}
	/// <summary>
	/// Only the fields marked on from are read back into this object; the others keep their values.
	/// </summary>
	public void copyfrom(PChest from){
		g.utils.GByteBuf writeTo = new g.utils.GByteBuf();
		from.write(writeTo);
		this.read(writeTo);
	}
	/// <summary>
	/// Defers to GProtocolClass, and Equals is not overridden in this class.
	/// </summary>
	public override int GetHashCode() {
		return base.GetHashCode();
	}
	public void Replace1(PChest o){
		if(o == null) {return;}
		if(o.isMark(1)){
			this.wave = o.wave;
		}
		if(o.isMark(2)){
			this.position = o.position;
		}
		if(o.isMark(3)){
			this.id = o.id;
		}
		if(o.isMark(4)){
			this.type = o.type;
		}
		if(o.isMark(5)){
			this.num = o.num;
		}
		if(o.isMark(6)){
			this.weight = o.weight;
		}
	}
	/// <summary>
	/// The same field-by-field copy as Replace1, since PChest has no list field to merge.
	/// </summary>
	public void Replace2(PChest o){
		if(o == null) {return;}
		if(o.isMark(1)){
			this.wave = o.wave;
		}
		if(o.isMark(2)){
			this.position = o.position;
		}
		if(o.isMark(3)){
			this.id = o.id;
		}
		if(o.isMark(4)){
			this.type = o.type;
		}
		if(o.isMark(5)){
			this.num = o.num;
		}
		if(o.isMark(6)){
			this.weight = o.weight;
		}
	}
	/// <summary>
	/// With no list fields, it changes nothing.
	/// </summary>
	public void Remove1(PChest o){
		if(o == null){ return; }
	}
}
}
