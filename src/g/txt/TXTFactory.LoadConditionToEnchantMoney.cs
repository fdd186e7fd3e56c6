/*
 * Loads rows of plain-text data tables into typed row objects, with one Load overload per row
 * type, picked by the static type of the gtxt argument. Each overload builds a ReadRowExecuter
 * delegate that casts the incoming GTXT row to its own type and copies cells into fields by fixed
 * column position. It then hands path, storage, gtxt and that delegate to GTXTStorage.ReadTXT.
 * Numeric cells share one rule: a null, empty or whitespace-only cell becomes "0" before int,
 * short or sbyte parsing, while text cells are stored exactly as given. Bad numbers and short rows
 * throw from inside the delegate.
 */
using System;
using g.txt;

namespace g.txt
{
	public abstract partial class TXTFactory
	{
		/// <summary>
		/// 条件
		/// </summary>
		public static void Load (string path, GTXTStorage storage, g.txt.TXTFactory.TXTcondition gtxt)
		{
			// The row-filling logic lives in this delegate, which receives the row object, the
			// field names and the cell strings. Columns are read by position only, so the column
			// order in the text table must match the indices used below.
			ReadRowExecuter executer = new ReadRowExecuter (
				delegate (GTXT row, string[] fieldsName, string[] data) {
				// The cast ties this delegate to TXTcondition rows; any other GTXT subtype passed
				// in as row would make it throw InvalidCastException.
				g.txt.TXTFactory.TXTcondition _gtxt = (g.txt.TXTFactory.TXTcondition)row;
				string _id = data [0];
				// Trim is used only for the emptiness test, and the untrimmed string is what gets
				// parsed. int.Parse with its default style accepts surrounding whitespace, so " 7
				// " yields 7 and "   " becomes "0" and yields 0. A cell such as "7a" still throws
				// FormatException, and "3000000000" throws OverflowException.
				if (_id == null || _id.Trim ().Equals (string.Empty))
					_id = "0";
				// A blank id parses to 0, so several rows with blank ids would all end up with id
				// 0.
				_gtxt.id = int.Parse (_id);
				// condition is copied as raw text with no zero default, so a null cell leaves the
				// field null and a blank cell leaves it blank.
				_gtxt.condition = data [1];
			}
			);

			// Only the delegate is built here; the reading itself is passed to GTXTStorage.ReadTXT
			// together with the storage and the gtxt instance whose type chose this overload.
			GTXTStorage.ReadTXT (path, storage, gtxt, executer);
		}

		/// <summary>
		/// Reads seventeen integer columns, 0 through 16: id, cost_gem, the reward values in
		/// columns 2 to 6, then five item id and count pairs. Every cell goes through the
		/// blank-to-zero rule, so an unused reward slot reads as 0. The row must still have at
		/// least 17 cells, or data[16] throws IndexOutOfRangeException.
		/// </summary>
		public static void Load (string path, GTXTStorage storage, g.txt.TXTFactory.TXTcumulativecost gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter (
				delegate (GTXT row, string[] fieldsName, string[] data) {
				g.txt.TXTFactory.TXTcumulativecost _gtxt = (g.txt.TXTFactory.TXTcumulativecost)row;
				string _id = data [0];
				if (_id == null || _id.Trim ().Equals (string.Empty))
					_id = "0";
				_gtxt.id = int.Parse (_id);
				// cost_gem in column 1 is the one column where this layout differs from the
				// cumulative purchase table, which puts need_gem_pay in the same position.
				string _cost_gem = data [1];
				if (_cost_gem == null || _cost_gem.Trim ().Equals (string.Empty))
					_cost_gem = "0";
				_gtxt.cost_gem = int.Parse (_cost_gem);
				string _reward_gold = data [2];
				if (_reward_gold == null || _reward_gold.Trim ().Equals (string.Empty))
					_reward_gold = "0";
				_gtxt.reward_gold = int.Parse (_reward_gold);
				string _reward_gem = data [3];
				if (_reward_gem == null || _reward_gem.Trim ().Equals (string.Empty))
					_reward_gem = "0";
				_gtxt.reward_gem = int.Parse (_reward_gem);
				string _reward_gem_pay = data [4];
				if (_reward_gem_pay == null || _reward_gem_pay.Trim ().Equals (string.Empty))
					_reward_gem_pay = "0";
				_gtxt.reward_gem_pay = int.Parse (_reward_gem_pay);
				string _reward_character = data [5];
				if (_reward_character == null || _reward_character.Trim ().Equals (string.Empty))
					_reward_character = "0";
				_gtxt.reward_character = int.Parse (_reward_character);
				string _reward_character_num = data [6];
				if (_reward_character_num == null || _reward_character_num.Trim ().Equals (string.Empty))
					_reward_character_num = "0";
				_gtxt.reward_character_num = int.Parse (_reward_character_num);
				// Item rewards are laid out as an id followed by its count, with pair n at columns
				// 5+2n and 6+2n. For example, item 3 sits at columns 11 and 12, and item 5 at 15
				// and 16.
				string _reward_item_1 = data [7];
				if (_reward_item_1 == null || _reward_item_1.Trim ().Equals (string.Empty))
					_reward_item_1 = "0";
				_gtxt.reward_item_1 = int.Parse (_reward_item_1);
				string _reward_item_1_num = data [8];
				if (_reward_item_1_num == null || _reward_item_1_num.Trim ().Equals (string.Empty))
					_reward_item_1_num = "0";
				_gtxt.reward_item_1_num = int.Parse (_reward_item_1_num);
				string _reward_item_2 = data [9];
				if (_reward_item_2 == null || _reward_item_2.Trim ().Equals (string.Empty))
					_reward_item_2 = "0";
				_gtxt.reward_item_2 = int.Parse (_reward_item_2);
				string _reward_item_2_num = data [10];
				if (_reward_item_2_num == null || _reward_item_2_num.Trim ().Equals (string.Empty))
					_reward_item_2_num = "0";
				_gtxt.reward_item_2_num = int.Parse (_reward_item_2_num);
				string _reward_item_3 = data [11];
				if (_reward_item_3 == null || _reward_item_3.Trim ().Equals (string.Empty))
					_reward_item_3 = "0";
				_gtxt.reward_item_3 = int.Parse (_reward_item_3);
				string _reward_item_3_num = data [12];
				if (_reward_item_3_num == null || _reward_item_3_num.Trim ().Equals (string.Empty))
					_reward_item_3_num = "0";
				_gtxt.reward_item_3_num = int.Parse (_reward_item_3_num);
				string _reward_item_4 = data [13];
				if (_reward_item_4 == null || _reward_item_4.Trim ().Equals (string.Empty))
					_reward_item_4 = "0";
				_gtxt.reward_item_4 = int.Parse (_reward_item_4);
				string _reward_item_4_num = data [14];
				if (_reward_item_4_num == null || _reward_item_4_num.Trim ().Equals (string.Empty))
					_reward_item_4_num = "0";
				_gtxt.reward_item_4_num = int.Parse (_reward_item_4_num);
				string _reward_item_5 = data [15];
				if (_reward_item_5 == null || _reward_item_5.Trim ().Equals (string.Empty))
					_reward_item_5 = "0";
				_gtxt.reward_item_5 = int.Parse (_reward_item_5);
				string _reward_item_5_num = data [16];
				if (_reward_item_5_num == null || _reward_item_5_num.Trim ().Equals (string.Empty))
					_reward_item_5_num = "0";
				_gtxt.reward_item_5_num = int.Parse (_reward_item_5_num);
			}
			);

			GTXTStorage.ReadTXT (path, storage, gtxt, executer);
		}

