/*
 * Loads rows of text table data into typed row objects. Each Load overload builds a
 * ReadRowExecuter delegate that copies one row's string cells, by fixed column index, into the
 * fields of one TXTFactory row type. It then hands the path, storage, table object and delegate to
 * GTXTStorage.ReadTXT. The compiler picks the overload from the static type of the third argument,
 * so each table type gets its own column map. Numeric cells that are null, empty or whitespace are
 * read as "0" before parsing, while text cells are stored as they arrive.
 */
using System;

namespace g.txt
{
	public abstract partial class TXTFactory
	{
		/// <summary>
		/// Maps the enemy table. Columns 0–13 go to int fields in order, columns 15 and 17 to
		/// drop_lib2 and drop_lib3, 21 to the pskill string and 22–24 to the three rates. Columns
		/// 14, 16, 18, 19 and 20 are never read. Because data[24] is indexed, each row needs at
		/// least 25 cells or IndexOutOfRangeException is thrown.
		/// </summary>
		public static void Load(String path, GTXTStorage storage, TXTFactory.TXTenemy gtxt)
		{
			// The anonymous method gets the row object to fill, the column names and the row's
			// cells. It never reads fieldsName, so the mapping rests only on position: reordering
			// columns in the source silently puts values into the wrong fields. It returns nothing
			// and works only by setting fields on row.
			ReadRowExecuter executer = new ReadRowExecuter(delegate(GTXT row, String[] fieldsName, String[] data)
			{
				// as yields null when row is not a TXTenemy, and the first field store below would
				// then throw NullReferenceException. The row passed in must therefore be this type
				// or derive from it.
				TXTFactory.TXTenemy row_gtxt = (row as TXTFactory.TXTenemy);
				// A null, empty or whitespace-only cell is replaced by "0", so a blank id becomes
				// 0. Any other text goes to int.Parse unchanged. Under the default number style,
				// surrounding spaces are accepted, so " 42 " gives 42. "4.2" or "abc" throws
				// FormatException, and a value outside the int range throws OverflowException.
				String val_0 = data[0]; if(val_0 == null || val_0.Trim().Equals(string.Empty)){ val_0 = "0"; } row_gtxt.id = int.Parse(val_0);
				String val_1 = data[1]; if(val_1 == null || val_1.Trim().Equals(string.Empty)){ val_1 = "0"; } row_gtxt.no = int.Parse(val_1);
				String val_2 = data[2]; if(val_2 == null || val_2.Trim().Equals(string.Empty)){ val_2 = "0"; } row_gtxt.lv = int.Parse(val_2);
				String val_3 = data[3]; if(val_3 == null || val_3.Trim().Equals(string.Empty)){ val_3 = "0"; } row_gtxt.hp = int.Parse(val_3);
				String val_4 = data[4]; if(val_4 == null || val_4.Trim().Equals(string.Empty)){ val_4 = "0"; } row_gtxt.str = int.Parse(val_4);
				String val_5 = data[5]; if(val_5 == null || val_5.Trim().Equals(string.Empty)){ val_5 = "0"; } row_gtxt.inte = int.Parse(val_5);
				String val_6 = data[6]; if(val_6 == null || val_6.Trim().Equals(string.Empty)){ val_6 = "0"; } row_gtxt.def = int.Parse(val_6);
				String val_7 = data[7]; if(val_7 == null || val_7.Trim().Equals(string.Empty)){ val_7 = "0"; } row_gtxt.res = int.Parse(val_7);
				String val_8 = data[8]; if(val_8 == null || val_8.Trim().Equals(string.Empty)){ val_8 = "0"; } row_gtxt.spd = int.Parse(val_8);
				String val_9 = data[9]; if(val_9 == null || val_9.Trim().Equals(string.Empty)){ val_9 = "0"; } row_gtxt.helmet = int.Parse(val_9);
				String val_10 = data[10]; if(val_10 == null || val_10.Trim().Equals(string.Empty)){ val_10 = "0"; } row_gtxt.weapon = int.Parse(val_10);
				String val_11 = data[11]; if(val_11 == null || val_11.Trim().Equals(string.Empty)){ val_11 = "0"; } row_gtxt.armor = int.Parse(val_11);
				String val_12 = data[12]; if(val_12 == null || val_12.Trim().Equals(string.Empty)){ val_12 = "0"; } row_gtxt.accessory = int.Parse(val_12);
				// The drop_lib columns sit two apart (13, 15, 17), and the cells between them are
				// skipped. Inserting a column anywhere before them shifts every later index,
				// including pskill and the rates.
				String val_13 = data[13]; if(val_13 == null || val_13.Trim().Equals(string.Empty)){ val_13 = "0"; } row_gtxt.drop_lib1 = int.Parse(val_13);
				String val_15 = data[15]; if(val_15 == null || val_15.Trim().Equals(string.Empty)){ val_15 = "0"; } row_gtxt.drop_lib2 = int.Parse(val_15);
				String val_17 = data[17]; if(val_17 == null || val_17.Trim().Equals(string.Empty)){ val_17 = "0"; } row_gtxt.drop_lib3 = int.Parse(val_17);
				// Text cells skip the blank check, so pskill may be null or keep surrounding
				// whitespace exactly as it arrived. It does not default to "0".
				row_gtxt.pskill = data[21];
				// The three rates are plain ints read from the last three columns. No range such
				// as 0–100 is enforced here.
				String val_22 = data[22]; if(val_22 == null || val_22.Trim().Equals(string.Empty)){ val_22 = "0"; } row_gtxt.crit_rate = int.Parse(val_22);
				String val_23 = data[23]; if(val_23 == null || val_23.Trim().Equals(string.Empty)){ val_23 = "0"; } row_gtxt.hit_rate = int.Parse(val_23);
				String val_24 = data[24]; if(val_24 == null || val_24.Trim().Equals(string.Empty)){ val_24 = "0"; } row_gtxt.dodge_rate = int.Parse(val_24);
			});
			// The delegate is only built in this method. Whether and how often it runs, and what
			// happens to gtxt, is up to GTXTStorage.ReadTXT.
			GTXTStorage.ReadTXT(path, storage, gtxt, executer);
		}

