/*
 * Holds one player's daily counters and timestamps as a protocol message with seventeen optional
 * fields, numbered 1 to 17. Every property setter records its field number through mark, and each
 * Has method tests that number through isMark, so a field counts as present only after it has been
 * assigned, read or merged in. read and write handle the stamp block first and then only the
 * marked fields, in ascending field number, so the two methods must keep the same order and types
 * for copyfrom to round-trip. Replace1 and Replace2 merge another instance by copying just the
 * fields marked on it.
 */
using System;
using System.Collections.Generic;
using g.net;
using g.utils;
namespace com.tellaren.legend.net.protocol
{
	public class PDaily : GProtocolClass 
	{
		/// <summary>
		/// The backing fields hold only values, and presence is tracked separately by the marks. A
		/// default such as zero or DateTime.MinValue therefore looks the same as an unset field
		/// unless the matching Has method is checked.
		/// </summary>
		private short _days;
		private DateTime _lastTime;
		private DateTime _dungeonMarketLastTime;
		private DateTime _mysteryMarketEndTime;
		private DateTime _itemMarketLastTime;
		private DateTime _dailyTaskLastTime;
		/// <summary>
		/// This is a signed byte on the wire, so the range is -128 to 127.
		/// </summary>
		private sbyte _reward7Days;
		private DateTime _reward7DaysLastTime;
		private short _dungeonMarketRefreshCount;
		private short _itemMarketRefreshCount;
		private DateTime _arenaMarketLastTime;
		private short _arenaMarketRefreshCount;
		/// <summary>
		/// This is also a signed byte, read from a single wire byte, so any count above 127 cannot
		/// be represented.
		/// </summary>
		private sbyte _challengeDefeatedNum;
		private DateTime _challengeDefeatedRefreshTime;
		private DateTime _weeklyTaskLastTime;
		private DateTime _energyMarketLastTime;
		private DateTime _collectionMarketLastTime;
		public Dictionary<int, System.Object> delegateFunctions = new Dictionary<int, System.Object>();
		public PDaily(){}
		/// <summary>
		/// has days 连续登陆
		/// </summary>
		public bool HasDays()
		{
			// This is true once days has been set by its setter, by read or by a merge. It says
			// nothing about whether the value is nonzero.
			return this.isMark(1);
		}
		/// <summary>
		/// 连续登陆
		/// </summary>
		public short days
		{
			get
			{ 
				return _days;
			}
			set
			{ 
				// Assigning any value, even zero or the value already held, marks field 1, so the
				// field will then be written and merged.
				this._days = value;
				mark(1);
			}
		}
		/// <summary>
		/// has lastTime 最近登陆时间
		/// </summary>
		public bool HasLastTime()
		{
			return this.isMark(2);
		}
		/// <summary>
		/// 最近登陆时间
		/// </summary>
		public DateTime lastTime
		{
			get
			{ 
				return _lastTime;
			}
			set
			{ 
				this._lastTime = value;
				mark(2);
			}
		}
		/// <summary>
		/// has dungeonMarketLastTime 门神兑换时间
		/// </summary>
		public bool HasDungeonMarketLastTime()
		{
			return this.isMark(3);
		}
		/// <summary>
		/// 门神兑换时间
		/// </summary>
		public DateTime dungeonMarketLastTime
		{
			get
			{ 
				return _dungeonMarketLastTime;
			}
			set
			{ 
				this._dungeonMarketLastTime = value;
				mark(3);
			}
		}
		/// <summary>
		/// has mysteryMarketEndTime 神秘兑换结束时间
		/// </summary>
		public bool HasMysteryMarketEndTime()
		{
			return this.isMark(4);
		}
		/// <summary>
		/// 神秘兑换结束时间
		/// </summary>
		public DateTime mysteryMarketEndTime
		{
			get
			{ 
				return _mysteryMarketEndTime;
			}
			set
			{ 
				this._mysteryMarketEndTime = value;
				mark(4);
			}
		}
		/// <summary>
		/// has itemMarketLastTime 道具商店时间
		/// </summary>
		public bool HasItemMarketLastTime()
		{
			return this.isMark(5);
		}
		/// <summary>
		/// 道具商店时间
		/// </summary>
		public DateTime itemMarketLastTime
		{
			get
			{ 
				return _itemMarketLastTime;
			}
			set
			{ 
				this._itemMarketLastTime = value;
				mark(5);
			}
		}
		/// <summary>
		/// has dailyTaskLastTime 日常任务时间
		/// </summary>
		public bool HasDailyTaskLastTime()
		{
			return this.isMark(6);
		}
		/// <summary>
		/// 日常任务时间
		/// </summary>
		public DateTime dailyTaskLastTime
		{
			get
			{ 
				return _dailyTaskLastTime;
			}
			set
			{ 
				this._dailyTaskLastTime = value;
				mark(6);
			}
		}
		/// <summary>
		/// has reward7Days 奖励天数
		/// </summary>
		public bool HasReward7Days()
		{
			return this.isMark(7);
		}
		/// <summary>
		/// 奖励天数
		/// </summary>
		public sbyte reward7Days
		{
			get
			{ 
				return _reward7Days;
			}
			set
			{ 
				this._reward7Days = value;
				mark(7);
			}
		}
		/// <summary>
		/// has reward7DaysLastTime 最近领取时间
		/// </summary>
		public bool HasReward7DaysLastTime()
		{
			return this.isMark(8);
		}
		/// <summary>
		/// 最近领取时间
		/// </summary>
		public DateTime reward7DaysLastTime
		{
			get
			{ 
				return _reward7DaysLastTime;
			}
			set
			{ 
				this._reward7DaysLastTime = value;
				mark(8);
			}
		}
		/// <summary>
		/// has dungeonMarketRefreshCount 门神兑换刷新次数
		/// </summary>
		public bool HasDungeonMarketRefreshCount()
		{
			return this.isMark(9);
		}
		/// <summary>
		/// 门神兑换刷新次数
		/// </summary>
		public short dungeonMarketRefreshCount
		{
			get
			{ 
				return _dungeonMarketRefreshCount;
			}
			set
			{ 
				this._dungeonMarketRefreshCount = value;
				mark(9);
			}
		}
		/// <summary>
		/// has itemMarketRefreshCount Item市场刷新次数
		/// </summary>
		public bool HasItemMarketRefreshCount()
		{
			return this.isMark(10);
		}
		/// <summary>
		/// Item市场刷新次数
		/// </summary>
		public short itemMarketRefreshCount
		{
			get
			{ 
				return _itemMarketRefreshCount;
			}
			set
			{ 
				this._itemMarketRefreshCount = value;
				mark(10);
			}
		}
		/// <summary>
		/// has arenaMarketLastTime 竞技场商店刷新时间
		/// </summary>
		public bool HasArenaMarketLastTime()
		{
			return this.isMark(11);
		}
		/// <summary>
		/// 竞技场商店刷新时间
		/// </summary>
		public DateTime arenaMarketLastTime
		{
			get
			{ 
				return _arenaMarketLastTime;
			}
			set
			{ 
				this._arenaMarketLastTime = value;
				mark(11);
			}
		}
		/// <summary>
		/// has arenaMarketRefreshCount 竞技场商店刷新次数
		/// </summary>
		public bool HasArenaMarketRefreshCount()
		{
			return this.isMark(12);
		}
		/// <summary>
		/// 竞技场商店刷新次数
		/// </summary>
		public short arenaMarketRefreshCount
		{
			get
			{ 
				return _arenaMarketRefreshCount;
			}
			set
			{ 
				this._arenaMarketRefreshCount = value;
				mark(12);
			}
		}
		/// <summary>
		/// has challengeDefeatedNum 挑战击败数
		/// </summary>
		public bool HasChallengeDefeatedNum()
		{
			return this.isMark(13);
		}
		/// <summary>
		/// 挑战击败数
		/// </summary>
		public sbyte challengeDefeatedNum
		{
			get
			{ 
				return _challengeDefeatedNum;
			}
			set
			{ 
				this._challengeDefeatedNum = value;
				mark(13);
			}
		}
		/// <summary>
		/// has challengeDefeatedRefreshTime 挑战刷新时间
		/// </summary>
		public bool HasChallengeDefeatedRefreshTime()
		{
			return this.isMark(14);
		}
		/// <summary>
		/// 挑战刷新时间
		/// </summary>
		public DateTime challengeDefeatedRefreshTime
		{
			get
			{ 
				return _challengeDefeatedRefreshTime;
			}
			set
			{ 
				this._challengeDefeatedRefreshTime = value;
				mark(14);
			}
		}
		/// <summary>
		/// has weeklyTaskLastTime
		/// </summary>
		public bool HasWeeklyTaskLastTime()
		{
			return this.isMark(15);
		}
		public DateTime weeklyTaskLastTime
		{
			get
			{ 
				return _weeklyTaskLastTime;
			}
			set
			{ 
				this._weeklyTaskLastTime = value;
				mark(15);
			}
		}
		/// <summary>
		/// has energyMarketLastTime
		/// </summary>
		public bool HasEnergyMarketLastTime()
		{
			return this.isMark(16);
		}
		public DateTime energyMarketLastTime
		{
			get
			{ 
				return _energyMarketLastTime;
			}
			set
			{ 
				this._energyMarketLastTime = value;
				mark(16);
			}
		}
		/// <summary>
		/// has collectionMarketLastTime 
		/// </summary>
		public bool HasCollectionMarketLastTime()
		{
			return this.isMark(17);
		}
		public DateTime collectionMarketLastTime
		{
			get
			{ 
				return _collectionMarketLastTime;
			}
			set
			{ 
				this._collectionMarketLastTime = value;
				mark(17);
			}
		}
		public override void read(GByteBuf buf)
		{
			// The stamp block is read first, and the isMark tests below decide which fields follow
			// it in the buffer, in ascending field number.
			readStamps(buf);
			if(this.isMark(1))
			{
				this.days = buf.ReadShort();
			}
			if(this.isMark(2))
			{
				// Timestamps arrive as a 32-bit count of seconds since 1970-01-01. The value is
				// widened to long before the multiply by 1000 so that large second counts cannot
				// overflow int, and GProtocolFactory.OffsetMillisecond is then added. For example,
				// 86400 becomes 86,400,000 ms, which is 1970-01-02 00:00 before the offset is
				// applied.
				this.lastTime = new System.DateTime(1970,1,1).AddMilliseconds((long)buf.ReadInt()*1000).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
			}
			if(this.isMark(3))
			{
				this.dungeonMarketLastTime = new System.DateTime(1970,1,1).AddMilliseconds((long)buf.ReadInt()*1000).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
			}
			if(this.isMark(4))
			{
				this.mysteryMarketEndTime = new System.DateTime(1970,1,1).AddMilliseconds((long)buf.ReadInt()*1000).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
			}
			if(this.isMark(5))
			{
				this.itemMarketLastTime = new System.DateTime(1970,1,1).AddMilliseconds((long)buf.ReadInt()*1000).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
			}
			if(this.isMark(6))
			{
				this.dailyTaskLastTime = new System.DateTime(1970,1,1).AddMilliseconds((long)buf.ReadInt()*1000).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
			}
			if(this.isMark(7))
			{
				// The byte is reinterpreted as signed, so a wire value of 255 reads as -1.
				this.reward7Days = (sbyte)buf.ReadByte();
			}
			if(this.isMark(8))
			{
				this.reward7DaysLastTime = new System.DateTime(1970,1,1).AddMilliseconds((long)buf.ReadInt()*1000).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
			}
			if(this.isMark(9))
			{
				// Refresh counts are two-byte shorts, with a range of -32768 to 32767.
				this.dungeonMarketRefreshCount = buf.ReadShort();
			}
			if(this.isMark(10))
			{
				this.itemMarketRefreshCount = buf.ReadShort();
			}
			if(this.isMark(11))
			{
				this.arenaMarketLastTime = new System.DateTime(1970,1,1).AddMilliseconds((long)buf.ReadInt()*1000).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
			}
			if(this.isMark(12))
			{
				this.arenaMarketRefreshCount = buf.ReadShort();
			}
			if(this.isMark(13))
			{
				this.challengeDefeatedNum = (sbyte)buf.ReadByte();
			}
			if(this.isMark(14))
			{
				this.challengeDefeatedRefreshTime = new System.DateTime(1970,1,1).AddMilliseconds((long)buf.ReadInt()*1000).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
			}
			if(this.isMark(15))
			{
				// This uses the same seconds-to-DateTime decoding as lastTime, including the
				// offset, so changing that conversion means changing every time field.
				this.weeklyTaskLastTime = new System.DateTime(1970,1,1).AddMilliseconds((long)buf.ReadInt()*1000).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
			}
			if(this.isMark(16))
			{
				this.energyMarketLastTime = new System.DateTime(1970,1,1).AddMilliseconds((long)buf.ReadInt()*1000).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
			}
			if(this.isMark(17))
			{
				this.collectionMarketLastTime = new System.DateTime(1970,1,1).AddMilliseconds((long)buf.ReadInt()*1000).AddMilliseconds(GProtocolFactory.OffsetMillisecond);
			}
		}
		/// <summary>
		/// This mirrors read: the stamps come first, then each marked field in the same number
		/// order, each passed to basicWrite with its property type (short, sbyte or DateTime).
		/// Reordering or retyping a field here without changing read would shift every later field.
		/// </summary>
		public override void write(GByteBuf buf)
		{
			this.writeStamps(buf);
			if(this.isMark(1))
			{
				this.basicWrite(buf,this.days);
			}
			if(this.isMark(2))
			{
				this.basicWrite(buf,this.lastTime);
			}
			if(this.isMark(3))
			{
				this.basicWrite(buf,this.dungeonMarketLastTime);
			}
			if(this.isMark(4))
			{
				this.basicWrite(buf,this.mysteryMarketEndTime);
			}
			if(this.isMark(5))
			{
				this.basicWrite(buf,this.itemMarketLastTime);
			}
			if(this.isMark(6))
			{
				this.basicWrite(buf,this.dailyTaskLastTime);
			}
			if(this.isMark(7))
			{
				this.basicWrite(buf,this.reward7Days);
			}
			if(this.isMark(8))
			{
				this.basicWrite(buf,this.reward7DaysLastTime);
			}
			if(this.isMark(9))
			{
				this.basicWrite(buf,this.dungeonMarketRefreshCount);
			}
			if(this.isMark(10))
			{
				this.basicWrite(buf,this.itemMarketRefreshCount);
			}
			if(this.isMark(11))
			{
				this.basicWrite(buf,this.arenaMarketLastTime);
			}
			if(this.isMark(12))
			{
				this.basicWrite(buf,this.arenaMarketRefreshCount);
			}
			if(this.isMark(13))
			{
				this.basicWrite(buf,this.challengeDefeatedNum);
			}
			if(this.isMark(14))
			{
				this.basicWrite(buf,this.challengeDefeatedRefreshTime);
			}
			if(this.isMark(15))
			{
				this.basicWrite(buf,this.weeklyTaskLastTime);
			}
			if(this.isMark(16))
			{
				this.basicWrite(buf,this.energyMarketLastTime);
			}
			if(this.isMark(17))
			{
				this.basicWrite(buf,this.collectionMarketLastTime);
			}
		}
		/// <summary>
		/// This is the highest field number used by mark in this class. It equals the field count
		/// because the numbers run from 1 to 17 with no gaps.
		/// </summary>
		public override int maxFid()
		{
			return 17;
		}
		public override int cid()
		{
			return 17;
		}
		/// <summary>
		/// The copy is made by serialising from into a fresh buffer and reading it back. Only
		/// fields marked on from are assigned here, and each one becomes marked on this through its
		/// setter.
		/// </summary>
		public void copyfrom(PDaily from)
		{
			GByteBuf buf = new GByteBuf();
			from.write(buf);
			this.read(buf);
		}
		/// <summary>
		/// This defers to the base implementation, so none of the field values take part in the
		/// hash.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		/// <summary>
		/// Merges o into this: each field marked on o overwrites the same field here and marks it.
		/// Fields left unmarked on o keep their current value and mark state. A null o leaves this
		/// unchanged.
		/// </summary>
		public void Replace1(PDaily o){
			if(o==null){
				return;
			}
			if(o.isMark(1)){
				this.days=o.days;
			}
			if(o.isMark(2)){
				this.lastTime=o.lastTime;
			}
			if(o.isMark(3)){
				this.dungeonMarketLastTime=o.dungeonMarketLastTime;
			}
			if(o.isMark(4)){
				this.mysteryMarketEndTime=o.mysteryMarketEndTime;
			}
			if(o.isMark(5)){
				this.itemMarketLastTime=o.itemMarketLastTime;
			}
			if(o.isMark(6)){
				this.dailyTaskLastTime=o.dailyTaskLastTime;
			}
			if(o.isMark(7)){
				this.reward7Days=o.reward7Days;
			}
			if(o.isMark(8)){
				this.reward7DaysLastTime=o.reward7DaysLastTime;
			}
			if(o.isMark(9)){
				this.dungeonMarketRefreshCount=o.dungeonMarketRefreshCount;
			}
			if(o.isMark(10)){
				this.itemMarketRefreshCount=o.itemMarketRefreshCount;
			}
			if(o.isMark(11)){
				this.arenaMarketLastTime=o.arenaMarketLastTime;
			}
			if(o.isMark(12)){
				this.arenaMarketRefreshCount=o.arenaMarketRefreshCount;
			}
			if(o.isMark(13)){
				this.challengeDefeatedNum=o.challengeDefeatedNum;
			}
			if(o.isMark(14)){
				this.challengeDefeatedRefreshTime=o.challengeDefeatedRefreshTime;
			}
			if(o.isMark(15)){
				this.weeklyTaskLastTime=o.weeklyTaskLastTime;
			}
			if(o.isMark(16)){
				this.energyMarketLastTime=o.energyMarketLastTime;
			}
			if(o.isMark(17)){
				this.collectionMarketLastTime=o.collectionMarketLastTime;
			}
			return;
		}
		/// <summary>
		/// Performs the same field-by-field merge as Replace1, with identical results for any o.
		/// </summary>
		public void Replace2(PDaily o){
			if(o==null){
				return;
			}
			if(o.isMark(1)){
				this.days=o.days;
			}
			if(o.isMark(2)){
				this.lastTime=o.lastTime;
			}
			if(o.isMark(3)){
				this.dungeonMarketLastTime=o.dungeonMarketLastTime;
			}
			if(o.isMark(4)){
				this.mysteryMarketEndTime=o.mysteryMarketEndTime;
			}
			if(o.isMark(5)){
				this.itemMarketLastTime=o.itemMarketLastTime;
			}
			if(o.isMark(6)){
				this.dailyTaskLastTime=o.dailyTaskLastTime;
			}
			if(o.isMark(7)){
				this.reward7Days=o.reward7Days;
			}
			if(o.isMark(8)){
				this.reward7DaysLastTime=o.reward7DaysLastTime;
			}
			if(o.isMark(9)){
				this.dungeonMarketRefreshCount=o.dungeonMarketRefreshCount;
			}
			if(o.isMark(10)){
				this.itemMarketRefreshCount=o.itemMarketRefreshCount;
			}
			if(o.isMark(11)){
				this.arenaMarketLastTime=o.arenaMarketLastTime;
			}
			if(o.isMark(12)){
				this.arenaMarketRefreshCount=o.arenaMarketRefreshCount;
			}
			if(o.isMark(13)){
				this.challengeDefeatedNum=o.challengeDefeatedNum;
			}
			if(o.isMark(14)){
				this.challengeDefeatedRefreshTime=o.challengeDefeatedRefreshTime;
			}
			if(o.isMark(15)){
				this.weeklyTaskLastTime=o.weeklyTaskLastTime;
			}
			if(o.isMark(16)){
				this.energyMarketLastTime=o.energyMarketLastTime;
			}
			if(o.isMark(17)){
				this.collectionMarketLastTime=o.collectionMarketLastTime;
			}
			return;
		}
		/// <summary>
		/// Returns without changing this for any argument, whether null or not.
		/// </summary>
		public void Remove1(PDaily o){
			if(o==null){
				return;
			}
			return;
		}
	}
}