		/// <summary>
		/// Uses the same column layout and parsing as the cumulative cost table, except that column
		/// 1 fills need_gem_pay. Each overload has its own delegate, so a change to one layout does
		/// not carry over to the other.
		/// </summary>
		public static void Load (string path, GTXTStorage storage, g.txt.TXTFactory.TXTcumulativepurchase gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter (
				delegate (GTXT row, string[] fieldsName, string[] data) {
				g.txt.TXTFactory.TXTcumulativepurchase _gtxt = (g.txt.TXTFactory.TXTcumulativepurchase)row;
				string _id = data [0];
				if (_id == null || _id.Trim ().Equals (string.Empty))
					_id = "0";
				_gtxt.id = int.Parse (_id);
				string _need_gem_pay = data [1];
				if (_need_gem_pay == null || _need_gem_pay.Trim ().Equals (string.Empty))
					_need_gem_pay = "0";
				_gtxt.need_gem_pay = int.Parse (_need_gem_pay);
				string _reward_gold = data [2];
				if (_reward_gold == null || _reward_gold.Trim ().Equals (string.Empty))
					_reward_gold = "0";
				_gtxt.reward_gold = int.Parse (_reward_gold);
				string _reward_gem = data [3];
				if (_reward_gem == null || _reward_gem.Trim ().Equals (string.Empty))
					_reward_gem = "0";
				_gtxt.reward_gem = int.Parse (_reward_gem);
				string _reward_gem_pay = data [4];
				if (_reward_gem_pay == null || _reward_gem_pay.Trim ().Equals (string.Empty))
					_reward_gem_pay = "0";
				_gtxt.reward_gem_pay = int.Parse (_reward_gem_pay);
				string _reward_character = data [5];
				if (_reward_character == null || _reward_character.Trim ().Equals (string.Empty))
					_reward_character = "0";
				_gtxt.reward_character = int.Parse (_reward_character);
				string _reward_character_num = data [6];
				if (_reward_character_num == null || _reward_character_num.Trim ().Equals (string.Empty))
					_reward_character_num = "0";
				_gtxt.reward_character_num = int.Parse (_reward_character_num);
				// The five item pairs follow the same 5+2n / 6+2n column scheme as the cost table.
				// A blank id with a filled count therefore still loads as item 0 with that count.
				string _reward_item_1 = data [7];
				if (_reward_item_1 == null || _reward_item_1.Trim ().Equals (string.Empty))
					_reward_item_1 = "0";
				_gtxt.reward_item_1 = int.Parse (_reward_item_1);
				string _reward_item_1_num = data [8];
				if (_reward_item_1_num == null || _reward_item_1_num.Trim ().Equals (string.Empty))
					_reward_item_1_num = "0";
				_gtxt.reward_item_1_num = int.Parse (_reward_item_1_num);
				string _reward_item_2 = data [9];
				if (_reward_item_2 == null || _reward_item_2.Trim ().Equals (string.Empty))
					_reward_item_2 = "0";
				_gtxt.reward_item_2 = int.Parse (_reward_item_2);
				string _reward_item_2_num = data [10];
				if (_reward_item_2_num == null || _reward_item_2_num.Trim ().Equals (string.Empty))
					_reward_item_2_num = "0";
				_gtxt.reward_item_2_num = int.Parse (_reward_item_2_num);
				string _reward_item_3 = data [11];
				if (_reward_item_3 == null || _reward_item_3.Trim ().Equals (string.Empty))
					_reward_item_3 = "0";
				_gtxt.reward_item_3 = int.Parse (_reward_item_3);
				string _reward_item_3_num = data [12];
				if (_reward_item_3_num == null || _reward_item_3_num.Trim ().Equals (string.Empty))
					_reward_item_3_num = "0";
				_gtxt.reward_item_3_num = int.Parse (_reward_item_3_num);
				string _reward_item_4 = data [13];
				if (_reward_item_4 == null || _reward_item_4.Trim ().Equals (string.Empty))
					_reward_item_4 = "0";
				_gtxt.reward_item_4 = int.Parse (_reward_item_4);
				string _reward_item_4_num = data [14];
				if (_reward_item_4_num == null || _reward_item_4_num.Trim ().Equals (string.Empty))
					_reward_item_4_num = "0";
				_gtxt.reward_item_4_num = int.Parse (_reward_item_4_num);
				string _reward_item_5 = data [15];
				if (_reward_item_5 == null || _reward_item_5.Trim ().Equals (string.Empty))
					_reward_item_5 = "0";
				_gtxt.reward_item_5 = int.Parse (_reward_item_5);
				string _reward_item_5_num = data [16];
				if (_reward_item_5_num == null || _reward_item_5_num.Trim ().Equals (string.Empty))
					_reward_item_5_num = "0";
				_gtxt.reward_item_5_num = int.Parse (_reward_item_5_num);
			}
			);

			GTXTStorage.ReadTXT (path, storage, gtxt, executer);
		}
		/// <summary>
		/// 带定制词条的装备
		/// </summary>
		public static void Load (string path, GTXTStorage storage, g.txt.TXTFactory.TXTcustomized_equip_sec_attr_lib gtxt)
		{
			// item_id is a full int, while the three attribute columns are parsed as sbyte. Each
			// of those cells must therefore lie in -128..127: "128" throws OverflowException
			// rather than wrapping, and "-1" loads as -1.
			ReadRowExecuter executer = new ReadRowExecuter (
				delegate (GTXT row, string[] fieldsName, string[] data) {
				g.txt.TXTFactory.TXTcustomized_equip_sec_attr_lib _gtxt = (g.txt.TXTFactory.TXTcustomized_equip_sec_attr_lib)row;
				string _item_id = data [0];
				if (_item_id == null || _item_id.Trim ().Equals (string.Empty))
					_item_id = "0";
				_gtxt.item_id = int.Parse (_item_id);
				string _secondary_attribute_1 = data [1];
				if (_secondary_attribute_1 == null || _secondary_attribute_1.Trim ().Equals (string.Empty))
					_secondary_attribute_1 = "0";
				// sbyte.Parse(string) uses the current culture's number format, as the int and
				// short parses elsewhere in this file do. Signs and whitespace follow that
				// culture's rules.
				_gtxt.secondary_attribute_1 = sbyte.Parse (_secondary_attribute_1);
				string _secondary_attribute_2 = data [2];
				if (_secondary_attribute_2 == null || _secondary_attribute_2.Trim ().Equals (string.Empty))
					_secondary_attribute_2 = "0";
				_gtxt.secondary_attribute_2 = sbyte.Parse (_secondary_attribute_2);
				string _secondary_attribute_3 = data [3];
				if (_secondary_attribute_3 == null || _secondary_attribute_3.Trim ().Equals (string.Empty))
					_secondary_attribute_3 = "0";
				_gtxt.secondary_attribute_3 = sbyte.Parse (_secondary_attribute_3);
			}
			);

			GTXTStorage.ReadTXT (path, storage, gtxt, executer);
		}
		/// <summary>
		/// 每日任务
		/// </summary>
		public static void Load (string path, GTXTStorage storage, g.txt.TXTFactory.TXTdaily_task gtxt)
		{
			// Mixes three integer widths. line, type, random_group, the three item counts and
			// mission_link are sbyte (-128..127). sequence, energy and character_num are short
			// (-32768..32767), and the remaining numeric columns are int. Columns 5, 6 and 8 are
			// text with no zero default. The row needs at least 24 cells because mission_link is
			// read from data[23].
			ReadRowExecuter executer = new ReadRowExecuter (
				delegate (GTXT row, string[] fieldsName, string[] data) {
				g.txt.TXTFactory.TXTdaily_task _gtxt = (g.txt.TXTFactory.TXTdaily_task)row;
				string _id = data [0];
				if (_id == null || _id.Trim ().Equals (string.Empty))
					_id = "0";
				_gtxt.id = int.Parse (_id);
				string _line = data [1];
				if (_line == null || _line.Trim ().Equals (string.Empty))
					_line = "0";
				_gtxt.line = sbyte.Parse (_line);
				string _sequence = data [2];
				if (_sequence == null || _sequence.Trim ().Equals (string.Empty))
					_sequence = "0";
				_gtxt.sequence = short.Parse (_sequence);
				string _type = data [3];
				if (_type == null || _type.Trim ().Equals (string.Empty))
					_type = "0";
				_gtxt.type = sbyte.Parse (_type);
				string _random_group = data [4];
				if (_random_group == null || _random_group.Trim ().Equals (string.Empty))
					_random_group = "0";
				_gtxt.random_group = sbyte.Parse (_random_group);
				// name and description are assigned straight from the cells, so a null cell stays
				// null in the field.
				_gtxt.name = data [5];
				_gtxt.description = data [6];
				string _condition1 = data [7];
				if (_condition1 == null || _condition1.Trim ().Equals (string.Empty))
					_condition1 = "0";
				_gtxt.condition1 = int.Parse (_condition1);
				// condition2 sits between two numeric columns but stays a string, so a blank cell
				// there stays blank instead of becoming "0".
				_gtxt.condition2 = data [8];
				string _target_value = data [9];
				if (_target_value == null || _target_value.Trim ().Equals (string.Empty))
					_target_value = "0";
				_gtxt.target_value = int.Parse (_target_value);
				string _play_exp = data [10];
				if (_play_exp == null || _play_exp.Trim ().Equals (string.Empty))
					_play_exp = "0";
				_gtxt.play_exp = int.Parse (_play_exp);
				string _gem = data [11];
				if (_gem == null || _gem.Trim ().Equals (string.Empty))
					_gem = "0";
				_gtxt.gem = int.Parse (_gem);
				string _money = data [12];
				if (_money == null || _money.Trim ().Equals (string.Empty))
					_money = "0";
				_gtxt.money = int.Parse (_money);
				string _iron = data [13];
				if (_iron == null || _iron.Trim ().Equals (string.Empty))
					_iron = "0";
				_gtxt.iron = int.Parse (_iron);
				string _energy = data [14];
				if (_energy == null || _energy.Trim ().Equals (string.Empty))
					_energy = "0";
				// energy is parsed as short, so a table value of 40000 throws OverflowException
				// even though neighbouring gem and money cells accept it.
				_gtxt.energy = short.Parse (_energy);
				string _item1 = data [15];
				if (_item1 == null || _item1.Trim ().Equals (string.Empty))
					_item1 = "0";
				_gtxt.item1 = int.Parse (_item1);
				string _item_num1 = data [16];
				if (_item_num1 == null || _item_num1.Trim ().Equals (string.Empty))
					_item_num1 = "0";
				// Item counts are sbyte while the paired item id one column earlier is a full int.
				// An id of 500000 loads fine, but a count of 200 throws OverflowException.
				_gtxt.item_num1 = sbyte.Parse (_item_num1);
				string _item2 = data [17];
				if (_item2 == null || _item2.Trim ().Equals (string.Empty))
					_item2 = "0";
				_gtxt.item2 = int.Parse (_item2);
				string _item_num2 = data [18];
				if (_item_num2 == null || _item_num2.Trim ().Equals (string.Empty))
					_item_num2 = "0";
				_gtxt.item_num2 = sbyte.Parse (_item_num2);
				string _item3 = data [19];
				if (_item3 == null || _item3.Trim ().Equals (string.Empty))
					_item3 = "0";
				_gtxt.item3 = int.Parse (_item3);
				string _item_num3 = data [20];
				if (_item_num3 == null || _item_num3.Trim ().Equals (string.Empty))
					_item_num3 = "0";
				_gtxt.item_num3 = sbyte.Parse (_item_num3);
				string _character = data [21];
				if (_character == null || _character.Trim ().Equals (string.Empty))
					_character = "0";
				_gtxt.character = int.Parse (_character);
				string _character_num = data [22];
				if (_character_num == null || _character_num.Trim ().Equals (string.Empty))
					_character_num = "0";
				// character_num is short, wider than the sbyte item counts above, so a count of
				// 1000 loads here but would fail in an item count column.
				_gtxt.character_num = short.Parse (_character_num);
				string _mission_link = data [23];
				if (_mission_link == null || _mission_link.Trim ().Equals (string.Empty))
					_mission_link = "0";
				_gtxt.mission_link = sbyte.Parse (_mission_link);
			}
			);

			GTXTStorage.ReadTXT (path, storage, gtxt, executer);
		}
		/// <summary>
		/// 掉落库
		/// </summary>
		public static void Load (string path, GTXTStorage storage, g.txt.TXTFactory.TXTdrop_lib gtxt)
		{
			// Only the id is numeric; lib keeps the raw cell text and is not parsed or split by
			// this method.
			ReadRowExecuter executer = new ReadRowExecuter (
				delegate (GTXT row, string[] fieldsName, string[] data) {
				g.txt.TXTFactory.TXTdrop_lib _gtxt = (g.txt.TXTFactory.TXTdrop_lib)row;
				string _id = data [0];
				if (_id == null || _id.Trim ().Equals (string.Empty))
					_id = "0";
				_gtxt.id = int.Parse (_id);
				_gtxt.lib = data [1];
			}
			);

			GTXTStorage.ReadTXT (path, storage, gtxt, executer);
		}

