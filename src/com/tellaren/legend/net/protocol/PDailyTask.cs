/*
 * Represents one daily task entry as a protocol message with five optional numbered fields, using
 * mark-based presence: setters mark a field, and read and write handle only the marked fields in
 * number order after the stamp block. The three int fields are read with a leading type code that
 * selects a one-, two- or four-byte encoding. Equality and hashing look at line alone, so entries
 * with the same line compare equal whatever their other fields hold.
 */
using System;
using System.Collections.Generic;
using g.net;
using g.utils;
namespace com.tellaren.legend.net.protocol
{
	public class PDailyTask : GProtocolClass 
	{
		private sbyte _line;
		private int _count;
		private int _state;
		private int _did;
		private DateTime _completedTime;
		public Dictionary<int, System.Object> delegateFunctions = new Dictionary<int, System.Object>();
		public PDailyTask(){}
		/// <summary>
		/// has line 线路
		/// </summary>
		public bool HasLine()
		{
			return this.isMark(1);
		}
		/// <summary>
		/// 线路
		/// </summary>
		public sbyte line
		{
			get
			{ 
				return _line;
			}
			set
			{ 
				this._line = value;
				mark(1);
			}
		}
		/// <summary>
		/// has count 数量
		/// </summary>
		public bool HasCount()
		{
			return this.isMark(2);
		}
		/// <summary>
		/// 数量
		/// </summary>
		public int count
		{
			get
			{ 
				return _count;
			}
			set
			{ 
				this._count = value;
				mark(2);
			}
		}
		/// <summary>
		/// has state 领取状态
		/// </summary>
		public bool HasState()
		{
			return this.isMark(3);
		}
		/// <summary>
		/// 领取状态
		/// </summary>
		public int state
		{
			get
			{ 
				return _state;
			}
			set
			{ 
				this._state = value;
				mark(3);
			}
		}
		/// <summary>
		/// has did
		/// </summary>
		public bool HasDid()
		{
			return this.isMark(4);
		}
		public int did
		{
			get
			{ 
				return _did;
			}
			set
			{ 
				this._did = value;
				mark(4);
			}
		}
		/// <summary>
		/// has completed_time 
		/// </summary>
		public bool HasCompletedTime()
		{
			return this.isMark(5);
		}
		public DateTime completedTime
		{
			get
			{ 
				return _completedTime;
			}
			set
			{ 
				this._completedTime = value;
				mark(5);
			}
		}
		public override void read(GByteBuf buf)
		{
			readStamps(buf);
			if(this.isMark(1))
			{
				this.line = (sbyte)buf.ReadByte();
			}
			if(this.isMark(2))
			{
				// The int is preceded by a type-code byte: 1 means a signed byte follows, 2 means
				// a short, and any other code means a full four-byte int. For example, code 1
				// followed by the byte 254 gives -2.
				int ___count_lenth = 0;
				byte ___count_lenth_typecode = buf.ReadByte();
				if(___count_lenth_typecode==1)
				{
					___count_lenth = (sbyte)buf.ReadByte();
				}
				else if(___count_lenth_typecode==2)
				{
					___count_lenth=buf.ReadShort();
				}
				else
				{
					___count_lenth=buf.ReadInt();
				}
				this.count = ___count_lenth;
			}
			if(this.isMark(3))
			{
				// This uses the same variable-width decoding as count. An unexpected type code,
				// such as 0 or 3, falls through to a four-byte read.
				int ___state_lenth = 0;
				byte ___state_lenth_typecode = buf.ReadByte();
				if(___state_lenth_typecode==1)
				{
					___state_lenth = (sbyte)buf.ReadByte();
				}
				else if(___state_lenth_typecode==2)
				{
					___state_lenth=buf.ReadShort();
				}
				else
				{
					___state_lenth=buf.ReadInt();
				}
				this.state = ___state_lenth;
			}
			if(this.isMark(4))
			{
				int ___did_lenth = 0;
				byte ___did_lenth_typecode = buf.ReadByte();
				if(___did_lenth_typecode==1)
				{
					___did_lenth = (sbyte)buf.ReadByte();
				}
				else if(___did_lenth_typecode==2)
				{
					___did_lenth=buf.ReadShort();
				}
				else
				{
					___did_lenth=buf.ReadInt();
				}
				this.did = ___did_lenth;
			}
			if(this.isMark(5))
			{
				// The completion time is decoded like the PDaily timestamps: seconds are widened
				// to long, multiplied by 1000 and shifted by GProtocolFactory.OffsetMillisecond.
				this.completedTime = new System.DateTime(1970,1,1).AddMilliseconds((long)buf.ReadInt()*1000).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
			}
		}
		/// <summary>
		/// Fields are written in the order read expects. For count, state and did, the reader needs
		/// a type-code byte ahead of each value.
		/// </summary>
		public override void write(GByteBuf buf)
		{
			this.writeStamps(buf);
			if(this.isMark(1))
			{
				this.basicWrite(buf,this.line);
			}
			if(this.isMark(2))
			{
				this.basicWrite(buf,this.count);
			}
			if(this.isMark(3))
			{
				this.basicWrite(buf,this.state);
			}
			if(this.isMark(4))
			{
				this.basicWrite(buf,this.did);
			}
			if(this.isMark(5))
			{
				this.basicWrite(buf,this.completedTime);
			}
		}
		public override int maxFid()
		{
			return 5;
		}
		public override int cid()
		{
			return 32;
		}
		/// <summary>
		/// The copy is a round trip through a fresh buffer, so only fields marked on from are
		/// assigned and marked here.
		/// </summary>
		public void copyfrom(PDailyTask from)
		{
			GByteBuf buf = new GByteBuf();
			from.write(buf);
			this.read(buf);
		}
		public override int GetHashCode()
		{
			int result = 17;
			result = 37 * result + this.line;
			return result;
		}
		/// <summary>
		/// This returns false for null or any other type, because the is test fails for both. Marks
		/// are ignored, so an unmarked line compares as its default value of 0.
		/// </summary>
		public override bool Equals(System.Object obj)
		{
			if(!(obj is PDailyTask))
			{
				return false;
			}
			PDailyTask that = (PDailyTask)obj;
			if(!(this.line==that.line))
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Copies each field marked on o and marks it here, and leaves the rest untouched. A null o
		/// is a no-op.
		/// </summary>
		public void Replace1(PDailyTask o){
			if(o==null){
				return;
			}
			if(o.isMark(1)){
				this.line=o.line;
			}
			if(o.isMark(2)){
				this.count=o.count;
			}
			if(o.isMark(3)){
				this.state=o.state;
			}
			if(o.isMark(4)){
				this.did=o.did;
			}
			if(o.isMark(5)){
				this.completedTime=o.completedTime;
			}
			return;
		}
		/// <summary>
		/// Behaves exactly like Replace1.
		/// </summary>
		public void Replace2(PDailyTask o){
			if(o==null){
				return;
			}
			if(o.isMark(1)){
				this.line=o.line;
			}
			if(o.isMark(2)){
				this.count=o.count;
			}
			if(o.isMark(3)){
				this.state=o.state;
			}
			if(o.isMark(4)){
				this.did=o.did;
			}
			if(o.isMark(5)){
				this.completedTime=o.completedTime;
			}
			return;
		}
		public void Remove1(PDailyTask o){
			if(o==null){
				return;
			}
			return;
		}
	}
}
