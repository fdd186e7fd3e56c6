/*
 * Holds a player's tournament standing as eleven Int32 fields: scores, win and loss counts,
 * season, weekly streak and highest reward id. Every setter records its field mark, and the Has
 * methods report that mark. read, write, Replace1 and Replace2 visit only marked fields, always in
 * ascending id order. Id 2 is never used, so the ids run 1 and 3 through 12, and maxFid returns
 * 12. cid returns 43.
 */
using System;
using System.Collections.Generic;
using g.utils;
namespace com.tellaren.legend.net.protocol{
	public class PTournament:g.net.GProtocolClass{
		private Int32 _score;
		private Int32 _lastWeekScore;
		private Int32 _day;
		private Int32 _lastDayScore;
		private Int32 _totalVictoryNum;
		private Int32 _totalDefeatNum;
		private Int32 _seasonVictoryNum;
		private Int32 _seasonDefeatNum;
		private Int32 _season;
		private Int32 _weeklyWinStreak;
		private Int32 _HighestRewardId;
		
		public Dictionary<int, object> delegateFunctions = new Dictionary<int, object>();
		
		public PTournament () {
		}
		
		/// <summary>
		/// True once score has been assigned, either by a caller or by read.
		/// </summary>
		public bool HasScore(){
			return isMark(1);
		}
				
		public Int32 score {
			get{ return this._score; }
			set {
				this._score = value;
				mark(1);
			}
		}
        
		////////////////////////////上周积分////////////////
		public bool HasLastWeekScore(){
			return isMark(3);
		}
				
		/// <summary>
		/// This field uses id 3 in its Has method, its setter, read, write and both Replace
		/// methods, so a renumbering must change every one of them together.
		/// </summary>
		public Int32 lastWeekScore {
			get{ return this._lastWeekScore; }
			set {
				this._lastWeekScore = value;
				mark(3);
			}
		}
        
		public bool HasDay(){
			return isMark(4);
		}
				
		public Int32 day {
			get{ return this._day; }
			set {
				this._day = value;
				mark(4);
			}
		}
        
		public bool HasLastDayScore(){
			return isMark(5);
		}
				
		public Int32 lastDayScore {
			get{ return this._lastDayScore; }
			set {
				this._lastDayScore = value;
				mark(5);
			}
		}
        
		////////////////////////////总胜利数////////////////
		public bool HasTotalVictoryNum(){
			return isMark(6);
		}
				
		public Int32 totalVictoryNum {
			get{ return this._totalVictoryNum; }
			set {
				this._totalVictoryNum = value;
				mark(6);
			}
		}
        
		////////////////////////////总失败数////////////////
		public bool HasTotalDefeatNum(){
			return isMark(7);
		}
				
		public Int32 totalDefeatNum {
			get{ return this._totalDefeatNum; }
			set {
				this._totalDefeatNum = value;
				mark(7);
			}
		}
        
		////////////////////////////赛季胜利数////////////////
		public bool HasSeasonVictoryNum(){
			return isMark(8);
		}
				
		public Int32 seasonVictoryNum {
			get{ return this._seasonVictoryNum; }
			set {
				this._seasonVictoryNum = value;
				mark(8);
			}
		}
        
		////////////////////////////赛季失败数////////////////
		public bool HasSeasonDefeatNum(){
			return isMark(9);
		}
				
		public Int32 seasonDefeatNum {
			get{ return this._seasonDefeatNum; }
			set {
				this._seasonDefeatNum = value;
				mark(9);
			}
		}
        
		////////////////////////////第几次赛季////////////////
		public bool HasSeason(){
			return isMark(10);
		}
				
		public Int32 season {
			get{ return this._season; }
			set {
				this._season = value;
				mark(10);
			}
		}
        
		////////////////////////////连胜次数////////////////
		public bool HasWeeklyWinStreak(){
			return isMark(11);
		}
				
		public Int32 weeklyWinStreak {
			get{ return this._weeklyWinStreak; }
			set {
				this._weeklyWinStreak = value;
				mark(11);
			}
		}
        
		////////////////////////////领取过的最高积分奖励////////////////
		public bool HasHighestRewardId(){
			return isMark(12);
		}
				
		public Int32 HighestRewardId {
			get{ return this._HighestRewardId; }
			set {
				this._HighestRewardId = value;
				mark(12);
			}
		}
        