		/// <summary>
		/// Maps a wave row. Column 0 is the id, columns 1–6 are six parsed enemy ints and columns
		/// 7–12 are six raw strings, so each row needs at least 13 cells.
		/// </summary>
		public static void Load(String path, GTXTStorage storage, TXTFactory.TXTenemywave gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter(delegate(GTXT row, String[] fieldsName, String[] data)
			{
				TXTFactory.TXTenemywave row_gtxt = (row as TXTFactory.TXTenemywave);
				// A blank id becomes 0, the same value as a cell that literally says 0, so after
				// loading the two cases cannot be told apart.
				String val_0 = data[0]; if(val_0 == null || val_0.Trim().Equals(string.Empty)){ val_0 = "0"; } row_gtxt.id = int.Parse(val_0);
				String val_1 = data[1]; if(val_1 == null || val_1.Trim().Equals(string.Empty)){ val_1 = "0"; } row_gtxt.enemy_1 = int.Parse(val_1);
				String val_2 = data[2]; if(val_2 == null || val_2.Trim().Equals(string.Empty)){ val_2 = "0"; } row_gtxt.enemy_2 = int.Parse(val_2);
				String val_3 = data[3]; if(val_3 == null || val_3.Trim().Equals(string.Empty)){ val_3 = "0"; } row_gtxt.enemy_3 = int.Parse(val_3);
				String val_4 = data[4]; if(val_4 == null || val_4.Trim().Equals(string.Empty)){ val_4 = "0"; } row_gtxt.enemy_4 = int.Parse(val_4);
				String val_5 = data[5]; if(val_5 == null || val_5.Trim().Equals(string.Empty)){ val_5 = "0"; } row_gtxt.enemy_5 = int.Parse(val_5);
				String val_6 = data[6]; if(val_6 == null || val_6.Trim().Equals(string.Empty)){ val_6 = "0"; } row_gtxt.enemy_6 = int.Parse(val_6);
				// The random_enemy columns are stored unparsed. A blank cell stays blank or null
				// here, rather than becoming 0 as the fixed enemy columns do.
				row_gtxt.random_enemy_1 = data[7];
				row_gtxt.random_enemy_2 = data[8];
				row_gtxt.random_enemy_3 = data[9];
				row_gtxt.random_enemy_4 = data[10];
				row_gtxt.random_enemy_5 = data[11];
				row_gtxt.random_enemy_6 = data[12];
			});
			GTXTStorage.ReadTXT(path, storage, gtxt, executer);
		}

		/// <summary>
		/// id, limit, price and both discount prices are parsed as short, so values above 32767 or
		/// below -32768 throw OverflowException. item_id keeps the wider int range.
		/// </summary>
		public static void Load(String path, GTXTStorage storage, TXTFactory.TXTenergymarket gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter(delegate(GTXT row, String[] fieldsName, String[] data)
			{
				TXTFactory.TXTenergymarket row_gtxt = (row as TXTFactory.TXTenergymarket);
				String val_0 = data[0]; if(val_0 == null || val_0.Trim().Equals(string.Empty)){ val_0 = "0"; } row_gtxt.id = short.Parse(val_0);
				String val_1 = data[1]; if(val_1 == null || val_1.Trim().Equals(string.Empty)){ val_1 = "0"; } row_gtxt.item_id = int.Parse(val_1);
				String val_2 = data[2]; if(val_2 == null || val_2.Trim().Equals(string.Empty)){ val_2 = "0"; } row_gtxt.limit = short.Parse(val_2);
				String val_3 = data[3]; if(val_3 == null || val_3.Trim().Equals(string.Empty)){ val_3 = "0"; } row_gtxt.price = short.Parse(val_3);
				// The limit start and end cells are kept as raw strings. No date parsing or
				// start-before-end check happens in this loader.
				row_gtxt.limit_start = data[4];
				row_gtxt.limit_end = data[5];
				String val_6 = data[6]; if(val_6 == null || val_6.Trim().Equals(string.Empty)){ val_6 = "0"; } row_gtxt.daily_first_discount_price = short.Parse(val_6);
				// The limited-time discount window is likewise two raw strings in columns 7 and 8,
				// with its short price in column 9.
				row_gtxt.limited_time_first_discount_start = data[7];
				row_gtxt.limited_time_first_discount_end = data[8];
				String val_9 = data[9]; if(val_9 == null || val_9.Trim().Equals(string.Empty)){ val_9 = "0"; } row_gtxt.limited_time_first_discount_price = short.Parse(val_9);
			});
			GTXTStorage.ReadTXT(path, storage, gtxt, executer);
		}