		/// <summary>
		/// This table has no id column: rank_min and rank_max come first, then gift_id. The two
		/// bounds are parsed independently with no ordering check between them, and blank bounds
		/// both become 0.
		/// </summary>
		public static void Load (string path, GTXTStorage storage, g.txt.TXTFactory.TXTdungeon_reward gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter (
				delegate (GTXT row, string[] fieldsName, string[] data) {
				g.txt.TXTFactory.TXTdungeon_reward _gtxt = (g.txt.TXTFactory.TXTdungeon_reward)row;
				string _rank_min = data [0];
				if (_rank_min == null || _rank_min.Trim ().Equals (string.Empty))
					_rank_min = "0";
				_gtxt.rank_min = int.Parse (_rank_min);
				string _rank_max = data [1];
				if (_rank_max == null || _rank_max.Trim ().Equals (string.Empty))
					_rank_max = "0";
				_gtxt.rank_max = int.Parse (_rank_max);
				string _gift_id = data [2];
				if (_gift_id == null || _gift_id.Trim ().Equals (string.Empty))
					_gift_id = "0";
				_gtxt.gift_id = int.Parse (_gift_id);
			}
			);

			GTXTStorage.ReadTXT (path, storage, gtxt, executer);
		}

		/// <summary>
		/// dungeon_lv is an sbyte while chara_id and the four slot library references are ints. A
		/// blank slot cell loads as library id 0, as in the other library columns below.
		/// </summary>
		public static void Load (string path, GTXTStorage storage, g.txt.TXTFactory.TXTdungeoncharaequip gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter (
				delegate (GTXT row, string[] fieldsName, string[] data) {
				g.txt.TXTFactory.TXTdungeoncharaequip _gtxt = (g.txt.TXTFactory.TXTdungeoncharaequip)row;
				string _dungeon_lv = data [0];
				if (_dungeon_lv == null || _dungeon_lv.Trim ().Equals (string.Empty))
					_dungeon_lv = "0";
				// dungeon_lv is sbyte here and in both dungeon level tables, so a level number
				// above 127 cannot be loaded by any of them.
				_gtxt.dungeon_lv = sbyte.Parse (_dungeon_lv);
				string _chara_id = data [1];
				if (_chara_id == null || _chara_id.Trim ().Equals (string.Empty))
					_chara_id = "0";
				_gtxt.chara_id = int.Parse (_chara_id);
				string _slot1_libraries = data [2];
				if (_slot1_libraries == null || _slot1_libraries.Trim ().Equals (string.Empty))
					_slot1_libraries = "0";
				_gtxt.slot1_libraries = int.Parse (_slot1_libraries);
				string _slot2_libraries = data [3];
				if (_slot2_libraries == null || _slot2_libraries.Trim ().Equals (string.Empty))
					_slot2_libraries = "0";
				_gtxt.slot2_libraries = int.Parse (_slot2_libraries);
				string _slot3_libraries = data [4];
				if (_slot3_libraries == null || _slot3_libraries.Trim ().Equals (string.Empty))
					_slot3_libraries = "0";
				_gtxt.slot3_libraries = int.Parse (_slot3_libraries);
				string _slot4_libraries = data [5];
				if (_slot4_libraries == null || _slot4_libraries.Trim ().Equals (string.Empty))
					_slot4_libraries = "0";
				_gtxt.slot4_libraries = int.Parse (_slot4_libraries);
			}
			);

			GTXTStorage.ReadTXT (path, storage, gtxt, executer);
		}