		/// <summary>
		/// Decodes the stamps first, then each marked field in ascending id order, the same order
		/// write uses. Every value arrives as a type byte followed by a signed byte (type 1), a
		/// short (type 2) or an int (any other type).
		/// </summary>
		override public void read(GByteBuf buf) {
			readStamps (buf);
			if(isMark(1)){
				Int32 _len = 0;
				// Example: type 2 followed by a short of 300 sets score to 300. Type 1 followed by
				// byte 255 gives -1, because the cast to sbyte sign-extends.
				byte _ptyp = buf.ReadByte();
				if(_ptyp==1){
					_len = (sbyte)buf.ReadByte();
				}else if(_ptyp==2){
					_len = buf.ReadShort();
				}else{
					_len = buf.ReadInt();
				}
				// Assigning through the property marks field 1 again, so the decoded object
				// reports HasScore as true.
				score = _len;
			}
			// Field 3 follows field 1 directly in the stream because no field uses id 2.
			if(isMark(3)){
				Int32 _len1 = 0;
				byte _ptyp2 = buf.ReadByte();
				if(_ptyp2==1){
					_len1 = (sbyte)buf.ReadByte();
				}else if(_ptyp2==2){
					_len1 = buf.ReadShort();
				}else{
					_len1 = buf.ReadInt();
				}
				lastWeekScore = _len1;
			}
			if(isMark(4)){
				Int32 _len2 = 0;
				byte _ptyp3 = buf.ReadByte();
				if(_ptyp3==1){
					_len2 = (sbyte)buf.ReadByte();
				}else if(_ptyp3==2){
					_len2 = buf.ReadShort();
				}else{
					_len2 = buf.ReadInt();
				}
				day = _len2;
			}
			if(isMark(5)){
				Int32 _len3 = 0;
				byte _ptyp4 = buf.ReadByte();
				if(_ptyp4==1){
					_len3 = (sbyte)buf.ReadByte();
				}else if(_ptyp4==2){
					_len3 = buf.ReadShort();
				}else{
					_len3 = buf.ReadInt();
				}
				lastDayScore = _len3;
			}
			if(isMark(6)){
				Int32 _len4 = 0;
				byte _ptyp5 = buf.ReadByte();
				if(_ptyp5==1){
					_len4 = (sbyte)buf.ReadByte();
				}else if(_ptyp5==2){
					_len4 = buf.ReadShort();
				}else{
					_len4 = buf.ReadInt();
				}
				totalVictoryNum = _len4;
			}
			if(isMark(7)){
				Int32 _len5 = 0;
				byte _ptyp6 = buf.ReadByte();
				if(_ptyp6==1){
					_len5 = (sbyte)buf.ReadByte();
				}else if(_ptyp6==2){
					_len5 = buf.ReadShort();
				}else{
					_len5 = buf.ReadInt();
				}
				totalDefeatNum = _len5;
			}
			if(isMark(8)){
				Int32 _len6 = 0;
				byte _ptyp7 = buf.ReadByte();
				if(_ptyp7==1){
					_len6 = (sbyte)buf.ReadByte();
				}else if(_ptyp7==2){
					_len6 = buf.ReadShort();
				}else{
					_len6 = buf.ReadInt();
				}
				seasonVictoryNum = _len6;
			}
			if(isMark(9)){
				Int32 _len7 = 0;
				byte _ptyp8 = buf.ReadByte();
				if(_ptyp8==1){
					_len7 = (sbyte)buf.ReadByte();
				}else if(_ptyp8==2){
					_len7 = buf.ReadShort();
				}else{
					_len7 = buf.ReadInt();
				}
				seasonDefeatNum = _len7;
			}
			if(isMark(10)){
				Int32 _len8 = 0;
				byte _ptyp9 = buf.ReadByte();
				if(_ptyp9==1){
					_len8 = (sbyte)buf.ReadByte();
				}else if(_ptyp9==2){
					_len8 = buf.ReadShort();
				}else{
					_len8 = buf.ReadInt();
				}
				season = _len8;
			}
			if(isMark(11)){
				Int32 _len9 = 0;
				byte _ptyp10 = buf.ReadByte();
				if(_ptyp10==1){
					_len9 = (sbyte)buf.ReadByte();
				}else if(_ptyp10==2){
					_len9 = buf.ReadShort();
				}else{
					_len9 = buf.ReadInt();
				}
				weeklyWinStreak = _len9;
			}
			if(isMark(12)){
				Int32 _len10 = 0;
				byte _ptyp11 = buf.ReadByte();
				if(_ptyp11==1){
					_len10 = (sbyte)buf.ReadByte();
				}else if(_ptyp11==2){
					_len10 = buf.ReadShort();
				}else{
					_len10 = buf.ReadInt();
				}
				HighestRewardId = _len10;
			}
			
		}
		
