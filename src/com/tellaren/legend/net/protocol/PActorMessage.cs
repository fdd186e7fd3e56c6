/*
 * Wraps a single optional integer field, reading and writing it through a GByteBuf only while mark
 * 1 is set. Assigning 0 clears the mark instead of storing the value, so zero is never written.
 */
namespace com.tellaren.legend.net.protocol
{
    internal class PActorMessage : g.net.GProtocolClass {
		/// <summary>type</summary>
		private int _type;

		public int type {
			set {
				// When 0 is assigned, the stored value is left as it was, so the getter can return
				// a nonzero value while the field is unmarked.
				if (value != 0) {
					_type = value;
					mark(1);
				} else {
					resetmark(1);
				}
			}

			get{
				return _type;
			}
		}


		public override void read(g.utils.GByteBuf buf) {
			readStamps(buf);
			//标记算法
			if (isMark(1)) {
			    int len_type = 0;
			    byte type_header = (byte)buf.ReadByte();
			    if(type_header == 1)
			    {
			        len_type = buf.ReadByte();
			    }else if(type_header == 2)
			    {
			        len_type = buf.ReadShort();
			    }else
			    {
			        len_type = buf.ReadInt();
			    }
				type = len_type;
			}
		}

		public override void write(g.utils.GByteBuf buf) {
			writeStamps(buf);
			//标记算法
			if (isMark(1)) {
				basicWrite(buf, type);
			}
		}

		public override int maxFid() {
			return 1;
		}

		public override int cid() {
			return 9;
		}
	
	
		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public void Replace(PActorMessage o) {
			if(o != null) {
				if (o.isMark(1)) {
				    type = o.type;
				}
			}
		}
		
		public void ReplaceCheckList(PActorMessage o) {
			if(o != null) {
				if (o.isMark(1)) {
				    type = o.type;
				}
			}
		}

		/// <summary>
		/// The addition goes through the setter, so a sum of zero clears the mark: 5 plus -5 leaves
		/// the field unmarked.
		/// </summary>
		public void AddFrom(PActorMessage o) {
			if(o != null) {
				if (o.isMark(1)) {
				    type += o.type;
				}
			}
		}	
	
	
	
    }
}