		/// <summary>
		/// Two-column table where only libraries_id goes through the blank-to-zero integer parse.
		/// chara_weight is stored as the raw text of column 1.
		/// </summary>
		public static void Load (string path, GTXTStorage storage, g.txt.TXTFactory.TXTdungeoncharalibraries gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter (
				delegate (GTXT row, string[] fieldsName, string[] data) {
				g.txt.TXTFactory.TXTdungeoncharalibraries _gtxt = (g.txt.TXTFactory.TXTdungeoncharalibraries)row;
				string _libraries_id = data [0];
				if (_libraries_id == null || _libraries_id.Trim ().Equals (string.Empty))
					_libraries_id = "0";
				_gtxt.libraries_id = int.Parse (_libraries_id);
				_gtxt.chara_weight = data [1];
			}
			);

			GTXTStorage.ReadTXT (path, storage, gtxt, executer);
		}

		public static void Load (string path, GTXTStorage storage, g.txt.TXTFactory.TXTdungeonchestlibraries gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter (
				delegate (GTXT row, string[] fieldsName, string[] data) {
				g.txt.TXTFactory.TXTdungeonchestlibraries _gtxt = (g.txt.TXTFactory.TXTdungeonchestlibraries)row;
			}
			);

			GTXTStorage.ReadTXT (path, storage, gtxt, executer);
		}