		/// <summary>
		/// Emits the stamps, then passes each marked value to basicWrite in the same order read
		/// consumes them.
		/// </summary>
		override public void write(GByteBuf buf) {
			writeStamps(buf);
			if(isMark(1)){
				basicWrite(buf,score);
			}
			if(isMark(3)){
				basicWrite(buf,lastWeekScore);
			}
			if(isMark(4)){
				basicWrite(buf,day);
			}
			if(isMark(5)){
				basicWrite(buf,lastDayScore);
			}
			if(isMark(6)){
				basicWrite(buf,totalVictoryNum);
			}
			if(isMark(7)){
				basicWrite(buf,totalDefeatNum);
			}
			if(isMark(8)){
				basicWrite(buf,seasonVictoryNum);
			}
			if(isMark(9)){
				basicWrite(buf,seasonDefeatNum);
			}
			if(isMark(10)){
				basicWrite(buf,season);
			}
			if(isMark(11)){
				basicWrite(buf,weeklyWinStreak);
			}
			if(isMark(12)){
				basicWrite(buf,HighestRewardId);
			}
			
		}
		
		
		/// <summary>
		/// The highest field id counts the unused id 2, so it is 12 although there are eleven
		/// fields.
		/// </summary>
		override public int maxFid()
		{
			return 12;
		}
		
		override public int cid()
		{
			return 43;
		}
		
		/// <summary>
		/// Serializes from into a fresh buffer and decodes it here. Fields that from's write does
		/// not emit keep their current values in this object, because read assigns only marked
		/// fields.
		/// </summary>
		public void copyfrom(PTournament from){
			GByteBuf buf = new GByteBuf ();
			from.write (buf);
			read (buf);
		}
		
		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}
		
		
		
		/// <summary>
		/// Merges o into this object one field at a time. Each field marked on o is assigned
		/// through its setter, which marks it here as well. Unmarked fields are left alone, and a
		/// null o changes nothing.
		/// </summary>
		public void Replace1(PTournament o){
			if(o!=null){
					if(o.isMark(1)){
						this.score = o.score;
					}
					if(o.isMark(3)){
						this.lastWeekScore = o.lastWeekScore;
					}
					if(o.isMark(4)){
						this.day = o.day;
					}
					if(o.isMark(5)){
						this.lastDayScore = o.lastDayScore;
					}
					if(o.isMark(6)){
						this.totalVictoryNum = o.totalVictoryNum;
					}
					if(o.isMark(7)){
						this.totalDefeatNum = o.totalDefeatNum;
					}
					if(o.isMark(8)){
						this.seasonVictoryNum = o.seasonVictoryNum;
					}
					if(o.isMark(9)){
						this.seasonDefeatNum = o.seasonDefeatNum;
					}
					if(o.isMark(10)){
						this.season = o.season;
					}
					if(o.isMark(11)){
						this.weeklyWinStreak = o.weeklyWinStreak;
					}
					if(o.isMark(12)){
						this.HighestRewardId = o.HighestRewardId;
					}
			}
		}
		
		/// <summary>
		/// Performs the same per-field merge as Replace1.
		/// </summary>
		public void Replace2(PTournament o){
			if(o!=null){
					if(o.isMark(1)){
						this.score = o.score;
					}
					if(o.isMark(3)){
						this.lastWeekScore = o.lastWeekScore;
					}
					if(o.isMark(4)){
						this.day = o.day;
					}
					if(o.isMark(5)){
						this.lastDayScore = o.lastDayScore;
					}
					if(o.isMark(6)){
						this.totalVictoryNum = o.totalVictoryNum;
					}
					if(o.isMark(7)){
						this.totalDefeatNum = o.totalDefeatNum;
					}
					if(o.isMark(8)){
						this.seasonVictoryNum = o.seasonVictoryNum;
					}
					if(o.isMark(9)){
						this.seasonDefeatNum = o.seasonDefeatNum;
					}
					if(o.isMark(10)){
						this.season = o.season;
					}
					if(o.isMark(11)){
						this.weeklyWinStreak = o.weeklyWinStreak;
					}
					if(o.isMark(12)){
						this.HighestRewardId = o.HighestRewardId;
					}
			}
		}
		
		public void Remove1(PTournament o){
			if(o!=null){
			}
		}
	}
}