		/// <summary>
		/// The widest map in this group: all 38 columns, 0–37, are read in order with no gaps,
		/// mixing int, short and sbyte targets. Every row needs at least 38 cells.
		/// </summary>
		public static void Load(String path, GTXTStorage storage, TXTFactory.TXTequipment gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter(delegate(GTXT row, String[] fieldsName, String[] data)
			{
				TXTFactory.TXTequipment row_gtxt = (row as TXTFactory.TXTequipment);
				// Here the first column fills item_id rather than an id field. A blank cell still
				// yields 0.
				String val_0 = data[0]; if(val_0 == null || val_0.Trim().Equals(string.Empty)){ val_0 = "0"; } row_gtxt.item_id = int.Parse(val_0);
				// name and description are copied as raw text from columns 1 and 2. Only the
				// numeric columns get the "0" default.
				row_gtxt.name = data[1];
				row_gtxt.description = data[2];
				String val_3 = data[3]; if(val_3 == null || val_3.Trim().Equals(string.Empty)){ val_3 = "0"; } row_gtxt.icon = int.Parse(val_3);
				// sbyte columns accept only -128 to 127. A cell of "200" throws OverflowException
				// here, though the same text parses in the int columns.
				String val_4 = data[4]; if(val_4 == null || val_4.Trim().Equals(string.Empty)){ val_4 = "0"; } row_gtxt.type = sbyte.Parse(val_4);
				String val_5 = data[5]; if(val_5 == null || val_5.Trim().Equals(string.Empty)){ val_5 = "0"; } row_gtxt.limit = sbyte.Parse(val_5);
				String val_6 = data[6]; if(val_6 == null || val_6.Trim().Equals(string.Empty)){ val_6 = "0"; } row_gtxt.limit_value = int.Parse(val_6);
				String val_7 = data[7]; if(val_7 == null || val_7.Trim().Equals(string.Empty)){ val_7 = "0"; } row_gtxt.max_stack = int.Parse(val_7);
				String val_8 = data[8]; if(val_8 == null || val_8.Trim().Equals(string.Empty)){ val_8 = "0"; } row_gtxt.price = int.Parse(val_8);
				String val_9 = data[9]; if(val_9 == null || val_9.Trim().Equals(string.Empty)){ val_9 = "0"; } row_gtxt.sell_gold = int.Parse(val_9);
				String val_10 = data[10]; if(val_10 == null || val_10.Trim().Equals(string.Empty)){ val_10 = "0"; } row_gtxt.sell_mithril = int.Parse(val_10);
				String val_11 = data[11]; if(val_11 == null || val_11.Trim().Equals(string.Empty)){ val_11 = "0"; } row_gtxt.sell_token = int.Parse(val_11);
				String val_12 = data[12]; if(val_12 == null || val_12.Trim().Equals(string.Empty)){ val_12 = "0"; } row_gtxt.rare = sbyte.Parse(val_12);
				String val_13 = data[13]; if(val_13 == null || val_13.Trim().Equals(string.Empty)){ val_13 = "0"; } row_gtxt.cost = sbyte.Parse(val_13);
				String val_14 = data[14]; if(val_14 == null || val_14.Trim().Equals(string.Empty)){ val_14 = "0"; } row_gtxt.equip_quality = sbyte.Parse(val_14);
				String val_15 = data[15]; if(val_15 == null || val_15.Trim().Equals(string.Empty)){ val_15 = "0"; } row_gtxt.equip_max_upgrade = sbyte.Parse(val_15);
				// Each min/max pair is parsed on its own. This code does not check that min is not
				// greater than max.
				String val_16 = data[16]; if(val_16 == null || val_16.Trim().Equals(string.Empty)){ val_16 = "0"; } row_gtxt.secondary_attribute_base_value_min = short.Parse(val_16);
				String val_17 = data[17]; if(val_17 == null || val_17.Trim().Equals(string.Empty)){ val_17 = "0"; } row_gtxt.secondary_attribute_base_value_max = short.Parse(val_17);
				// exp is a short, so it is limited to 32767, while effect_gold and the stat
				// columns that follow are ints.
				String val_18 = data[18]; if(val_18 == null || val_18.Trim().Equals(string.Empty)){ val_18 = "0"; } row_gtxt.exp = short.Parse(val_18);
				String val_19 = data[19]; if(val_19 == null || val_19.Trim().Equals(string.Empty)){ val_19 = "0"; } row_gtxt.effect_gold = int.Parse(val_19);
				String val_20 = data[20]; if(val_20 == null || val_20.Trim().Equals(string.Empty)){ val_20 = "0"; } row_gtxt.hp = int.Parse(val_20);
				String val_21 = data[21]; if(val_21 == null || val_21.Trim().Equals(string.Empty)){ val_21 = "0"; } row_gtxt.str = int.Parse(val_21);
				String val_22 = data[22]; if(val_22 == null || val_22.Trim().Equals(string.Empty)){ val_22 = "0"; } row_gtxt.inte = int.Parse(val_22);
				String val_23 = data[23]; if(val_23 == null || val_23.Trim().Equals(string.Empty)){ val_23 = "0"; } row_gtxt.def = int.Parse(val_23);
				String val_24 = data[24]; if(val_24 == null || val_24.Trim().Equals(string.Empty)){ val_24 = "0"; } row_gtxt.res = int.Parse(val_24);
				String val_25 = data[25]; if(val_25 == null || val_25.Trim().Equals(string.Empty)){ val_25 = "0"; } row_gtxt.spd = int.Parse(val_25);
				// The specific secondary attribute uses three shorts: an id in column 26 and its
				// min and max in 27 and 28.
				String val_26 = data[26]; if(val_26 == null || val_26.Trim().Equals(string.Empty)){ val_26 = "0"; } row_gtxt.specific_secondary_attribute_id = short.Parse(val_26);
				String val_27 = data[27]; if(val_27 == null || val_27.Trim().Equals(string.Empty)){ val_27 = "0"; } row_gtxt.specific_secondary_attribute_value_min = short.Parse(val_27);
				String val_28 = data[28]; if(val_28 == null || val_28.Trim().Equals(string.Empty)){ val_28 = "0"; } row_gtxt.specific_secondary_attribute_value_max = short.Parse(val_28);
				String val_29 = data[29]; if(val_29 == null || val_29.Trim().Equals(string.Empty)){ val_29 = "0"; } row_gtxt.skill_1 = int.Parse(val_29);
				String val_30 = data[30]; if(val_30 == null || val_30.Trim().Equals(string.Empty)){ val_30 = "0"; } row_gtxt.skill_2 = int.Parse(val_30);
				String val_31 = data[31]; if(val_31 == null || val_31.Trim().Equals(string.Empty)){ val_31 = "0"; } row_gtxt.suit = sbyte.Parse(val_31);
				// search_1 through search_6 fill the last six columns, 32–37, each as a short.
				String val_32 = data[32]; if(val_32 == null || val_32.Trim().Equals(string.Empty)){ val_32 = "0"; } row_gtxt.search_1 = short.Parse(val_32);
				String val_33 = data[33]; if(val_33 == null || val_33.Trim().Equals(string.Empty)){ val_33 = "0"; } row_gtxt.search_2 = short.Parse(val_33);
				String val_34 = data[34]; if(val_34 == null || val_34.Trim().Equals(string.Empty)){ val_34 = "0"; } row_gtxt.search_3 = short.Parse(val_34);
				String val_35 = data[35]; if(val_35 == null || val_35.Trim().Equals(string.Empty)){ val_35 = "0"; } row_gtxt.search_4 = short.Parse(val_35);
				String val_36 = data[36]; if(val_36 == null || val_36.Trim().Equals(string.Empty)){ val_36 = "0"; } row_gtxt.search_5 = short.Parse(val_36);
				String val_37 = data[37]; if(val_37 == null || val_37.Trim().Equals(string.Empty)){ val_37 = "0"; } row_gtxt.search_6 = short.Parse(val_37);
			});
			// gtxt is passed through to ReadTXT as given. This method does not read or change it.
			GTXTStorage.ReadTXT(path, storage, gtxt, executer);
		}