		/// <summary>
		/// Same shape as the character libraries table: a numeric libraries_id followed by
		/// equip_weight kept as raw text, with no zero default for the text column.
		/// </summary>
		public static void Load (string path, GTXTStorage storage, g.txt.TXTFactory.TXTdungeonequiplibraries gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter (
				delegate (GTXT row, string[] fieldsName, string[] data) {
				g.txt.TXTFactory.TXTdungeonequiplibraries _gtxt = (g.txt.TXTFactory.TXTdungeonequiplibraries)row;
				string _libraries_id = data [0];
				if (_libraries_id == null || _libraries_id.Trim ().Equals (string.Empty))
					_libraries_id = "0";
				_gtxt.libraries_id = int.Parse (_libraries_id);
				_gtxt.equip_weight = data [1];
			}
			);

			GTXTStorage.ReadTXT (path, storage, gtxt, executer);
		}

		/// <summary>
		/// priority is parsed as sbyte, so it must lie in -128..127, and a blank priority loads as
		/// 0.
		/// </summary>
		public static void Load (string path, GTXTStorage storage, g.txt.TXTFactory.TXTdungeonleaderpriority gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter (
				delegate (GTXT row, string[] fieldsName, string[] data) {
				g.txt.TXTFactory.TXTdungeonleaderpriority _gtxt = (g.txt.TXTFactory.TXTdungeonleaderpriority)row;
				string _chara_id = data [0];
				if (_chara_id == null || _chara_id.Trim ().Equals (string.Empty))
					_chara_id = "0";
				_gtxt.chara_id = int.Parse (_chara_id);
				string _priority = data [1];
				if (_priority == null || _priority.Trim ().Equals (string.Empty))
					_priority = "0";
				_gtxt.priority = sbyte.Parse (_priority);
			}
			);

			GTXTStorage.ReadTXT (path, storage, gtxt, executer);
		}

		/// <summary>
		/// Reads columns 0 through 18 and then column 21. dungeon_lv and the kakusei bounds are
		/// sbyte, the chara level bounds are short, and the ids, library references, rates and
		/// base_points are int. base_drop in column 18 is stored as text.
		/// </summary>
		public static void Load (string path, GTXTStorage storage, g.txt.TXTFactory.TXTdungeonlevel gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter (
				delegate (GTXT row, string[] fieldsName, string[] data) {
				g.txt.TXTFactory.TXTdungeonlevel _gtxt = (g.txt.TXTFactory.TXTdungeonlevel)row;
				string _dungeon_lv = data [0];
				if (_dungeon_lv == null || _dungeon_lv.Trim ().Equals (string.Empty))
					_dungeon_lv = "0";
				_gtxt.dungeon_lv = sbyte.Parse (_dungeon_lv);
				string _id = data [1];
				if (_id == null || _id.Trim ().Equals (string.Empty))
					_id = "0";
				// id sits in column 1 here, after dungeon_lv, unlike most tables in this file
				// where id is column 0.
				_gtxt.id = int.Parse (_id);
				string _next_id_1 = data [2];
				if (_next_id_1 == null || _next_id_1.Trim ().Equals (string.Empty))
					_next_id_1 = "0";
				// Two successor ids are read, next_id_1 and next_id_2. The event variant of this
				// table reads only one, which shifts all of its later columns.
				_gtxt.next_id_1 = int.Parse (_next_id_1);
				string _next_id_2 = data [3];
				if (_next_id_2 == null || _next_id_2.Trim ().Equals (string.Empty))
					_next_id_2 = "0";
				_gtxt.next_id_2 = int.Parse (_next_id_2);
				string _type = data [4];
				if (_type == null || _type.Trim ().Equals (string.Empty))
					_type = "0";
				_gtxt.type = sbyte.Parse (_type);
				// The six position library references occupy columns 5 through 10, so pos n is
				// data[4+n]. For example, pos6_libraries is data[10].
				string _pos1_libraries = data [5];
				if (_pos1_libraries == null || _pos1_libraries.Trim ().Equals (string.Empty))
					_pos1_libraries = "0";
				_gtxt.pos1_libraries = int.Parse (_pos1_libraries);
				string _pos2_libraries = data [6];
				if (_pos2_libraries == null || _pos2_libraries.Trim ().Equals (string.Empty))
					_pos2_libraries = "0";
				_gtxt.pos2_libraries = int.Parse (_pos2_libraries);
				string _pos3_libraries = data [7];
				if (_pos3_libraries == null || _pos3_libraries.Trim ().Equals (string.Empty))
					_pos3_libraries = "0";
				_gtxt.pos3_libraries = int.Parse (_pos3_libraries);
				string _pos4_libraries = data [8];
				if (_pos4_libraries == null || _pos4_libraries.Trim ().Equals (string.Empty))
					_pos4_libraries = "0";
				_gtxt.pos4_libraries = int.Parse (_pos4_libraries);
				string _pos5_libraries = data [9];
				if (_pos5_libraries == null || _pos5_libraries.Trim ().Equals (string.Empty))
					_pos5_libraries = "0";
				_gtxt.pos5_libraries = int.Parse (_pos5_libraries);
				string _pos6_libraries = data [10];
				if (_pos6_libraries == null || _pos6_libraries.Trim ().Equals (string.Empty))
					_pos6_libraries = "0";
				_gtxt.pos6_libraries = int.Parse (_pos6_libraries);
				string _chara_lv_min = data [11];
				if (_chara_lv_min == null || _chara_lv_min.Trim ().Equals (string.Empty))
					_chara_lv_min = "0";
				// Character level bounds are short while the kakusei bounds below are sbyte. A
				// level bound of 200 parses here, but a kakusei bound of 200 throws
				// OverflowException.
				_gtxt.chara_lv_min = short.Parse (_chara_lv_min);
				string _chara_lv_max = data [12];
				if (_chara_lv_max == null || _chara_lv_max.Trim ().Equals (string.Empty))
					_chara_lv_max = "0";
				_gtxt.chara_lv_max = short.Parse (_chara_lv_max);
				string _chara_kakusei_min = data [13];
				if (_chara_kakusei_min == null || _chara_kakusei_min.Trim ().Equals (string.Empty))
					_chara_kakusei_min = "0";
				_gtxt.chara_kakusei_min = sbyte.Parse (_chara_kakusei_min);
				string _chara_kakusei_max = data [14];
				if (_chara_kakusei_max == null || _chara_kakusei_max.Trim ().Equals (string.Empty))
					_chara_kakusei_max = "0";
				_gtxt.chara_kakusei_max = sbyte.Parse (_chara_kakusei_max);
				string _hp_rate = data [15];
				if (_hp_rate == null || _hp_rate.Trim ().Equals (string.Empty))
					_hp_rate = "0";
				_gtxt.hp_rate = int.Parse (_hp_rate);
				string _atkdef_rate = data [16];
				if (_atkdef_rate == null || _atkdef_rate.Trim ().Equals (string.Empty))
					_atkdef_rate = "0";
				_gtxt.atkdef_rate = int.Parse (_atkdef_rate);
				string _base_points = data [17];
				if (_base_points == null || _base_points.Trim ().Equals (string.Empty))
					_base_points = "0";
				_gtxt.base_points = int.Parse (_base_points);
				// base_drop is kept as raw text in this table, whereas the event table splits its
				// drops into numeric id, min and max columns.
				_gtxt.base_drop = data [18];
				// chest_libraries is taken from data[21], not data[19]. The row must therefore
				// have at least 22 cells, and this delegate does not read the cells at indices 19
				// and 20.
				string _chest_libraries = data [21];
				if (_chest_libraries == null || _chest_libraries.Trim ().Equals (string.Empty))
					_chest_libraries = "0";
				_gtxt.chest_libraries = int.Parse (_chest_libraries);
			}
			);

			GTXTStorage.ReadTXT (path, storage, gtxt, executer);
		}

