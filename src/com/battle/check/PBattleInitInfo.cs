/*
 * Holds battle start data: a list of integers as field 1 and one integer as field 2. read and
 * write encode only the marked fields, after the stamps. cid returns 3, the same id as the
 * factory's case 3.
 */
using System;
using System.Collections.Generic;
using g.utils;
namespace com.battle.check{
	public class PBattleInitInfo:g.net.GProtocolClass{
		private List<Int32> _characterList;
		private Int32 _randomNum;
		
		
		public PBattleInitInfo () {
		}
		
		public List<Int32> characterList {
			get{ return this._characterList; }
			set {
				this._characterList = value;
				mark(1);
			}
		}
        public Int32 randomNum {
			get{ return this._randomNum; }
			set {
				this._randomNum = value;
				mark(2);
			}
		}
        
		override public void read(GByteBuf buf) {
			readStamps (buf);
			if(isMark(1)){
				// The 16-bit count is also used as the list capacity, so a negative count makes
				// the List constructor throw ArgumentOutOfRangeException. Each element is then
				// read with ReadInt, with no type byte in front.
				Int16 _len = buf.ReadShort();
				List<Int32> _B_t= new List<Int32>((Int32)_len);
				for(Int32 _i=0;_i<_len;_i++){
					_B_t.Add(buf.ReadInt());
				}
				characterList = _B_t;
			}
			if(isMark(2)){
				Int32 _len1 = 0;
				// A leading type byte picks the width: 1 means one signed byte, 2 means a short,
				// and any other value means a full int. For example, type 1 followed by byte 200
				// yields -56.
				byte _ptyp = buf.ReadByte();
				if(_ptyp==1){
					_len1 = (sbyte)buf.ReadByte();
				}else if(_ptyp==2){
					_len1 = buf.ReadShort();
				}else{
					_len1 = buf.ReadInt();
				}
				randomNum = _len1;
			}
			
		}
		
		override public void write(GByteBuf buf) {
			writeStamps(buf);
			if(isMark(1)){
				basicWrite(buf,characterList);
			}
			if(isMark(2)){
				basicWrite(buf,randomNum);
			}
			
		}
		
		
		override public int maxFid()
		{
			return 2;
		}
		
		override public int cid()
		{
			return 3;
		}
		
		public void copyfrom(PBattleInitInfo from){
			GByteBuf buf = new GByteBuf ();
			from.write (buf);
			read (buf);
		}
		
		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}
		
		
		
		public void Replace1(PBattleInitInfo o){
			if(o!=null){
					if(o.isMark(1)){
						this.characterList = o.characterList;
					}
					if(o.isMark(2)){
						this.randomNum = o.randomNum;
					}
			}
		}
		
		public void Replace2(PBattleInitInfo o){
			if(o!=null){
					if(o.isMark(1)){
						this.characterList = o.characterList;
					}
					if(o.isMark(2)){
						this.randomNum = o.randomNum;
					}
			}
		}
		
		public void Remove1(PBattleInitInfo o){
			if(o!=null){
			}
		}
	}
}
