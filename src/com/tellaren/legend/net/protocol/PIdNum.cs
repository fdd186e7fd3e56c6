/*
 * Holds an id, a count and a small type code as three optional fields, serialised after the stamp
 * block in field order. It is the element type of PGifts.itemsAndCharacters, which finds entries
 * through its Equals and merges them through its Replace2.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using g.net;
using g.utils;
namespace com.tellaren.legend.net.protocol{
public class PIdNum : GProtocolClass{
	private int _id;
	private int _num;
	private sbyte _type;
	public Dictionary<int,Object> delegateFunctions=new Dictionary<int,Object>();
	public PIdNum(){}
	public bool HasId(){return isMark(1);}
	public int id{
		get{return _id;}
		set{
			this._id=value;
			mark(1);}
	}
	public bool HasNum(){return isMark(2);}
	public int num{
		get{return _num;}
		set{
			this._num=value;
			mark(2);}
	}
	public bool HasType(){return isMark(3);}
	public sbyte type{
		get{return _type;}
		set{
			this._type=value;
			mark(3);}
	}
	public override void read(GByteBuf buf){
		readStamps(buf);
		if (isMark(1)) {
			int obj;
			byte t=buf.ReadByte();
			// Tag 1 reads one byte as signed, so 0x80 gives -128. Tag 2 reads a short, and any
			// other tag reads an int.
			if(t==1){
				obj=(sbyte)buf.ReadByte();
			}else if(t==2){
				obj=buf.ReadShort();
			}else{
				obj=buf.ReadInt();
			}
			id=obj;
		}
		if (isMark(2)) {
			int obj1;
			byte t=buf.ReadByte();
			if(t==1){
				obj1=(sbyte)buf.ReadByte();
			}else if(t==2){
				obj1=buf.ReadShort();
			}else{
				obj1=buf.ReadInt();
			}
			num=obj1;
		}
		if (isMark(3)) {
			// The type code is a single byte reinterpreted as signed, so 0xFE becomes -2.
			type=(sbyte)buf.ReadByte();
		}
	}
	public override void write(GByteBuf buf){
		writeStamps(buf);
		if (isMark(1)) {
			basicWrite(buf,id);
		}
		if (isMark(2)) {
			basicWrite(buf,num);
		}
		if (isMark(3)) {
			basicWrite(buf,type);
		}
	}
	public override int maxFid(){return 3;}
	public override int cid(){return 35;}
	public void copyfrom(PIdNum from){
		GByteBuf buf=new GByteBuf();
		from.write(buf);
		read(buf);
	}
	/// <summary>
	/// Hashing is delegated to the base class, and Equals is not overridden here.
	/// </summary>
	public override int GetHashCode() {
		return base.GetHashCode ();
	}
	public void Replace1(PIdNum o){
		if (o != null) {
			if (o.isMark (1)) {
				this.id = o.id;
			}
			if (o.isMark (2)) {
				this.num = o.num;
			}
			if (o.isMark (3)) {
				this.type = o.type;
			}
		}
	}
	public void Replace2(PIdNum o){
		if(o!=null){
			if(o.isMark(1)) {
				this.id = o.id;
			}
			if(o.isMark(2)) {
				this.num = o.num;
			}
			if(o.isMark(3)) {
				this.type = o.type;
			}
		}
	}
	public void Remove1(PIdNum o){if(o!=null){}}
}
}