		/// <summary>
		/// Unlike the plain level table, this one has a single next_id, so every later column sits
		/// one position earlier: pos1_libraries is data[4] here versus data[5] there. The base drop
		/// is split into two numeric triples at columns 16-18 and 19-21, and chest_libraries comes
		/// from the next column, 22, so rows need at least 23 cells.
		/// </summary>
		public static void Load (string path, GTXTStorage storage, g.txt.TXTFactory.TXTdungeonlevel_event gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter (
				delegate (GTXT row, string[] fieldsName, string[] data) {
				g.txt.TXTFactory.TXTdungeonlevel_event _gtxt = (g.txt.TXTFactory.TXTdungeonlevel_event)row;
				string _dungeon_lv = data [0];
				if (_dungeon_lv == null || _dungeon_lv.Trim ().Equals (string.Empty))
					_dungeon_lv = "0";
				_gtxt.dungeon_lv = sbyte.Parse (_dungeon_lv);
				string _id = data [1];
				if (_id == null || _id.Trim ().Equals (string.Empty))
					_id = "0";
				_gtxt.id = int.Parse (_id);
				string _next_id = data [2];
				if (_next_id == null || _next_id.Trim ().Equals (string.Empty))
					_next_id = "0";
				_gtxt.next_id = int.Parse (_next_id);
				string _type = data [3];
				if (_type == null || _type.Trim ().Equals (string.Empty))
					_type = "0";
				_gtxt.type = sbyte.Parse (_type);
				// Position n is data[3+n] here, so pos6_libraries is data[9], one column before
				// its place in the plain level table.
				string _pos1_libraries = data [4];
				if (_pos1_libraries == null || _pos1_libraries.Trim ().Equals (string.Empty))
					_pos1_libraries = "0";
				_gtxt.pos1_libraries = int.Parse (_pos1_libraries);
				string _pos2_libraries = data [5];
				if (_pos2_libraries == null || _pos2_libraries.Trim ().Equals (string.Empty))
					_pos2_libraries = "0";
				_gtxt.pos2_libraries = int.Parse (_pos2_libraries);
				string _pos3_libraries = data [6];
				if (_pos3_libraries == null || _pos3_libraries.Trim ().Equals (string.Empty))
					_pos3_libraries = "0";
				_gtxt.pos3_libraries = int.Parse (_pos3_libraries);
				string _pos4_libraries = data [7];
				if (_pos4_libraries == null || _pos4_libraries.Trim ().Equals (string.Empty))
					_pos4_libraries = "0";
				_gtxt.pos4_libraries = int.Parse (_pos4_libraries);
				string _pos5_libraries = data [8];
				if (_pos5_libraries == null || _pos5_libraries.Trim ().Equals (string.Empty))
					_pos5_libraries = "0";
				_gtxt.pos5_libraries = int.Parse (_pos5_libraries);
				string _pos6_libraries = data [9];
				if (_pos6_libraries == null || _pos6_libraries.Trim ().Equals (string.Empty))
					_pos6_libraries = "0";
				_gtxt.pos6_libraries = int.Parse (_pos6_libraries);
				string _chara_lv_min = data [10];
				if (_chara_lv_min == null || _chara_lv_min.Trim ().Equals (string.Empty))
					_chara_lv_min = "0";
				_gtxt.chara_lv_min = short.Parse (_chara_lv_min);
				string _chara_lv_max = data [11];
				if (_chara_lv_max == null || _chara_lv_max.Trim ().Equals (string.Empty))
					_chara_lv_max = "0";
				_gtxt.chara_lv_max = short.Parse (_chara_lv_max);
				string _chara_kakusei_min = data [12];
				if (_chara_kakusei_min == null || _chara_kakusei_min.Trim ().Equals (string.Empty))
					_chara_kakusei_min = "0";
				_gtxt.chara_kakusei_min = sbyte.Parse (_chara_kakusei_min);
				string _chara_kakusei_max = data [13];
				if (_chara_kakusei_max == null || _chara_kakusei_max.Trim ().Equals (string.Empty))
					_chara_kakusei_max = "0";
				_gtxt.chara_kakusei_max = sbyte.Parse (_chara_kakusei_max);
				string _hp_rate = data [14];
				if (_hp_rate == null || _hp_rate.Trim ().Equals (string.Empty))
					_hp_rate = "0";
				_gtxt.hp_rate = int.Parse (_hp_rate);
				string _atkdef_rate = data [15];
				if (_atkdef_rate == null || _atkdef_rate.Trim ().Equals (string.Empty))
					_atkdef_rate = "0";
				_gtxt.atkdef_rate = int.Parse (_atkdef_rate);
				// Each base drop triple is id, min, max. Blank cells become 0, so an unfilled
				// second drop reads as id 0 with min and max both 0.
				string _base_drop1 = data [16];
				if (_base_drop1 == null || _base_drop1.Trim ().Equals (string.Empty))
					_base_drop1 = "0";
				_gtxt.base_drop1 = int.Parse (_base_drop1);
				string _base_drop1_min = data [17];
				if (_base_drop1_min == null || _base_drop1_min.Trim ().Equals (string.Empty))
					_base_drop1_min = "0";
				_gtxt.base_drop1_min = int.Parse (_base_drop1_min);
				string _base_drop1_max = data [18];
				if (_base_drop1_max == null || _base_drop1_max.Trim ().Equals (string.Empty))
					_base_drop1_max = "0";
				_gtxt.base_drop1_max = int.Parse (_base_drop1_max);
				string _base_drop2 = data [19];
				if (_base_drop2 == null || _base_drop2.Trim ().Equals (string.Empty))
					_base_drop2 = "0";
				_gtxt.base_drop2 = int.Parse (_base_drop2);
				string _base_drop2_min = data [20];
				if (_base_drop2_min == null || _base_drop2_min.Trim ().Equals (string.Empty))
					_base_drop2_min = "0";
				_gtxt.base_drop2_min = int.Parse (_base_drop2_min);
				string _base_drop2_max = data [21];
				if (_base_drop2_max == null || _base_drop2_max.Trim ().Equals (string.Empty))
					_base_drop2_max = "0";
				_gtxt.base_drop2_max = int.Parse (_base_drop2_max);
				string _chest_libraries = data [22];
				if (_chest_libraries == null || _chest_libraries.Trim ().Equals (string.Empty))
					_chest_libraries = "0";
				_gtxt.chest_libraries = int.Parse (_chest_libraries);
			}
			);

			GTXTStorage.ReadTXT (path, storage, gtxt, executer);
		}