		/// <summary>
		/// Column 0 is rare, and columns 1–25 are lv1_scale to lv25_scale, so each level number
		/// equals its column index. All 26 values are sbyte, so every scale must lie in -128 to
		/// 127.
		/// </summary>
		public static void Load(String path, GTXTStorage storage, TXTFactory.TXTequipment_upgrade gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter(delegate(GTXT row, String[] fieldsName, String[] data)
			{
				TXTFactory.TXTequipment_upgrade row_gtxt = (row as TXTFactory.TXTequipment_upgrade);
				// A row with fewer than 26 cells throws IndexOutOfRangeException at the first
				// missing index before the row is complete.
				String val_0 = data[0]; if(val_0 == null || val_0.Trim().Equals(string.Empty)){ val_0 = "0"; } row_gtxt.rare = sbyte.Parse(val_0);
				String val_1 = data[1]; if(val_1 == null || val_1.Trim().Equals(string.Empty)){ val_1 = "0"; } row_gtxt.lv1_scale = sbyte.Parse(val_1);
				String val_2 = data[2]; if(val_2 == null || val_2.Trim().Equals(string.Empty)){ val_2 = "0"; } row_gtxt.lv2_scale = sbyte.Parse(val_2);
				String val_3 = data[3]; if(val_3 == null || val_3.Trim().Equals(string.Empty)){ val_3 = "0"; } row_gtxt.lv3_scale = sbyte.Parse(val_3);
				String val_4 = data[4]; if(val_4 == null || val_4.Trim().Equals(string.Empty)){ val_4 = "0"; } row_gtxt.lv4_scale = sbyte.Parse(val_4);
				String val_5 = data[5]; if(val_5 == null || val_5.Trim().Equals(string.Empty)){ val_5 = "0"; } row_gtxt.lv5_scale = sbyte.Parse(val_5);
				String val_6 = data[6]; if(val_6 == null || val_6.Trim().Equals(string.Empty)){ val_6 = "0"; } row_gtxt.lv6_scale = sbyte.Parse(val_6);
				String val_7 = data[7]; if(val_7 == null || val_7.Trim().Equals(string.Empty)){ val_7 = "0"; } row_gtxt.lv7_scale = sbyte.Parse(val_7);
				String val_8 = data[8]; if(val_8 == null || val_8.Trim().Equals(string.Empty)){ val_8 = "0"; } row_gtxt.lv8_scale = sbyte.Parse(val_8);
				String val_9 = data[9]; if(val_9 == null || val_9.Trim().Equals(string.Empty)){ val_9 = "0"; } row_gtxt.lv9_scale = sbyte.Parse(val_9);
				String val_10 = data[10]; if(val_10 == null || val_10.Trim().Equals(string.Empty)){ val_10 = "0"; } row_gtxt.lv10_scale = sbyte.Parse(val_10);
				String val_11 = data[11]; if(val_11 == null || val_11.Trim().Equals(string.Empty)){ val_11 = "0"; } row_gtxt.lv11_scale = sbyte.Parse(val_11);
				String val_12 = data[12]; if(val_12 == null || val_12.Trim().Equals(string.Empty)){ val_12 = "0"; } row_gtxt.lv12_scale = sbyte.Parse(val_12);
				String val_13 = data[13]; if(val_13 == null || val_13.Trim().Equals(string.Empty)){ val_13 = "0"; } row_gtxt.lv13_scale = sbyte.Parse(val_13);
				String val_14 = data[14]; if(val_14 == null || val_14.Trim().Equals(string.Empty)){ val_14 = "0"; } row_gtxt.lv14_scale = sbyte.Parse(val_14);
				String val_15 = data[15]; if(val_15 == null || val_15.Trim().Equals(string.Empty)){ val_15 = "0"; } row_gtxt.lv15_scale = sbyte.Parse(val_15);
				String val_16 = data[16]; if(val_16 == null || val_16.Trim().Equals(string.Empty)){ val_16 = "0"; } row_gtxt.lv16_scale = sbyte.Parse(val_16);
				String val_17 = data[17]; if(val_17 == null || val_17.Trim().Equals(string.Empty)){ val_17 = "0"; } row_gtxt.lv17_scale = sbyte.Parse(val_17);
				String val_18 = data[18]; if(val_18 == null || val_18.Trim().Equals(string.Empty)){ val_18 = "0"; } row_gtxt.lv18_scale = sbyte.Parse(val_18);
				String val_19 = data[19]; if(val_19 == null || val_19.Trim().Equals(string.Empty)){ val_19 = "0"; } row_gtxt.lv19_scale = sbyte.Parse(val_19);
				String val_20 = data[20]; if(val_20 == null || val_20.Trim().Equals(string.Empty)){ val_20 = "0"; } row_gtxt.lv20_scale = sbyte.Parse(val_20);
				String val_21 = data[21]; if(val_21 == null || val_21.Trim().Equals(string.Empty)){ val_21 = "0"; } row_gtxt.lv21_scale = sbyte.Parse(val_21);
				String val_22 = data[22]; if(val_22 == null || val_22.Trim().Equals(string.Empty)){ val_22 = "0"; } row_gtxt.lv22_scale = sbyte.Parse(val_22);
				String val_23 = data[23]; if(val_23 == null || val_23.Trim().Equals(string.Empty)){ val_23 = "0"; } row_gtxt.lv23_scale = sbyte.Parse(val_23);
				String val_24 = data[24]; if(val_24 == null || val_24.Trim().Equals(string.Empty)){ val_24 = "0"; } row_gtxt.lv24_scale = sbyte.Parse(val_24);
				String val_25 = data[25]; if(val_25 == null || val_25.Trim().Equals(string.Empty)){ val_25 = "0"; } row_gtxt.lv25_scale = sbyte.Parse(val_25);
			});
			GTXTStorage.ReadTXT(path, storage, gtxt, executer);
		}

