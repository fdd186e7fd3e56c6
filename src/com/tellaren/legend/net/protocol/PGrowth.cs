/*
 * Carries one optional level number, encoded as a tag-prefixed int, with equality and hashing
 * based on that level alone.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using g.net;
using g.utils;
namespace com.tellaren.legend.net.protocol{
public class PGrowth : GProtocolClass{
	private int _level;
	public Dictionary<int,Object> delegateFunctions=new Dictionary<int,Object>();
	public PGrowth(){}
	public bool HasLevel(){return isMark(1);}
	public int level{
		get{return _level;}
		set{
			this._level=value;
			mark(1);}
	}
	public override void read(GByteBuf buf){
		readStamps(buf);
		if (isMark(1)) {
			int obj;
			byte t=buf.ReadByte();
			if(t==1){
				obj=(sbyte)buf.ReadByte();
			}else if(t==2){
				obj=buf.ReadShort();
			}else{
				obj=buf.ReadInt();
			}
			level=obj;
		}
	}
	public override void write(GByteBuf buf){
		writeStamps(buf);
		if (isMark(1)) {
			basicWrite(buf,level);
		}
	}
	public override int maxFid(){return 1;}
	public override int cid(){return 33;}
	public void copyfrom(PGrowth from){
		GByteBuf buf=new GByteBuf();
		from.write(buf);
		read(buf);
	}
	/// <summary>
	/// For example, level 5 gives 37*17+5 = 634.
	/// </summary>
	public override int GetHashCode() {
		int hash = 17;
		hash=37*hash+this.level;
		return hash;
	}
	/// <summary>
	/// Compares only the level value, not whether it is marked, so an instance with no level set
	/// equals any instance with level 0.
	/// </summary>
	public override bool Equals(Object obj) {
		if (obj is PGrowth) {
			PGrowth o = (PGrowth)obj;
			if (this.level != o.level) return false;
			return true;
		}
		return false;
	}
	public void Replace1(PGrowth o){
		if (o != null) {
			if (o.isMark (1)) {
				this.level = o.level;
			}
		}
	}
	/// <summary>
	/// Replace1 and Replace2 behave the same here: level is copied only if o has marked it.
	/// </summary>
	public void Replace2(PGrowth o){
		if(o!=null){
			if(o.isMark(1)) {
				this.level = o.level;
			}
		}
	}
	public void Remove1(PGrowth o){if(o!=null){}}
}
}
