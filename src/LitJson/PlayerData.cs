/*
 * Keeps the player's last chosen sort indexes for characters, items and equipment in one lazily
 * created instance. It persists them together with GameData's lists of new character, equipment
 * and item ids and three notification flags. Load must run first: it sets the file name from
 * GameData's pid16, and Save writes nothing while that name is null or empty. Both methods use the
 * same field order, so a change to one needs the same change to the other.
 */
using UnityEngine;
using Libra.Unity;
using System.IO;

namespace LitJson
{
	public class PlayerData 
	{
		private static PlayerData k_PlayerData = null;

        private byte m_LastCharacterSortIndex;
        private byte m_LastItemSortIndex;
        private byte m_LastEquipmentSortIndex;

		private string m_FileName;

        private PlayerData()
        {
        }

		public static PlayerData GetInstance()
		{
			if (k_PlayerData == null)
			{
				k_PlayerData = new PlayerData();
			}
			return k_PlayerData;
		}

		public byte LastCharacterSortIndex
		{
            get { return m_LastCharacterSortIndex; }
            set { m_LastCharacterSortIndex = value; } 
		}

		public byte LastItemSortIndex
		{
            get { return m_LastItemSortIndex; }
            set { m_LastItemSortIndex = value; } 
		}

		public byte LastEquipmentSortIndex
		{
            get { return m_LastEquipmentSortIndex; }
            set { m_LastEquipmentSortIndex = value; } 
		}

		public void Load(sbyte[] pid)
		{
            m_FileName = GameData.GetInstance().pid16;

			// The indexes are zeroed before each read, so every Load call starts from zero until
			// the file contents, if read, replace them.
			m_LastCharacterSortIndex = 0;
			m_LastItemSortIndex = 0;
			m_LastEquipmentSortIndex = 0;
			LIBFile.LoadPersistentFile (m_FileName, 
			    delegate(BinaryReader br) {
					m_LastCharacterSortIndex = br.ReadByte ();
					m_LastItemSortIndex = br.ReadByte ();
					m_LastEquipmentSortIndex = br.ReadByte ();
					// The three id lists are cleared before filling so repeated loads do not stack
					// entries. Each list is stored as an Int32 count followed by that many Int32
					// ids.
					GameData.GetInstance ().NewCharacterIdList.Clear ();
					GameData.GetInstance ().NewEquipmentIdList.Clear ();
					GameData.GetInstance ().NewItemIdList.Clear ();
					var count = br.ReadInt32 ();
					for (int i = 0; i < count; i++) {
						GameData.GetInstance ().NewCharacterIdList.Add (br.ReadInt32 ());
					}
					count = br.ReadInt32 ();
					for (int i = 0; i < count; i++) {
						GameData.GetInstance ().NewEquipmentIdList.Add (br.ReadInt32 ());
					}
					count = br.ReadInt32 ();
					for (int i = 0; i < count; i++) {
						GameData.GetInstance ().NewItemIdList.Add (br.ReadInt32 ());
					}
					GameData.GetInstance ().isHasAchievementFinish = br.ReadBoolean ();
					GameData.GetInstance ().isHasNewFriendAdded = br.ReadBoolean ();
					GameData.GetInstance ().isHasNewFriendAgree = br.ReadBoolean ();

				}
			);
		}

		public void Save()
		{
			if (!string.IsNullOrEmpty (m_FileName)) {
				LIBFile.SavePersistentFile (m_FileName, 
					delegate(BinaryWriter bw) {
						// The file layout is three bytes, then the count and ids for the
						// character, equipment and item lists, then three booleans, matching the
						// read order in Load.
						bw.Write (m_LastCharacterSortIndex);
						bw.Write (m_LastItemSortIndex);
						bw.Write (m_LastEquipmentSortIndex);
						bw.Write (GameData.GetInstance ().NewCharacterIdList.Count);
						foreach (var item in GameData.GetInstance().NewCharacterIdList) {
							bw.Write (item);
						}
						bw.Write (GameData.GetInstance ().NewEquipmentIdList.Count);
						foreach (var item in GameData.GetInstance().NewEquipmentIdList) {
							bw.Write (item);
						}
						bw.Write (GameData.GetInstance ().NewItemIdList.Count);
						foreach (var item in GameData.GetInstance().NewItemIdList) {
							bw.Write (item);
						}
						bw.Write (GameData.GetInstance ().isHasAchievementFinish);
						bw.Write (GameData.GetInstance ().isHasNewFriendAdded);
						bw.Write (GameData.GetInstance ().isHasNewFriendAgree);
					}
				);
			}
		}
	}
}