		/// <summary>
		/// Reads a level as sbyte, five short exp values in columns 1–5 and a flag in column 6.
		/// </summary>
		public static void Load(String path, GTXTStorage storage, TXTFactory.TXTequipment_upgrade_exp gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter(delegate(GTXT row, String[] fieldsName, String[] data)
			{
				TXTFactory.TXTequipment_upgrade_exp row_gtxt = (row as TXTFactory.TXTequipment_upgrade_exp);
				String val_0 = data[0]; if(val_0 == null || val_0.Trim().Equals(string.Empty)){ val_0 = "0"; } row_gtxt.level = sbyte.Parse(val_0);
				// rare_N_exp is read from column N for N = 1 to 5; for example, rare_4_exp reads
				// data[4]. As shorts, they top out at 32767.
				String val_1 = data[1]; if(val_1 == null || val_1.Trim().Equals(string.Empty)){ val_1 = "0"; } row_gtxt.rare_1_exp = short.Parse(val_1);
				String val_2 = data[2]; if(val_2 == null || val_2.Trim().Equals(string.Empty)){ val_2 = "0"; } row_gtxt.rare_2_exp = short.Parse(val_2);
				String val_3 = data[3]; if(val_3 == null || val_3.Trim().Equals(string.Empty)){ val_3 = "0"; } row_gtxt.rare_3_exp = short.Parse(val_3);
				String val_4 = data[4]; if(val_4 == null || val_4.Trim().Equals(string.Empty)){ val_4 = "0"; } row_gtxt.rare_4_exp = short.Parse(val_4);
				String val_5 = data[5]; if(val_5 == null || val_5.Trim().Equals(string.Empty)){ val_5 = "0"; } row_gtxt.rare_5_exp = short.Parse(val_5);
				// The flag is true only for the exact texts "1", "TRUE" or "true". "True", " 1",
				// "yes" or an empty cell all give false. There is no blank substitution here, so
				// data[6] must not be null, or calling Equals on it throws NullReferenceException.
				bool val_6 = data[6].Equals("1") || data[6].Equals("TRUE") || data[6].Equals("true");
				row_gtxt.secondary_attribute = val_6;
			});
			GTXTStorage.ReadTXT(path, storage, gtxt, executer);
		}