		/// <summary>
		/// Four columns with no separate id: type as sbyte, description as text, then param and
		/// points as ints. A blank points cell loads as 0.
		/// </summary>
		public static void Load (string path, GTXTStorage storage, g.txt.TXTFactory.TXTdungeonpointsbattle gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter (
				delegate (GTXT row, string[] fieldsName, string[] data) {
				g.txt.TXTFactory.TXTdungeonpointsbattle _gtxt = (g.txt.TXTFactory.TXTdungeonpointsbattle)row;
				string _type = data [0];
				if (_type == null || _type.Trim ().Equals (string.Empty))
					_type = "0";
				_gtxt.type = sbyte.Parse (_type);
				// description is stored raw and is the only column of this row that skips the zero
				// default.
				_gtxt.description = data [1];
				string _param = data [2];
				if (_param == null || _param.Trim ().Equals (string.Empty))
					_param = "0";
				_gtxt.param = int.Parse (_param);
				string _points = data [3];
				if (_points == null || _points.Trim ().Equals (string.Empty))
					_points = "0";
				_gtxt.points = int.Parse (_points);
			}
			);

			GTXTStorage.ReadTXT (path, storage, gtxt, executer);
		}

		/// <summary>
		/// Same four-column layout as the points battle table, with rate in place of points. Each
		/// row type keeps its own overload so the delegate's cast matches the object being filled.
		/// </summary>
		public static void Load (string path, GTXTStorage storage, g.txt.TXTFactory.TXTdungeonpointsrate gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter (
				delegate (GTXT row, string[] fieldsName, string[] data) {
				g.txt.TXTFactory.TXTdungeonpointsrate _gtxt = (g.txt.TXTFactory.TXTdungeonpointsrate)row;
				string _type = data [0];
				if (_type == null || _type.Trim ().Equals (string.Empty))
					_type = "0";
				_gtxt.type = sbyte.Parse (_type);
				_gtxt.description = data [1];
				string _param = data [2];
				if (_param == null || _param.Trim ().Equals (string.Empty))
					_param = "0";
				_gtxt.param = int.Parse (_param);
				string _rate = data [3];
				if (_rate == null || _rate.Trim ().Equals (string.Empty))
					_rate = "0";
				_gtxt.rate = int.Parse (_rate);
			}
			);

			GTXTStorage.ReadTXT (path, storage, gtxt, executer);
		}

