/*
 * Holds one friend entry as ten optional fields numbered 1 to 10 and converts it to and from a
 * GByteBuf. Each property setter calls mark with its field number and each Has method asks isMark
 * with that same number, so whether a field is present is tracked apart from its value. read and
 * write both handle marked fields in ascending number order after the stamp block, so the two must
 * keep the same order and matching encodings. copyfrom, Replace1 and Replace2 move only the fields
 * the source has marked.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using g.net;
using g.utils;
namespace com.tellaren.legend.net.protocol{
public class PFriend : GProtocolClass{
	private sbyte[] _friendId;
	private string _friendName;
	private bool _friendRelation;
	private short _friendPortrait;
	private short _friendLv;
	private bool _isSender;
	private DateTime _lastLoginTime;
	private short _characterLv;
	private int _characterUniqueId;
	private int _infinityLevelId;
	public Dictionary<int,Object> delegateFunctions=new Dictionary<int,Object>();
	public PFriend(){}
	public bool HasFriendId(){return isMark(1);}
	public sbyte[] friendId{
		get{return _friendId;}
		set{
			this._friendId=value;
			mark(1);}
	}
	public bool HasFriendName(){return isMark(2);}
	public string friendName{
		get{return _friendName;}
		set{
			this._friendName=value;
			mark(2);}
	}
	public bool HasFriendRelation(){return isMark(3);}
	public bool friendRelation{
		get{return _friendRelation;}
		set{
			this._friendRelation=value;
			mark(3);}
	}
	public bool HasFriendPortrait(){return isMark(4);}
	public short friendPortrait{
		get{return _friendPortrait;}
		set{
			this._friendPortrait=value;
			mark(4);}
	}
	public bool HasFriendLv(){return isMark(5);}
	public short friendLv{
		get{return _friendLv;}
		set{
			this._friendLv=value;
			mark(5);}
	}
	public bool HasIsSender(){return isMark(6);}
	public bool isSender{
		get{return _isSender;}
		set{
			this._isSender=value;
			mark(6);}
	}
	public bool HasLastLoginTime(){return isMark(7);}
	public DateTime lastLoginTime{
		get{return _lastLoginTime;}
		set{
			this._lastLoginTime=value;
			mark(7);}
	}
	public bool HasCharacterLv(){return isMark(8);}
	public short characterLv{
		get{return _characterLv;}
		set{
			this._characterLv=value;
			mark(8);}
	}
	public bool HasCharacterUniqueId(){return isMark(9);}
	public int characterUniqueId{
		get{return _characterUniqueId;}
		set{
			this._characterUniqueId=value;
			mark(9);}
	}
	public bool HasInfinityLevelId(){return isMark(10);}
	public int infinityLevelId{
		get{return _infinityLevelId;}
		set{
			this._infinityLevelId=value;
			mark(10);}
	}
	/// <summary>
	/// Reads the stamp block first so that isMark reflects which fields follow in the buffer; each
	/// value is then assigned through its property, which marks it again on this instance.
	/// </summary>
	public override void read(GByteBuf buf){
		readStamps(buf);
		if (isMark(1)) {
			// friendId is sent as a short length followed by that many signed bytes.
			int n=buf.ReadShort();
			friendId=buf.ReadSBytes(n);
		}
		if (isMark(2)) {
			friendName=buf.ReadString();
		}
		if (isMark(3)) {
			friendRelation=buf.ReadBool();
		}
		if (isMark(4)) {
			friendPortrait=buf.ReadShort();
		}
		if (isMark(5)) {
			friendLv=buf.ReadShort();
		}
		if (isMark(6)) {
			isSender=buf.ReadBool();
		}
		if (isMark(7)) {
			// The wire value is whole seconds since 1970-01-01 as an int; multiplying by 1000L
			// forms milliseconds as a long, and GProtocolFactory.OffsetMillisecond is then added.
			// For example, 86400 gives 1970-01-02 00:00 before the offset.
			lastLoginTime=new DateTime(1970,1,1).AddMilliseconds(buf.ReadInt ()*1000L).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
		}
		if (isMark(8)) {
			characterLv=buf.ReadShort();
		}
		if (isMark(9)) {
			// This is a variable-width int. A tag byte of 1 means one signed byte follows, so 0xFF
			// reads as -1. A tag of 2 means a short follows, and any other tag means a full int.
			int obj;
			byte t=buf.ReadByte();
			if(t==1){
				obj=(sbyte)buf.ReadByte();
			}else if(t==2){
				obj=buf.ReadShort();
			}else{
				obj=buf.ReadInt();
			}
			characterUniqueId=obj;
		}
		if (isMark(10)) {
			int obj1;
			byte t=buf.ReadByte();
			if(t==1){
				obj1=(sbyte)buf.ReadByte();
			}else if(t==2){
				obj1=buf.ReadShort();
			}else{
				obj1=buf.ReadInt();
			}
			infinityLevelId=obj1;
		}
	}
	/// <summary>
	/// Mirrors read: writeStamps comes first, then each marked field goes through basicWrite in the
	/// same ascending order. A field added to one method must be added at the same position in the
	/// other.
	/// </summary>
	public override void write(GByteBuf buf){
		writeStamps(buf);
		if (isMark(1)) {
			basicWrite(buf,friendId);
		}
		if (isMark(2)) {
			basicWrite(buf,friendName);
		}
		if (isMark(3)) {
			basicWrite(buf,friendRelation);
		}
		if (isMark(4)) {
			basicWrite(buf,friendPortrait);
		}
		if (isMark(5)) {
			basicWrite(buf,friendLv);
		}
		if (isMark(6)) {
			basicWrite(buf,isSender);
		}
		if (isMark(7)) {
			basicWrite(buf,lastLoginTime);
		}
		if (isMark(8)) {
			basicWrite(buf,characterLv);
		}
		if (isMark(9)) {
			basicWrite(buf,characterUniqueId);
		}
		if (isMark(10)) {
			basicWrite(buf,infinityLevelId);
		}
	}
	/// <summary>
	/// maxFid is the highest field number used in this class.
	/// </summary>
	public override int maxFid(){return 10;}
	public override int cid(){return 10;}
	/// <summary>
	/// Copies by writing the source into a new buffer and reading that buffer back, rather than by
	/// assigning fields directly. It relies on a freshly written GByteBuf being readable from its
	/// start.
	/// </summary>
	public void copyfrom(PFriend from){
		GByteBuf buf=new GByteBuf();
		from.write(buf);
		read(buf);
	}
	public override int GetHashCode() {
		return base.GetHashCode ();
	}
	/// <summary>
	/// Overwrites only the fields that o has marked. Arrays are assigned as references, so friendId
	/// is then shared with o. A null o changes nothing.
	/// </summary>
	public void Replace1(PFriend o){
		if (o != null) {
			if (o.isMark (1)) {
				this.friendId = o.friendId;
			}
			if (o.isMark (2)) {
				this.friendName = o.friendName;
			}
			if (o.isMark (3)) {
				this.friendRelation = o.friendRelation;
			}
			if (o.isMark (4)) {
				this.friendPortrait = o.friendPortrait;
			}
			if (o.isMark (5)) {
				this.friendLv = o.friendLv;
			}
			if (o.isMark (6)) {
				this.isSender = o.isSender;
			}
			if (o.isMark (7)) {
				this.lastLoginTime = o.lastLoginTime;
			}
			if (o.isMark (8)) {
				this.characterLv = o.characterLv;
			}
			if (o.isMark (9)) {
				this.characterUniqueId = o.characterUniqueId;
			}
			if (o.isMark (10)) {
				this.infinityLevelId = o.infinityLevelId;
			}
		}
	}
	/// <summary>
	/// Behaves the same as Replace1 for this class, since it has no list or dictionary field to
	/// merge.
	/// </summary>
	public void Replace2(PFriend o){
		if(o!=null){
			if(o.isMark(1)) {
				this.friendId = o.friendId;
			}
			if(o.isMark(2)) {
				this.friendName = o.friendName;
			}
			if(o.isMark(3)) {
				this.friendRelation = o.friendRelation;
			}
			if(o.isMark(4)) {
				this.friendPortrait = o.friendPortrait;
			}
			if(o.isMark(5)) {
				this.friendLv = o.friendLv;
			}
			if(o.isMark(6)) {
				this.isSender = o.isSender;
			}
			if(o.isMark(7)) {
				this.lastLoginTime = o.lastLoginTime;
			}
			if(o.isMark(8)) {
				this.characterLv = o.characterLv;
			}
			if(o.isMark(9)) {
				this.characterUniqueId = o.characterUniqueId;
			}
			if(o.isMark(10)) {
				this.infinityLevelId = o.infinityLevelId;
			}
		}
	}
	/// <summary>
	/// Does nothing for this class, whatever o holds.
	/// </summary>
	public void Remove1(PFriend o){if(o!=null){}}
}
}