		public static void Load(String path, GTXTStorage storage, TXTFactory.TXTeventitem gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter(delegate(GTXT row, String[] fieldsName, String[] data)
			{
				TXTFactory.TXTeventitem row_gtxt = (row as TXTFactory.TXTeventitem);
			});
			GTXTStorage.ReadTXT(path, storage, gtxt, executer);
		}

		public static void Load(String path, GTXTStorage storage, TXTFactory.TXTeventmanager gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter(delegate(GTXT row, String[] fieldsName, String[] data)
			{
				TXTFactory.TXTeventmanager row_gtxt = (row as TXTFactory.TXTeventmanager);
				// Only event_type is numeric. It is an int defaulting to 0 on a blank cell.
				String val_0 = data[0]; if(val_0 == null || val_0.Trim().Equals(string.Empty)){ val_0 = "0"; } row_gtxt.event_type = int.Parse(val_0);
				// The start and end times come from columns 1 and 2 as raw text. No parsing or
				// ordering check is done.
				row_gtxt.event_start_time = data[1];
				row_gtxt.event_end_time = data[2];
			});
			GTXTStorage.ReadTXT(path, storage, gtxt, executer);
		}

		/// <summary>
		/// Ten columns, 0–9, are read in order. event_id, list_id and amount are shorts, while the
		/// ids, the time limit and the currency amounts are ints.
		/// </summary>
		public static void Load(String path, GTXTStorage storage, TXTFactory.TXTeventmarket gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter(delegate(GTXT row, String[] fieldsName, String[] data)
			{
				TXTFactory.TXTeventmarket row_gtxt = (row as TXTFactory.TXTeventmarket);
				String val_0 = data[0]; if(val_0 == null || val_0.Trim().Equals(string.Empty)){ val_0 = "0"; } row_gtxt.id = int.Parse(val_0);
				// event_id and list_id are shorts, so a cell like "40000" throws
				// OverflowException, even though the int id beside it would accept it.
				String val_1 = data[1]; if(val_1 == null || val_1.Trim().Equals(string.Empty)){ val_1 = "0"; } row_gtxt.event_id = short.Parse(val_1);
				String val_2 = data[2]; if(val_2 == null || val_2.Trim().Equals(string.Empty)){ val_2 = "0"; } row_gtxt.list_id = short.Parse(val_2);
				String val_3 = data[3]; if(val_3 == null || val_3.Trim().Equals(string.Empty)){ val_3 = "0"; } row_gtxt.item_id = int.Parse(val_3);
				String val_4 = data[4]; if(val_4 == null || val_4.Trim().Equals(string.Empty)){ val_4 = "0"; } row_gtxt.gift_id = int.Parse(val_4);
				String val_5 = data[5]; if(val_5 == null || val_5.Trim().Equals(string.Empty)){ val_5 = "0"; } row_gtxt.amount = short.Parse(val_5);
				// gold, gem and gem_pay follow as three separate int columns. A blank in any of
				// them reads as 0.
				String val_6 = data[6]; if(val_6 == null || val_6.Trim().Equals(string.Empty)){ val_6 = "0"; } row_gtxt.amount_limit_time = int.Parse(val_6);
				String val_7 = data[7]; if(val_7 == null || val_7.Trim().Equals(string.Empty)){ val_7 = "0"; } row_gtxt.gold = int.Parse(val_7);
				String val_8 = data[8]; if(val_8 == null || val_8.Trim().Equals(string.Empty)){ val_8 = "0"; } row_gtxt.gem = int.Parse(val_8);
				String val_9 = data[9]; if(val_9 == null || val_9.Trim().Equals(string.Empty)){ val_9 = "0"; } row_gtxt.gem_pay = int.Parse(val_9);
			});
			GTXTStorage.ReadTXT(path, storage, gtxt, executer);
		}