		/// <summary>
		/// item_num_min and item_num_max are sbyte while price is int. A row with counts 1 and 99
		/// and a price of 5000 parses fine, but a max count of 150 throws OverflowException.
		/// </summary>
		public static void Load (string path, GTXTStorage storage, g.txt.TXTFactory.TXTdungeonshop gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter (
				delegate (GTXT row, string[] fieldsName, string[] data) {
				g.txt.TXTFactory.TXTdungeonshop _gtxt = (g.txt.TXTFactory.TXTdungeonshop)row;
				string _id = data [0];
				if (_id == null || _id.Trim ().Equals (string.Empty))
					_id = "0";
				_gtxt.id = int.Parse (_id);
				string _item_type = data [1];
				if (_item_type == null || _item_type.Trim ().Equals (string.Empty))
					_item_type = "0";
				// item_type is sbyte, the same width used for type columns throughout this file.
				_gtxt.item_type = sbyte.Parse (_item_type);
				string _item_id = data [2];
				if (_item_id == null || _item_id.Trim ().Equals (string.Empty))
					_item_id = "0";
				_gtxt.item_id = int.Parse (_item_id);
				string _item_num_min = data [3];
				if (_item_num_min == null || _item_num_min.Trim ().Equals (string.Empty))
					_item_num_min = "0";
				_gtxt.item_num_min = sbyte.Parse (_item_num_min);
				string _item_num_max = data [4];
				if (_item_num_max == null || _item_num_max.Trim ().Equals (string.Empty))
					_item_num_max = "0";
				_gtxt.item_num_max = sbyte.Parse (_item_num_max);
				string _price = data [5];
				if (_price == null || _price.Trim ().Equals (string.Empty))
					_price = "0";
				_gtxt.price = int.Parse (_price);
			}
			);

			GTXTStorage.ReadTXT (path, storage, gtxt, executer);
		}

		/// <summary>
		/// Differs from the regular shop row: a single stock column takes the place of the min and
		/// max counts. Both stock and price are short, so a price above 32767 that the regular shop
		/// row would accept throws here.
		/// </summary>
		public static void Load (string path, GTXTStorage storage, g.txt.TXTFactory.TXTdungeonshop_event gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter (
				delegate (GTXT row, string[] fieldsName, string[] data) {
				g.txt.TXTFactory.TXTdungeonshop_event _gtxt = (g.txt.TXTFactory.TXTdungeonshop_event)row;
				string _id = data [0];
				if (_id == null || _id.Trim ().Equals (string.Empty))
					_id = "0";
				_gtxt.id = int.Parse (_id);
				string _item_type = data [1];
				if (_item_type == null || _item_type.Trim ().Equals (string.Empty))
					_item_type = "0";
				_gtxt.item_type = sbyte.Parse (_item_type);
				string _item_id = data [2];
				if (_item_id == null || _item_id.Trim ().Equals (string.Empty))
					_item_id = "0";
				_gtxt.item_id = int.Parse (_item_id);
				string _stock = data [3];
				if (_stock == null || _stock.Trim ().Equals (string.Empty))
					_stock = "0";
				// stock accepts -32768..32767, and a blank cell means 0.
				_gtxt.stock = short.Parse (_stock);
				string _price = data [4];
				if (_price == null || _price.Trim ().Equals (string.Empty))
					_price = "0";
				_gtxt.price = short.Parse (_price);
			}
			);

			GTXTStorage.ReadTXT (path, storage, gtxt, executer);
		}

		/// <summary>
		/// value and duration are short, price and the two weights are int, and description in
		/// column 2 is stored as text. The event variants sit right after their base columns:
		/// price_event at 6 after price at 5, and weight_event at 8 after weight at 7.
		/// </summary>
		public static void Load (string path, GTXTStorage storage, g.txt.TXTFactory.TXTdungeontrevi gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter (
				delegate (GTXT row, string[] fieldsName, string[] data) {
				g.txt.TXTFactory.TXTdungeontrevi _gtxt = (g.txt.TXTFactory.TXTdungeontrevi)row;
				string _id = data [0];
				if (_id == null || _id.Trim ().Equals (string.Empty))
					_id = "0";
				_gtxt.id = int.Parse (_id);
				string _type = data [1];
				if (_type == null || _type.Trim ().Equals (string.Empty))
					_type = "0";
				_gtxt.type = sbyte.Parse (_type);
				_gtxt.description = data [2];
				string _value = data [3];
				if (_value == null || _value.Trim ().Equals (string.Empty))
					_value = "0";
				// value and duration share the short range, so either one above 32767 throws
				// OverflowException.
				_gtxt.value = short.Parse (_value);
				string _duration = data [4];
				if (_duration == null || _duration.Trim ().Equals (string.Empty))
					_duration = "0";
				_gtxt.duration = short.Parse (_duration);
				string _price = data [5];
				if (_price == null || _price.Trim ().Equals (string.Empty))
					_price = "0";
				_gtxt.price = int.Parse (_price);
				string _price_event = data [6];
				if (_price_event == null || _price_event.Trim ().Equals (string.Empty))
					_price_event = "0";
				_gtxt.price_event = int.Parse (_price_event);
				string _weight = data [7];
				if (_weight == null || _weight.Trim ().Equals (string.Empty))
					_weight = "0";
				_gtxt.weight = int.Parse (_weight);
				string _weight_event = data [8];
				if (_weight_event == null || _weight_event.Trim ().Equals (string.Empty))
					_weight_event = "0";
				_gtxt.weight_event = int.Parse (_weight_event);
			}
			);

			GTXTStorage.ReadTXT (path, storage, gtxt, executer);
		}

		/// <summary>
		/// Three int columns, enchant_min, enchant_max and money, with no id column. Blank cells
		/// default to 0, so a row with only money filled in loads with enchant_min and enchant_max
		/// both 0.
		/// </summary>
		public static void Load (string path, GTXTStorage storage, g.txt.TXTFactory.TXTenchantmoney gtxt)
		{
			ReadRowExecuter executer = new ReadRowExecuter (
				delegate (GTXT row, string[] fieldsName, string[] data) {
				g.txt.TXTFactory.TXTenchantmoney _gtxt = (g.txt.TXTFactory.TXTenchantmoney)row;
				string _enchant_min = data [0];
				if (_enchant_min == null || _enchant_min.Trim ().Equals (string.Empty))
					_enchant_min = "0";
				_gtxt.enchant_min = int.Parse (_enchant_min);
				string _enchant_max = data [1];
				if (_enchant_max == null || _enchant_max.Trim ().Equals (string.Empty))
					_enchant_max = "0";
				_gtxt.enchant_max = int.Parse (_enchant_max);
				string _money = data [2];
				if (_money == null || _money.Trim ().Equals (string.Empty))
					_money = "0";
				_gtxt.money = int.Parse (_money);
			}
			);

			// As in every overload in this file, the table is read by GTXTStorage.ReadTXT; this
			// method only supplies the row-filling delegate.
			GTXTStorage.ReadTXT (path, storage, gtxt, executer);
		}
	}
}
