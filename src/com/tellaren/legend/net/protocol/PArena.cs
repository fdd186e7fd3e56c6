/*
 * Holds an arena snapshot of three optional fields: a ranking, an array of enemies and ver. It
 * converts the snapshot to and from a GByteBuf. Setters mark their field number, and read and
 * write handle only marked fields in number order after the stamps. Both replace methods assign
 * marked fields wholesale, so the enemy array is swapped by reference rather than merged.
 */
namespace com.tellaren.legend.net.protocol
{
    public class PArena : g.net.GProtocolClass {
		public System.Collections.Generic.Dictionary<int, object> delegateFunctions = new System.Collections.Generic.Dictionary<int, object>();
		/// <summary>myRanking</summary>
		private int _myRanking;
		/// <summary>arenaEnemies</summary>
		private com.tellaren.legend.net.protocol.PArenaEnemy[] _arenaEnemies;
		/// <summary>ver</summary>
		private int _ver;

		public bool HasMyRanking() {
			return isMark(1);
		}

		public int myRanking {
			set {
				_myRanking = value;
				mark(1);
			}

			get{
				return _myRanking;
			}
		}

		public bool HasArenaEnemies() {
			return isMark(2);
		}

		public com.tellaren.legend.net.protocol.PArenaEnemy[] arenaEnemies {
			set {
				_arenaEnemies = value;
				mark(2);
			}

			get{
				return _arenaEnemies;
			}
		}

		public bool HasVer() {
			return isMark(3);
		}

		public int ver {
			set {
				_ver = value;
				mark(3);
			}

			get{
				return _ver;
			}
		}


		public override void read(g.utils.GByteBuf buf) {
			readStamps(buf);
			//标记算法
			if (isMark(1)) {
			    // A header byte of 1 reads one signed byte, 2 a short, and any other value a full
			    // int; ver uses the same scheme.
			    int len_myRanking = 0;
			    byte myRanking_header = (byte)buf.ReadByte();
			    if(myRanking_header == 1)
			    {
			        len_myRanking = unchecked((sbyte)buf.ReadByte());
			    }else if(myRanking_header == 2)
			    {
			        len_myRanking = buf.ReadShort();
			    }else
			    {
			        len_myRanking = buf.ReadInt();
			    }
				myRanking = len_myRanking;
			}
			if (isMark(2)) {
			    // A short count is followed by one entry per slot, each behind a null check, and
			    // an absent entry leaves its slot null. A negative count makes the array
			    // allocation throw OverflowException.
			    short len_arenaEnemies = buf.ReadShort();
				arenaEnemies = new com.tellaren.legend.net.protocol.PArenaEnemy[len_arenaEnemies];
				for(short i=0;i<len_arenaEnemies;i++) {
				    com.tellaren.legend.net.protocol.PArenaEnemy v_arenaEnemies = null;
				    if(!isNullGProtocolClass(buf)) {
							v_arenaEnemies = new com.tellaren.legend.net.protocol.PArenaEnemy();
						    v_arenaEnemies.read(buf);
					}
					arenaEnemies[i] = v_arenaEnemies;
				}
			}
			if (isMark(3)) {
			    int len_ver = 0;
			    byte ver_header = (byte)buf.ReadByte();
			    if(ver_header == 1)
			    {
			        len_ver = unchecked((sbyte)buf.ReadByte());
			    }else if(ver_header == 2)
			    {
			        len_ver = buf.ReadShort();
			    }else
			    {
			        len_ver = buf.ReadInt();
			    }
				ver = len_ver;
			}
		}

		public override void write(g.utils.GByteBuf buf) {
			writeStamps(buf);
			//标记算法
			if (isMark(1)) {
				basicWrite(buf, myRanking);
			}
			if (isMark(2)) {
				basicWrite(buf, arenaEnemies);
			}
			if (isMark(3)) {
				basicWrite(buf, ver);
			}
		}

		public override int maxFid() {
			return 3;
		}

		public override int cid() {
			return 24;
		}
	
	
		/// <summary>
		/// The round trip through a fresh buffer rebuilds the enemies as new objects. Replace1 and
		/// Replace2, by contrast, share the source array.
		/// </summary>
		public void copyfrom(PArena from) {
			g.utils.GByteBuf gbuf = new g.utils.GByteBuf();
			from.write(gbuf);
			read(gbuf);
		}


		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Overwrites only the fields marked on o, and a null o is ignored. Replace2 behaves
		/// identically.
		/// </summary>
		public void Replace1(PArena o) {
			if(o != null) {
				if (o.isMark(1)) {
				    myRanking = o.myRanking;
				}
				if (o.isMark(2)) {
				    arenaEnemies = o.arenaEnemies;
				}
				if (o.isMark(3)) {
				    ver = o.ver;
				}
			}
		}
		
		public void Replace2(PArena o) {
			if(o != null) {
				if (o.isMark(1)) {
				    myRanking = o.myRanking;
				}
				if (o.isMark(2)) {
				    arenaEnemies = o.arenaEnemies;
				}
				if (o.isMark(3)) {
				    ver = o.ver;
				}
			}
		}
		
		public void Remove1(PArena o) {
			if(o != null) {
			}
		}	
	
	
	
    }
}