		/// <summary>
		/// Column 1 is never read: id comes from column 0 and next_id from column 2. Columns 3–12
		/// are five item/count pairs, with item_N at column 3 + 2(N-1) and item_N_num right after.
		/// For example, item_3 is column 7 and item_3_num is column 8. level and consume_gold
		/// follow in columns 13 and 14.
		/// </summary>
		public static void Load(String path, GTXTStorage storage, TXTFactory.TXTevolve gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter(delegate(GTXT row, String[] fieldsName, String[] data)
			{
				TXTFactory.TXTevolve row_gtxt = (row as TXTFactory.TXTevolve);
				String val_0 = data[0]; if(val_0 == null || val_0.Trim().Equals(string.Empty)){ val_0 = "0"; } row_gtxt.id = int.Parse(val_0);
				String val_2 = data[2]; if(val_2 == null || val_2.Trim().Equals(string.Empty)){ val_2 = "0"; } row_gtxt.next_id = int.Parse(val_2);
				String val_3 = data[3]; if(val_3 == null || val_3.Trim().Equals(string.Empty)){ val_3 = "0"; } row_gtxt.item_1 = int.Parse(val_3);
				// Each count is a short while its item id is an int, so a count above 32767 throws
				// OverflowException.
				String val_4 = data[4]; if(val_4 == null || val_4.Trim().Equals(string.Empty)){ val_4 = "0"; } row_gtxt.item_1_num = short.Parse(val_4);
				String val_5 = data[5]; if(val_5 == null || val_5.Trim().Equals(string.Empty)){ val_5 = "0"; } row_gtxt.item_2 = int.Parse(val_5);
				String val_6 = data[6]; if(val_6 == null || val_6.Trim().Equals(string.Empty)){ val_6 = "0"; } row_gtxt.item_2_num = short.Parse(val_6);
				String val_7 = data[7]; if(val_7 == null || val_7.Trim().Equals(string.Empty)){ val_7 = "0"; } row_gtxt.item_3 = int.Parse(val_7);
				String val_8 = data[8]; if(val_8 == null || val_8.Trim().Equals(string.Empty)){ val_8 = "0"; } row_gtxt.item_3_num = short.Parse(val_8);
				String val_9 = data[9]; if(val_9 == null || val_9.Trim().Equals(string.Empty)){ val_9 = "0"; } row_gtxt.item_4 = int.Parse(val_9);
				String val_10 = data[10]; if(val_10 == null || val_10.Trim().Equals(string.Empty)){ val_10 = "0"; } row_gtxt.item_4_num = short.Parse(val_10);
				String val_11 = data[11]; if(val_11 == null || val_11.Trim().Equals(string.Empty)){ val_11 = "0"; } row_gtxt.item_5 = int.Parse(val_11);
				String val_12 = data[12]; if(val_12 == null || val_12.Trim().Equals(string.Empty)){ val_12 = "0"; } row_gtxt.item_5_num = short.Parse(val_12);
				// level is a short in this table, unlike the sbyte level in the upgrade experience
				// table.
				String val_13 = data[13]; if(val_13 == null || val_13.Trim().Equals(string.Empty)){ val_13 = "0"; } row_gtxt.level = short.Parse(val_13);
				String val_14 = data[14]; if(val_14 == null || val_14.Trim().Equals(string.Empty)){ val_14 = "0"; } row_gtxt.consume_gold = int.Parse(val_14);
			});
			GTXTStorage.ReadTXT(path, storage, gtxt, executer);
		}

		/// <summary>
		/// Two columns: a short id and the raw text.
		/// </summary>
		public static void Load(String path, GTXTStorage storage, TXTFactory.TXTfaq_category gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter(delegate(GTXT row, String[] fieldsName, String[] data)
			{
				TXTFactory.TXTfaq_category row_gtxt = (row as TXTFactory.TXTfaq_category);
				String val_0 = data[0]; if(val_0 == null || val_0.Trim().Equals(string.Empty)){ val_0 = "0"; } row_gtxt.id = short.Parse(val_0);
				row_gtxt.text = data[1];
			});
			GTXTStorage.ReadTXT(path, storage, gtxt, executer);
		}

		/// <summary>
		/// id is an int and category_id a short. title and text are copied unparsed from columns 2
		/// and 3.
		/// </summary>
		public static void Load(String path, GTXTStorage storage, TXTFactory.TXTfaq_content gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter(delegate(GTXT row, String[] fieldsName, String[] data)
			{
				TXTFactory.TXTfaq_content row_gtxt = (row as TXTFactory.TXTfaq_content);
				String val_0 = data[0]; if(val_0 == null || val_0.Trim().Equals(string.Empty)){ val_0 = "0"; } row_gtxt.id = int.Parse(val_0);
				String val_1 = data[1]; if(val_1 == null || val_1.Trim().Equals(string.Empty)){ val_1 = "0"; } row_gtxt.category_id = short.Parse(val_1);
				row_gtxt.title = data[2];
				row_gtxt.text = data[3];
			});
			GTXTStorage.ReadTXT(path, storage, gtxt, executer);
		}

		/// <summary>
		/// Column 1 is a raw chest name. Columns 2–5 form two item/count pairs parsed as int, and
		/// column 6, equip_group, stays an unparsed string.
		/// </summary>
		public static void Load(String path, GTXTStorage storage, TXTFactory.TXTfiendmarket gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter(delegate(GTXT row, String[] fieldsName, String[] data)
			{
				TXTFactory.TXTfiendmarket row_gtxt = (row as TXTFactory.TXTfiendmarket);
				String val_0 = data[0]; if(val_0 == null || val_0.Trim().Equals(string.Empty)){ val_0 = "0"; } row_gtxt.id = short.Parse(val_0);
				row_gtxt.fiendchest_name = data[1];
				String val_2 = data[2]; if(val_2 == null || val_2.Trim().Equals(string.Empty)){ val_2 = "0"; } row_gtxt.need_item_1 = int.Parse(val_2);
				String val_3 = data[3]; if(val_3 == null || val_3.Trim().Equals(string.Empty)){ val_3 = "0"; } row_gtxt.need_item_1_num = int.Parse(val_3);
				String val_4 = data[4]; if(val_4 == null || val_4.Trim().Equals(string.Empty)){ val_4 = "0"; } row_gtxt.need_item_2 = int.Parse(val_4);
				String val_5 = data[5]; if(val_5 == null || val_5.Trim().Equals(string.Empty)){ val_5 = "0"; } row_gtxt.need_item_2_num = int.Parse(val_5);
				row_gtxt.equip_group = data[6];
			});
			GTXTStorage.ReadTXT(path, storage, gtxt, executer);
		}

