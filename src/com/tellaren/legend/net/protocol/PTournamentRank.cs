/*
 * Describes one ranking entry: an id as a signed-byte array, a name string, and four Int32 values
 * for level, portrait, score and rank. These are fields 1 to 6 with no gaps. Setters mark their
 * field and the Has methods test the mark. read, write, copyfrom and the Replace methods move only
 * marked fields, in ascending id order. cid returns 44.
 */
using System;
using System.Collections.Generic;
using g.utils;
namespace com.tellaren.legend.net.protocol{
	public class PTournamentRank:g.net.GProtocolClass{
		private sbyte[] _pid;
		private string _name;
		private Int32 _lv;
		private Int32 _arenaPortrait;
		private Int32 _score;
		private Int32 _rank;
		
		public Dictionary<int, object> delegateFunctions = new Dictionary<int, object>();
		
		public PTournamentRank () {
		}
		
		public bool HasPid(){
			return isMark(1);
		}
				
		public sbyte[] pid {
			get{ return this._pid; }
			set {
				this._pid = value;
				mark(1);
			}
		}
        
		public bool HasName(){
			return isMark(2);
		}
				
		public string name {
			get{ return this._name; }
			set {
				this._name = value;
				mark(2);
			}
		}
        
		public bool HasLv(){
			return isMark(3);
		}
				
		public Int32 lv {
			get{ return this._lv; }
			set {
				this._lv = value;
				mark(3);
			}
		}
        
		public bool HasArenaPortrait(){
			return isMark(4);
		}
				
		public Int32 arenaPortrait {
			get{ return this._arenaPortrait; }
			set {
				this._arenaPortrait = value;
				mark(4);
			}
		}
        
		public bool HasScore(){
			return isMark(5);
		}
				
		public Int32 score {
			get{ return this._score; }
			set {
				this._score = value;
				mark(5);
			}
		}
        
		public bool HasRank(){
			return isMark(6);
		}
				
		public Int32 rank {
			get{ return this._rank; }
			set {
				this._rank = value;
				mark(6);
			}
		}
        
		override public void read(GByteBuf buf) {
			readStamps (buf);
			if(isMark(1)){
				// The id bytes come after a 16-bit length that is given to ReadSBytes. The name
				// that follows is read by ReadString, with no length handled here.
				Int16 _len = buf.ReadShort();
				pid = buf.ReadSBytes(_len);
			}
			if(isMark(2)){
				name = buf.ReadString();
			}
			if(isMark(3)){
				Int32 _len1 = 0;
				// Integer fields start with a type byte: 1 means a sign-extended byte, 2 means a
				// short, and anything else means a full int. For example, rank 3 sent as type 1
				// takes two bytes.
				byte _ptyp = buf.ReadByte();
				if(_ptyp==1){
					_len1 = (sbyte)buf.ReadByte();
				}else if(_ptyp==2){
					_len1 = buf.ReadShort();
				}else{
					_len1 = buf.ReadInt();
				}
				lv = _len1;
			}
			if(isMark(4)){
				Int32 _len2 = 0;
				byte _ptyp2 = buf.ReadByte();
				if(_ptyp2==1){
					_len2 = (sbyte)buf.ReadByte();
				}else if(_ptyp2==2){
					_len2 = buf.ReadShort();
				}else{
					_len2 = buf.ReadInt();
				}
				arenaPortrait = _len2;
			}
			if(isMark(5)){
				Int32 _len3 = 0;
				byte _ptyp3 = buf.ReadByte();
				if(_ptyp3==1){
					_len3 = (sbyte)buf.ReadByte();
				}else if(_ptyp3==2){
					_len3 = buf.ReadShort();
				}else{
					_len3 = buf.ReadInt();
				}
				score = _len3;
			}
			if(isMark(6)){
				Int32 _len4 = 0;
				byte _ptyp4 = buf.ReadByte();
				if(_ptyp4==1){
					_len4 = (sbyte)buf.ReadByte();
				}else if(_ptyp4==2){
					_len4 = buf.ReadShort();
				}else{
					_len4 = buf.ReadInt();
				}
				rank = _len4;
			}
			
		}
		
		override public void write(GByteBuf buf) {
			writeStamps(buf);
			if(isMark(1)){
				basicWrite(buf,pid);
			}
			if(isMark(2)){
				basicWrite(buf,name);
			}
			if(isMark(3)){
				basicWrite(buf,lv);
			}
			if(isMark(4)){
				basicWrite(buf,arenaPortrait);
			}
			if(isMark(5)){
				basicWrite(buf,score);
			}
			if(isMark(6)){
				basicWrite(buf,rank);
			}
			
		}
		
		
		/// <summary>
		/// There are six fields with ids 1 to 6, so the highest id equals the field count.
		/// </summary>
		override public int maxFid()
		{
			return 6;
		}
		
		override public int cid()
		{
			return 44;
		}
		
		/// <summary>
		/// Writes from into a fresh buffer and reads it back. Fields that from does not emit keep
		/// their values here.
		/// </summary>
		public void copyfrom(PTournamentRank from){
			GByteBuf buf = new GByteBuf ();
			from.write (buf);
			read (buf);
		}
		
		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}
		
		
		
		/// <summary>
		/// Copies each field marked on o through its setter, so the field becomes marked here too.
		/// pid is assigned by reference, so both objects then share one array. A null o is ignored.
		/// </summary>
		public void Replace1(PTournamentRank o){
			if(o!=null){
					if(o.isMark(1)){
						this.pid = o.pid;
					}
					if(o.isMark(2)){
						this.name = o.name;
					}
					if(o.isMark(3)){
						this.lv = o.lv;
					}
					if(o.isMark(4)){
						this.arenaPortrait = o.arenaPortrait;
					}
					if(o.isMark(5)){
						this.score = o.score;
					}
					if(o.isMark(6)){
						this.rank = o.rank;
					}
			}
		}
		
		/// <summary>
		/// Performs the same merge as Replace1.
		/// </summary>
		public void Replace2(PTournamentRank o){
			if(o!=null){
					if(o.isMark(1)){
						this.pid = o.pid;
					}
					if(o.isMark(2)){
						this.name = o.name;
					}
					if(o.isMark(3)){
						this.lv = o.lv;
					}
					if(o.isMark(4)){
						this.arenaPortrait = o.arenaPortrait;
					}
					if(o.isMark(5)){
						this.score = o.score;
					}
					if(o.isMark(6)){
						this.rank = o.rank;
					}
			}
		}
		
		public void Remove1(PTournamentRank o){
			if(o!=null){
			}
		}
	}
}
