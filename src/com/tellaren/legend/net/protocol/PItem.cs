/*
 * Holds one item record as eight optional fields numbered 1 to 8, mixing tag-prefixed ints, fixed
 * shorts, a signed byte and two length-prefixed arrays. read and write handle marked fields in
 * ascending number order after the stamp block. Equality and hashing use only id (field 3), so any
 * two items with the same id compare equal whatever their other fields hold.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using g.net;
using g.utils;
namespace com.tellaren.legend.net.protocol{
public class PItem : GProtocolClass{
	private int _itemId;
	private short _num;
	private int _id;
	private sbyte _lv;
	private short _exp;
	private sbyte[] _secondaryId;
	private short[] _secondaryValue;
	private short _specificSecondaryAttributeValue;
	public Dictionary<int,Object> delegateFunctions=new Dictionary<int,Object>();
	public PItem(){}
	public bool HasItemId(){return isMark(1);}
	public int itemId{
		get{return _itemId;}
		set{
			this._itemId=value;
			mark(1);}
	}
	public bool HasNum(){return isMark(2);}
	public short num{
		get{return _num;}
		set{
			this._num=value;
			mark(2);}
	}
	public bool HasId(){return isMark(3);}
	public int id{
		get{return _id;}
		set{
			this._id=value;
			mark(3);}
	}
	public bool HasLv(){return isMark(4);}
	public sbyte lv{
		get{return _lv;}
		set{
			this._lv=value;
			mark(4);}
	}
	public bool HasExp(){return isMark(5);}
	public short exp{
		get{return _exp;}
		set{
			this._exp=value;
			mark(5);}
	}
	public bool HasSecondaryId(){return isMark(6);}
	public sbyte[] secondaryId{
		get{return _secondaryId;}
		set{
			this._secondaryId=value;
			mark(6);}
	}
	public bool HasSecondaryValue(){return isMark(7);}
	public short[] secondaryValue{
		get{return _secondaryValue;}
		set{
			this._secondaryValue=value;
			mark(7);}
	}
	public bool HasSpecificSecondaryAttributeValue(){return isMark(8);}
	public short specificSecondaryAttributeValue{
		get{return _specificSecondaryAttributeValue;}
		set{
			this._specificSecondaryAttributeValue=value;
			mark(8);}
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
			itemId=obj;
		}
		if (isMark(2)) {
			// num, exp and specificSecondaryAttributeValue are fixed two-byte shorts on the wire,
			// unlike itemId and id, which carry a width tag.
			num=buf.ReadShort();
		}
		if (isMark(3)) {
			int obj;
			byte t=buf.ReadByte();
			if(t==1){
				obj=(sbyte)buf.ReadByte();
			}else if(t==2){
				obj=buf.ReadShort();
			}else{
				obj=buf.ReadInt();
			}
			id=obj;
		}
		if (isMark(4)) {
			// lv is one byte read as signed, so values above 127 come out negative; for example,
			// 0xC8 reads as -56.
			lv=(sbyte)buf.ReadByte();
		}
		if (isMark(5)) {
			exp=buf.ReadShort();
		}
		if (isMark(6)) {
			int n=buf.ReadShort();
			// Sent as a short length followed by that many signed bytes.
			secondaryId=buf.ReadSBytes(n);
		}
		if (isMark(7)) {
			int n=buf.ReadShort();
			// Filling a local array and assigning it at the end means the property, and its mark,
			// are set once with a complete array.
			short[] secondaryValueItem;
			secondaryValueItem=new short[n];
			for(int nCount=0;nCount<n;nCount++){
				secondaryValueItem[nCount]=buf.ReadShort();
			}
			secondaryValue=secondaryValueItem;
		}
		if (isMark(8)) {
			specificSecondaryAttributeValue=buf.ReadShort();
		}
	}
	public override void write(GByteBuf buf){
		writeStamps(buf);
		if (isMark(1)) {
			basicWrite(buf,itemId);
		}
		if (isMark(2)) {
			basicWrite(buf,num);
		}
		if (isMark(3)) {
			basicWrite(buf,id);
		}
		if (isMark(4)) {
			basicWrite(buf,lv);
		}
		if (isMark(5)) {
			basicWrite(buf,exp);
		}
		if (isMark(6)) {
			basicWrite(buf,secondaryId);
		}
		if (isMark(7)) {
			basicWrite(buf,secondaryValue);
		}
		if (isMark(8)) {
			basicWrite(buf,specificSecondaryAttributeValue);
		}
	}
	public override int maxFid(){return 8;}
	public override int cid(){return 5;}
	public void copyfrom(PItem from){
		GByteBuf buf=new GByteBuf();
		from.write(buf);
		read(buf);
	}
	/// <summary>
	/// Built from id only, consistent with Equals: for example, id 100 gives 37*17+100 = 729.
	/// </summary>
	public override int GetHashCode() {
		int hash = 17;
		hash=37*hash+this.id;
		return hash;
	}
	/// <summary>
	/// Ignores itemId, every other field and whether id is marked, so two items that both lack an
	/// id compare equal with id 0.
	/// </summary>
	public override bool Equals(Object obj) {
		if (obj is PItem) {
			PItem o = (PItem)obj;
			if (this.id != o.id) return false;
			return true;
		}
		return false;
	}
	/// <summary>
	/// Copies marked fields as they are, so secondaryId and secondaryValue become references shared
	/// with o.
	/// </summary>
	public void Replace1(PItem o){
		if (o != null) {
			if (o.isMark (1)) {
				this.itemId = o.itemId;
			}
			if (o.isMark (2)) {
				this.num = o.num;
			}
			if (o.isMark (3)) {
				this.id = o.id;
			}
			if (o.isMark (4)) {
				this.lv = o.lv;
			}
			if (o.isMark (5)) {
				this.exp = o.exp;
			}
			if (o.isMark (6)) {
				this.secondaryId = o.secondaryId;
			}
			if (o.isMark (7)) {
				this.secondaryValue = o.secondaryValue;
			}
			if (o.isMark (8)) {
				this.specificSecondaryAttributeValue = o.specificSecondaryAttributeValue;
			}
		}
	}
	/// <summary>
	/// Behaves the same as Replace1 here, since this class has no list or dictionary field to
	/// merge.
	/// </summary>
	public void Replace2(PItem o){
		if(o!=null){
			if(o.isMark(1)) {
				this.itemId = o.itemId;
			}
			if(o.isMark(2)) {
				this.num = o.num;
			}
			if(o.isMark(3)) {
				this.id = o.id;
			}
			if(o.isMark(4)) {
				this.lv = o.lv;
			}
			if(o.isMark(5)) {
				this.exp = o.exp;
			}
			if(o.isMark(6)) {
				this.secondaryId = o.secondaryId;
			}
			if(o.isMark(7)) {
				this.secondaryValue = o.secondaryValue;
			}
			if(o.isMark(8)) {
				this.specificSecondaryAttributeValue = o.specificSecondaryAttributeValue;
			}
		}
	}
	public void Remove1(PItem o){if(o!=null){}}
}
}