		public static void Load(String path, GTXTStorage storage, TXTFactory.TXTfinalskill gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter(delegate(GTXT row, String[] fieldsName, String[] data)
			{
				TXTFactory.TXTfinalskill row_gtxt = (row as TXTFactory.TXTfinalskill);
			});
			GTXTStorage.ReadTXT(path, storage, gtxt, executer);
		}

		public static void Load(String path, GTXTStorage storage, TXTFactory.TXTgacha_f gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter(delegate(GTXT row, String[] fieldsName, String[] data)
			{
				TXTFactory.TXTgacha_f row_gtxt = (row as TXTFactory.TXTgacha_f);
			});
			GTXTStorage.ReadTXT(path, storage, gtxt, executer);
		}

		public static void Load(String path, GTXTStorage storage, TXTFactory.TXTgacha_g gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter(delegate(GTXT row, String[] fieldsName, String[] data)
			{
				TXTFactory.TXTgacha_g row_gtxt = (row as TXTFactory.TXTgacha_g);
			});
			GTXTStorage.ReadTXT(path, storage, gtxt, executer);
		}

		/// <summary>
		/// items in column 4 and icon in column 8 stay raw strings, while icon_layout next to the
		/// icon is an sbyte. energy is a short, so it is limited to 32767.
		/// </summary>
		public static void Load(String path, GTXTStorage storage, TXTFactory.TXTgift gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter(delegate(GTXT row, String[] fieldsName, String[] data)
			{
				TXTFactory.TXTgift row_gtxt = (row as TXTFactory.TXTgift);
				String val_0 = data[0]; if(val_0 == null || val_0.Trim().Equals(string.Empty)){ val_0 = "0"; } row_gtxt.gift_id = int.Parse(val_0);
				row_gtxt.name = data[1];
				row_gtxt.description = data[2];
				String val_3 = data[3]; if(val_3 == null || val_3.Trim().Equals(string.Empty)){ val_3 = "0"; } row_gtxt.type = sbyte.Parse(val_3);
				// The whole items cell is kept as one string. Any list inside it is not split by
				// this loader.
				row_gtxt.items = data[4];
				String val_5 = data[5]; if(val_5 == null || val_5.Trim().Equals(string.Empty)){ val_5 = "0"; } row_gtxt.gem = int.Parse(val_5);
				String val_6 = data[6]; if(val_6 == null || val_6.Trim().Equals(string.Empty)){ val_6 = "0"; } row_gtxt.gold = int.Parse(val_6);
				String val_7 = data[7]; if(val_7 == null || val_7.Trim().Equals(string.Empty)){ val_7 = "0"; } row_gtxt.energy = short.Parse(val_7);
				row_gtxt.icon = data[8];
				String val_9 = data[9]; if(val_9 == null || val_9.Trim().Equals(string.Empty)){ val_9 = "0"; } row_gtxt.icon_layout = sbyte.Parse(val_9);
				// rare and item_type are ints in this table, while the equipment table reads its
				// rare column as sbyte.
				String val_10 = data[10]; if(val_10 == null || val_10.Trim().Equals(string.Empty)){ val_10 = "0"; } row_gtxt.rare = int.Parse(val_10);
				String val_11 = data[11]; if(val_11 == null || val_11.Trim().Equals(string.Empty)){ val_11 = "0"; } row_gtxt.item_type = int.Parse(val_11);
			});
			GTXTStorage.ReadTXT(path, storage, gtxt, executer);
		}

		/// <summary>
		/// Reads id, gem, gold and extra_gold as ints from columns 0–3, then desc and icon as raw
		/// text from columns 4 and 5. Each row needs at least six cells.
		/// </summary>
		public static void Load(String path, GTXTStorage storage, TXTFactory.TXTgold_finger gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter(delegate(GTXT row, String[] fieldsName, String[] data)
			{
				TXTFactory.TXTgold_finger row_gtxt = (row as TXTFactory.TXTgold_finger);
				String val_0 = data[0]; if(val_0 == null || val_0.Trim().Equals(string.Empty)){ val_0 = "0"; } row_gtxt.id = int.Parse(val_0);
				String val_1 = data[1]; if(val_1 == null || val_1.Trim().Equals(string.Empty)){ val_1 = "0"; } row_gtxt.gem = int.Parse(val_1);
				String val_2 = data[2]; if(val_2 == null || val_2.Trim().Equals(string.Empty)){ val_2 = "0"; } row_gtxt.gold = int.Parse(val_2);
				String val_3 = data[3]; if(val_3 == null || val_3.Trim().Equals(string.Empty)){ val_3 = "0"; } row_gtxt.extra_gold = int.Parse(val_3);
				row_gtxt.desc = data[4];
				row_gtxt.icon = data[5];
			});
			GTXTStorage.ReadTXT(path, storage, gtxt, executer);
		}

	}
}
