/*
 * Holds one turn's orders: a list of POrderNum plus a turn number and an int named autoStartChar.
 * The list goes on the wire as a short count followed by each element, with a null check per
 * element. The two ints use the width-tag scheme. Equality is by turnNum only, which lets
 * POrdersListGather find and merge the entry for the same turn. Replace1 swaps the orders list
 * wholesale, while Replace2 merges into it.
 */
using System;
using System.Collections.Generic;
using g.utils;

namespace com.battle.check{

public class POrdersList : g.net.GProtocolClass{

	private List<POrderNum> _orders;
	private int _turnNum;
	private int _autoStartChar;


	public POrdersList (){
		
	}


	public List<POrderNum> orders{
		get{
			return this._orders;
		}
		set{
			this._orders = value;
			this.mark (1);
		}
	}

	public int turnNum{
		get{
			return this._turnNum;
		}
		set{
			this._turnNum = value;
			this.mark (2);
		}
	}

	public int autoStartChar{
		get{
			return this._autoStartChar;
		}
		set{
			this._autoStartChar = value;
			this.mark (3);
		}
	}


	override public void read(GByteBuf buf){
		this.readStamps (buf);
		if (this.isMark (1)) {
			// A null element on the wire still takes a slot, so the list ends with exactly
			// orders_len entries, some of them possibly null.
			int orders_len = buf.ReadShort ();
			this.orders = new List<POrderNum> (orders_len);
			for (int ordersIt = 0; ordersIt < orders_len; ordersIt++) {
				POrderNum ordersVal = null;
				if (!this.isNullGProtocolClass (buf)) {
					ordersVal = new POrderNum ();
					ordersVal.read (buf);
				}
				this.orders.Add (ordersVal);
			}
		}
		if (this.isMark (2)) {
			int turnNumVal = 0;
			byte _typeOf_turnNumVal = buf.ReadByte ();
			if(_typeOf_turnNumVal == 1){
				turnNumVal = (sbyte)buf.ReadByte ();
			}else if(_typeOf_turnNumVal == 2){
				turnNumVal = buf.ReadShort ();
			}else{
				turnNumVal = buf.ReadInt ();
			}
			this.turnNum = turnNumVal;
		}
		if (this.isMark (3)) {
			int autoStartCharVal = 0;
			byte _typeOf_autoStartCharVal = buf.ReadByte ();
			if(_typeOf_autoStartCharVal == 1){
				autoStartCharVal = (sbyte)buf.ReadByte ();
			}else if(_typeOf_autoStartCharVal == 2){
				autoStartCharVal = buf.ReadShort ();
			}else{
				autoStartCharVal = buf.ReadInt ();
			}
			this.autoStartChar = autoStartCharVal;
		}
	}


	override public void write(GByteBuf buf){
		this.writeStamps (buf);
		if (this.isMark (1)) {
			this.basicWrite (buf, this.orders);
		}
		if (this.isMark (2)) {
			this.basicWrite (buf, this.turnNum);
		}
		if (this.isMark (3)) {
			this.basicWrite (buf, this.autoStartChar);
		}
	}


	override public int maxFid(){
		return 3;
	}


	override public int cid(){
		return 2;
	}


	public void copyfrom(POrdersList from){
		GByteBuf buf = new GByteBuf();
		from.write (buf);
		this.read (buf);
	}


	/// <summary>
	/// Instances hash and compare by turnNum, so IndexOf in the merge and remove methods finds the
	/// element of the same turn.
	/// </summary>
	public override int GetHashCode ()
	{
		int h = 17;
		// With turnNum 5 this gives 17 * 31 + 5 = 532. orders and autoStartChar don't affect the
		// hash.
		h = h * 31 + this.turnNum;
		return h;
	}


	public override bool Equals (object obj)
	{
		if (obj is POrdersList) {
			POrdersList p = (POrdersList)obj;
			return this.turnNum == p.turnNum;
		}
		return false;
	}


	public void Replace1(POrdersList o){
		if (o != null) {
			if (o.isMark (1)) {
				// Takes o's list reference, so both objects share one list afterwards.
				this.orders = o.orders;
			}
			if (o.isMark (2)) {
				this.turnNum = o.turnNum;
			}
			if (o.isMark (3)) {
				this.autoStartChar = o.autoStartChar;
			}
		}
	}


	public void Replace2(POrdersList o){
		if (o != null) {
			if (o.isMark (1)) {
				// With no list yet, o's list is adopted by reference. Otherwise each incoming
				// order found by IndexOf is merged field by field, and any other is appended as
				// the same object.
				if (this.orders == null) {
					this.orders = o.orders;
				} else {
					int ordersPos;
					foreach (POrderNum member in o.orders) {
						ordersPos = this.orders.IndexOf (member);
						if (ordersPos >= 0) {
							this.orders [ordersPos].Replace2 (member);
						} else {
							this.orders.Add (member);
						}
					}
				}
			}
			if (o.isMark (2)) {
				this.turnNum = o.turnNum;
			}
			if (o.isMark (3)) {
				this.autoStartChar = o.autoStartChar;
			}
		}
	}


	public void Remove1(POrdersList o){
		// Only the first match of each member of o.orders is removed, found through IndexOf and
		// the Equals that POrderNum uses.
		if (o != null && o.isMark(1)) {
			int ordersPos;
			foreach (POrderNum member in o.orders) {
				ordersPos = this.orders.IndexOf (member);
				if (ordersPos >= 0) {
					this.orders.RemoveAt (ordersPos);
				}
			}
		}
	}


} // end class
} // end namespace
