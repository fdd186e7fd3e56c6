/*
 * Groups a wave's turn lists: perWaveOrdersGather holds POrdersList entries, and waveNum is field
 * 2. read and write use the same marked-field framing as the other messages, with the list sent as
 * a short count plus a null check per element. Replace2 merges turn lists by turnNum through
 * POrdersList.Equals and calls POrdersList.Replace2, which merges the orders inside. Replace1
 * replaces the whole list reference.
 */
using System;
using System.Collections.Generic;
using g.utils;

namespace com.battle.check{

public class POrdersListGather : g.net.GProtocolClass{

	private List<POrdersList> _perWaveOrdersGather;
	private int _waveNum;


	public POrdersListGather (){
		
	}


	public List<POrdersList> perWaveOrdersGather{
		get{
			return this._perWaveOrdersGather;
		}
		set{
			this._perWaveOrdersGather = value;
			this.mark (1);
		}
	}

	public int waveNum{
		get{
			return this._waveNum;
		}
		set{
			this._waveNum = value;
			this.mark (2);
		}
	}


	override public void read(GByteBuf buf){
		this.readStamps (buf);
		if (this.isMark (1)) {
			// The count is read as a short. Each slot is either null or a POrdersList read in
			// place from the same buffer, so the nested reads consume the buffer in order.
			int perWaveOrdersGather_len = buf.ReadShort ();
			this.perWaveOrdersGather = new List<POrdersList> (perWaveOrdersGather_len);
			for (int perWaveOrdersGatherIt = 0; perWaveOrdersGatherIt < perWaveOrdersGather_len; perWaveOrdersGatherIt++) {
				POrdersList perWaveOrdersGatherVal = null;
				if (!this.isNullGProtocolClass (buf)) {
					perWaveOrdersGatherVal = new POrdersList ();
					perWaveOrdersGatherVal.read (buf);
				}
				this.perWaveOrdersGather.Add (perWaveOrdersGatherVal);
			}
		}
		if (this.isMark (2)) {
			int waveNumVal = 0;
			byte _typeOf_waveNumVal = buf.ReadByte ();
			if(_typeOf_waveNumVal == 1){
				waveNumVal = (sbyte)buf.ReadByte ();
			}else if(_typeOf_waveNumVal == 2){
				waveNumVal = buf.ReadShort ();
			}else{
				waveNumVal = buf.ReadInt ();
			}
			this.waveNum = waveNumVal;
		}
	}


	override public void write(GByteBuf buf){
		this.writeStamps (buf);
		if (this.isMark (1)) {
			this.basicWrite (buf, this.perWaveOrdersGather);
		}
		if (this.isMark (2)) {
			this.basicWrite (buf, this.waveNum);
		}
	}


	/// <summary>
	/// Two fields, matching the highest number passed to mark.
	/// </summary>
	override public int maxFid(){
		return 2;
	}


	override public int cid(){
		return 6;
	}


	public void copyfrom(POrdersListGather from){
		GByteBuf buf = new GByteBuf();
		from.write (buf);
		this.read (buf);
	}


	public override int GetHashCode ()
	{
		return base.GetHashCode ();
	}


	public void Replace1(POrdersListGather o){
		if (o != null) {
			if (o.isMark (1)) {
				// Shares o's list rather than copying it.
				this.perWaveOrdersGather = o.perWaveOrdersGather;
			}
			if (o.isMark (2)) {
				this.waveNum = o.waveNum;
			}
		}
	}


	public void Replace2(POrdersListGather o){
		if (o != null) {
			if (o.isMark (1)) {
				// Adopting o's list by reference means later merges into this object also change
				// o's list.
				if (this.perWaveOrdersGather == null) {
					this.perWaveOrdersGather = o.perWaveOrdersGather;
				} else {
					int perWaveOrdersGatherPos;
					foreach (POrdersList member in o.perWaveOrdersGather) {
						// IndexOf uses POrdersList.Equals, which matches by turnNum, so a turn
						// already held is merged and a new turn is appended.
						perWaveOrdersGatherPos = this.perWaveOrdersGather.IndexOf (member);
						if (perWaveOrdersGatherPos >= 0) {
							this.perWaveOrdersGather [perWaveOrdersGatherPos].Replace2 (member);
						} else {
							this.perWaveOrdersGather.Add (member);
						}
					}
				}
			}
			if (o.isMark (2)) {
				this.waveNum = o.waveNum;
			}
		}
	}


	/// <summary>
	/// Each incoming turn list removes the first held entry with the same turnNum, since IndexOf
	/// uses POrdersList.Equals. waveNum is left alone.
	/// </summary>
	public void Remove1(POrdersListGather o){
		if (o != null && o.isMark(1)) {
			int perWaveOrdersGatherPos;
			foreach (POrdersList member in o.perWaveOrdersGather) {
				perWaveOrdersGatherPos = this.perWaveOrdersGather.IndexOf (member);
				if (perWaveOrdersGatherPos >= 0) {
					this.perWaveOrdersGather.RemoveAt (perWaveOrdersGatherPos);
				}
			}
		}
	}


} // end class
} // end namespace
