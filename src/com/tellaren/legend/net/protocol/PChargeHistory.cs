/*
 * Holds a pair of protocol fields: a signed-byte group (field 1) and an int num (field 2). Each is
 * marked by its setter and serialized only when marked, and num is read with the same width byte
 * used for other int fields. Equality and hashing use group alone, which is what lets
 * PChargeInfo.Replace2 and Remove1 match history entries by group.
 */
using g.net;
namespace com.tellaren.legend.net.protocol {
public class PChargeHistory : GProtocolClass{
	private sbyte _group;
	private int _num;
	public System.Collections.Generic.Dictionary< int, object > delegateFunctions = new System.Collections.Generic.Dictionary< int, object >();
	public PChargeHistory() {
	}
	public bool HasGroup(){ 
		return isMark(1); 
	}
	public sbyte group { 
		get { 
			return _group; 
		}
		set { 
			_group = value;
			mark(1);
		} 
	}
	public bool HasNum(){ 
		return isMark(2); 
	}
	public int num { 
		get { 
			return _num; 
		}
		set { 
			_num = value;
			mark(2);
		} 
	}
	override public void read(g.utils.GByteBuf buf) {
		readStamps(buf);
		if(isMark(1)) {
			this.group = (sbyte)buf.ReadByte();
		} 
		if(isMark(2)) {
			int val1 = 0;
			byte fid2 = buf.ReadByte();
			if(fid2 == 1) {
				val1 = (sbyte)buf.ReadByte();
			}else if(fid2 == 2) {
				val1 = buf.ReadShort();
			}else{
				val1 = buf.ReadInt();
			}
			this.num = val1;
		}             
	}
	override public void write(g.utils.GByteBuf buf) {
		writeStamps(buf);
		if(isMark(1)) {
			basicWrite( buf, this.group);
		} 
		if(isMark(2)) {
			basicWrite( buf, this.num);
		}             
	}
	override public int maxFid(){
		return 2;
	}
	override public int cid(){
		return 42;
	}
	public void copyfrom(PChargeHistory from){
		g.utils.GByteBuf writeTo = new g.utils.GByteBuf();
		from.write(writeTo);
		this.read(writeTo);
	}
	/// <summary>
	/// Computed as 17 * 37 + group, so group 3 gives 632.
	/// </summary>
	public override int GetHashCode() {
		int hash = 17;
		{ {hash = 37 * hash + this.group;} }
		return hash;
	}
	public override bool Equals(object obj) {
		if(obj is PChargeHistory) {
			PChargeHistory o = (PChargeHistory)obj;
			if(this.group  != o.group) {
				return false;
			}
			return true;
		}else{
			return false;
		}
	}
	public void Replace1(PChargeHistory o){
		if(o == null) {return;}
		if(o.isMark(1)){
			this.group = o.group;
		}
		if(o.isMark(2)){
			this.num = o.num;
		}
	}
	/// <summary>
	/// Identical to Replace1, since there is no list field to merge.
	/// </summary>
	public void Replace2(PChargeHistory o){
		if(o == null) {return;}
		if(o.isMark(1)){
			this.group = o.group;
		}
		if(o.isMark(2)){
			this.num = o.num;
		}
	}
	/// <summary>
	/// There is no list field to remove from, so it returns without changes whatever o holds.
	/// </summary>
	public void Remove1(PChargeHistory o){
		if(o == null){ return; }
	}
}
}
