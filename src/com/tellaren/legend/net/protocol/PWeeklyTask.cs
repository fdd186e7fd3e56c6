/*
 * Tracks one weekly task entry: an Int32 task id, an Int32 count, a one-byte state and a
 * completion time, as fields 1 to 4. read and write handle the marked fields in id order. Equality
 * and hashing look only at did, so two entries with the same did are equal whatever their count,
 * state or time. cid returns 46.
 */
using System;
using System.Collections.Generic;
using g.utils;
namespace com.tellaren.legend.net.protocol{
	public class PWeeklyTask:g.net.GProtocolClass{
		private Int32 _did;
		private Int32 _count;
		private sbyte _state;
		private DateTime _completedTime;
		
		public Dictionary<int, object> delegateFunctions = new Dictionary<int, object>();
		
		public PWeeklyTask () {
		}
		
		////////////////////////////任务did////////////////
		public bool HasDid(){
			return isMark(1);
		}
				
		public Int32 did {
			get{ return this._did; }
			set {
				this._did = value;
				mark(1);
			}
		}
        
		////////////////////////////当前数量////////////////
		public bool HasCount(){
			return isMark(2);
		}
				
		public Int32 count {
			get{ return this._count; }
			set {
				this._count = value;
				mark(2);
			}
		}
        
		////////////////////////////状态////////////////
		public bool HasState(){
			return isMark(3);
		}
				
		public sbyte state {
			get{ return this._state; }
			set {
				this._state = value;
				mark(3);
			}
		}
        
		////////////////////////////完成时间////////////////
		public bool HasCompletedTime(){
			return isMark(4);
		}
				
		public DateTime completedTime {
			get{ return this._completedTime; }
			set {
				this._completedTime = value;
				mark(4);
			}
		}
        
		override public void read(GByteBuf buf) {
			readStamps (buf);
			if(isMark(1)){
				Int32 _len = 0;
				byte _ptyp = buf.ReadByte();
				if(_ptyp==1){
					_len = (sbyte)buf.ReadByte();
				}else if(_ptyp==2){
					_len = buf.ReadShort();
				}else{
					_len = buf.ReadInt();
				}
				did = _len;
			}
			if(isMark(2)){
				Int32 _len1 = 0;
				byte _ptyp2 = buf.ReadByte();
				if(_ptyp2==1){
					_len1 = (sbyte)buf.ReadByte();
				}else if(_ptyp2==2){
					_len1 = buf.ReadShort();
				}else{
					_len1 = buf.ReadInt();
				}
				count = _len1;
			}
			if(isMark(3)){
				// The state is one raw byte cast to sbyte, with no type byte in front, unlike the
				// integer fields.
				state = (sbyte)buf.ReadByte();
			}
			if(isMark(4)){
				DateTime _len2;
                System.DateTime dtStart = new System.DateTime(1970, 1, 1);
				// The wire value is whole seconds from the epoch held in dtStart. Multiplying by
				// 1000L makes the product a long, because an int product would overflow past about
				// 2147483 seconds. OffsetMillisecond is then added: for example, 86400 seconds
				// with an offset of 3600000 gives one day and one hour after the epoch start.
				_len2 = dtStart.AddMilliseconds(buf.ReadInt() * 1000L).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
				completedTime = _len2;
			}
			
		}
		
		override public void write(GByteBuf buf) {
			writeStamps(buf);
			if(isMark(1)){
				basicWrite(buf,did);
			}
			if(isMark(2)){
				basicWrite(buf,count);
			}
			if(isMark(3)){
				basicWrite(buf,state);
			}
			if(isMark(4)){
				basicWrite(buf,completedTime);
			}
			
		}
		
		
		override public int maxFid()
		{
			return 4;
		}
		
		override public int cid()
		{
			return 46;
		}
		
		public void copyfrom(PWeeklyTask from){
			GByteBuf buf = new GByteBuf ();
			from.write (buf);
			read (buf);
		}
		
		/// <summary>
		/// Starts at 17 and adds did to 37 times that, giving 629 + did. For example, did 5 hashes
		/// to 634, which stays consistent with Equals because both use did alone.
		/// </summary>
		public override int GetHashCode ()
		{
            int result = 17;
            result = 37 * result+did;
			
			return result;
		}
		
		public override bool Equals (object obj)
		{
			// Any other type, including null, is unequal.
			if(obj is PWeeklyTask){
				PWeeklyTask ot = (PWeeklyTask)obj;
				if(
						did!=ot.did
				  ){
					return false;
				}
				return true;
			}else{
				return false;
			}
		}
        
		
		public void Replace1(PWeeklyTask o){
			if(o!=null){
					if(o.isMark(1)){
						this.did = o.did;
					}
					if(o.isMark(2)){
						this.count = o.count;
					}
					if(o.isMark(3)){
						this.state = o.state;
					}
					if(o.isMark(4)){
						this.completedTime = o.completedTime;
					}
			}
		}
		
		public void Replace2(PWeeklyTask o){
			if(o!=null){
					if(o.isMark(1)){
						this.did = o.did;
					}
					if(o.isMark(2)){
						this.count = o.count;
					}
					if(o.isMark(3)){
						this.state = o.state;
					}
					if(o.isMark(4)){
						this.completedTime = o.completedTime;
					}
			}
		}
		
		public void Remove1(PWeeklyTask o){
			if(o!=null){
			}
		}
	}
}
