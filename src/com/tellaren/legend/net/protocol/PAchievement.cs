/*
 * Holds one achievement record of five optional fields and converts it to and from a GByteBuf.
 * Each property setter stores its value and sets the mark with the field's number. read and write
 * handle only marked fields, in number order, after the stamps. The replace methods copy just the
 * fields marked on the source. copyfrom reuses write and then read, so any change to the wire
 * layout has to be made in both methods.
 */
namespace com.tellaren.legend.net.protocol
{
    public class PAchievement : g.net.GProtocolClass {
		public System.Collections.Generic.Dictionary<int, object> delegateFunctions = new System.Collections.Generic.Dictionary<int, object>();
		/// <summary>line</summary>
		private sbyte _line;
		/// <summary>count</summary>
		private int _count;
		/// <summary>state</summary>
		private sbyte _state;
		/// <summary>aid</summary>
		private int _aid;
		/// <summary>completedTime</summary>
		private System.DateTime _completedTime;

		public bool HasLine() {
			return isMark(1);
		}

		public sbyte line {
			set {
				_line = value;
				mark(1);
			}

			get{
				return _line;
			}
		}

		public bool HasCount() {
			return isMark(2);
		}

		public int count {
			set {
				_count = value;
				mark(2);
			}

			get{
				return _count;
			}
		}

		public bool HasState() {
			return isMark(3);
		}

		public sbyte state {
			set {
				_state = value;
				mark(3);
			}

			get{
				return _state;
			}
		}

		public bool HasAid() {
			return isMark(4);
		}

		public int aid {
			set {
				_aid = value;
				mark(4);
			}

			get{
				return _aid;
			}
		}

		public bool HasCompletedTime() {
			return isMark(5);
		}

		public System.DateTime completedTime {
			set {
				_completedTime = value;
				mark(5);
			}

			get{
				return _completedTime;
			}
		}


		/// <summary>
		/// Fields must be read in the same order that write emits them. Each decoded value goes
		/// through its setter, so reading also marks the field on this object.
		/// </summary>
		public override void read(g.utils.GByteBuf buf) {
			readStamps(buf);
			//标记算法
			if (isMark(1)) {
				line = unchecked((sbyte)buf.ReadByte());
			}
			if (isMark(2)) {
			    int len_count = 0;
			    // Integers carry a header byte that picks the width. A header of 1 reads one
			    // signed byte, so 0xFF gives -1; a header of 2 reads a short; any other value,
			    // including 0, reads a full int.
			    byte count_header = (byte)buf.ReadByte();
			    if(count_header == 1)
			    {
			        len_count = unchecked((sbyte)buf.ReadByte());
			    }else if(count_header == 2)
			    {
			        len_count = buf.ReadShort();
			    }else
			    {
			        len_count = buf.ReadInt();
			    }
				count = len_count;
			}
			if (isMark(3)) {
				state = unchecked((sbyte)buf.ReadByte());
			}
			if (isMark(4)) {
			    int len_aid = 0;
			    byte aid_header = (byte)buf.ReadByte();
			    if(aid_header == 1)
			    {
			        len_aid = unchecked((sbyte)buf.ReadByte());
			    }else if(aid_header == 2)
			    {
			        len_aid = buf.ReadShort();
			    }else
			    {
			        len_aid = buf.ReadInt();
			    }
				aid = len_aid;
			}
			if (isMark(5)) {
			    // The wire value is whole seconds counted from 1970-01-01. Multiplying by 1000L
			    // widens to long before the multiply, so 2,000,000,000 seconds becomes 2e12 ms
			    // without int overflow, and then GProtocolFactory.OffsetMillisecond is added.
			    // Example: 60 gives 00:01:00 on 1970-01-01 plus that offset.
			    System.DateTime dt_completedTime = new System.DateTime(1970, 1, 1);
			    completedTime = dt_completedTime.AddMilliseconds(buf.ReadInt() * 1000L).AddMilliseconds(com.tellaren.legend.net.protocol.GProtocolFactory.OffsetMillisecond);
			}
		}

		public override void write(g.utils.GByteBuf buf) {
			writeStamps(buf);
			//标记算法
			if (isMark(1)) {
				basicWrite(buf, line);
			}
			if (isMark(2)) {
				basicWrite(buf, count);
			}
			if (isMark(3)) {
				basicWrite(buf, state);
			}
			if (isMark(4)) {
				basicWrite(buf, aid);
			}
			if (isMark(5)) {
				basicWrite(buf, completedTime);
			}
		}

		public override int maxFid() {
			return 5;
		}

		public override int cid() {
			return 30;
		}
	
	
		/// <summary>
		/// Copies by writing the source into a fresh buffer and reading it back. Only fields marked
		/// on the source are carried over, and each one is marked here through its setter.
		/// </summary>
		public void copyfrom(PAchievement from) {
			g.utils.GByteBuf gbuf = new g.utils.GByteBuf();
			from.write(gbuf);
			read(gbuf);
		}


		public override int GetHashCode() {
			int hashValue = 17;
			hashValue = 37 * hashValue + line;
			return hashValue;
		}

		public override bool Equals(object obj) {
			if (obj is PAchievement){
				PAchievement o = (PAchievement)obj;
			    if (line != o.line) {
					return false;
				}
			    return true;
			}
			return false;
		}


		/// <summary>
		/// Overwrites only the fields marked on o; unmarked fields here keep their values, and a
		/// null o changes nothing. Replace2 does exactly the same.
		/// </summary>
		public void Replace1(PAchievement o) {
			if(o != null) {
				if (o.isMark(1)) {
				    line = o.line;
				}
				if (o.isMark(2)) {
				    count = o.count;
				}
				if (o.isMark(3)) {
				    state = o.state;
				}
				if (o.isMark(4)) {
				    aid = o.aid;
				}
				if (o.isMark(5)) {
				    completedTime = o.completedTime;
				}
			}
		}
		
		public void Replace2(PAchievement o) {
			if(o != null) {
				if (o.isMark(1)) {
				    line = o.line;
				}
				if (o.isMark(2)) {
				    count = o.count;
				}
				if (o.isMark(3)) {
				    state = o.state;
				}
				if (o.isMark(4)) {
				    aid = o.aid;
				}
				if (o.isMark(5)) {
				    completedTime = o.completedTime;
				}
			}
		}
		
		public void Remove1(PAchievement o) {
			if(o != null) {
			}
		}	
	
	
	
    }
}
