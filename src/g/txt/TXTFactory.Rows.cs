/*
 * Declares row types as public classes nested inside the abstract partial TXTFactory, so code
 * outside refers to them as TXTFactory.TXTsupply and so on. Nearly every class derives from GTXT;
 * the exceptions are TXTitem and TXTequipment, which derive from TXTbaseitem, and TXTeventitem,
 * which derives from TXTitem. None has behaviour, only auto-implemented get/set properties and
 * empty public constructors, so each property holds its type default (0, false or null) until
 * something assigns it. The declared widths bound what a row can store: an sbyte holds -128 to 127
 * and a short -32768 to 32767, and a field with the same name can have a different width in
 * different classes. TXTgold_finger and TXTtournament are partial, so members declared elsewhere
 * may join the ones shown.
 */
namespace g.txt
{
    public abstract partial class TXTFactory
    {
		public partial class TXTgold_finger : GTXT {
			/// <summary>
			/// Only desc and icon are declared in this part of TXTgold_finger; if no other part
			/// declares a constructor, the compiler supplies a parameterless one.
			/// </summary>
			public string desc  { get ; set ; }
			public string icon  { get ; set ; }
		}
		public class TXTsupply : GTXT {
			public TXTsupply()
			{
			}
			public int  id  { get ; set ; }
			/// <summary>
			/// supply_type is an sbyte, so at most 127 positive type codes can be distinguished.
			/// </summary>
			public sbyte  supply_type  { get ; set ; }
			/// <summary>
			/// formula is kept as raw text; nothing in this class parses or evaluates it, so any
			/// caller that needs a value must do that itself.
			/// </summary>
			public string  formula  { get ; set ; }
			public string  desc  { get ; set ; }
			public string  icon  { get ; set ; }
		}
		/// <summary>
		/// Declares no properties of its own, so an instance carries only what GTXT gives it;
		/// TXTgacha_g below is the same.
		/// </summary>
		public class TXTgacha_f : GTXT {
			public TXTgacha_f()
			{
			}
		}
		public class TXTgacha_g : GTXT {
			public TXTgacha_g()
			{
			}
		}
		public class TXThelp_content : GTXT {
			public TXThelp_content()
			{
			}
			public int  id  { get ; set ; }
			/// <summary>
			/// category_id is a short, the same type as TXThelp_category.id, so comparing the two
			/// needs no conversion.
			/// </summary>
			public short  category_id  { get ; set ; }
			public string  title  { get ; set ; }
			public string  text  { get ; set ; }
		}
		public class TXThelp_category : GTXT {
			public TXThelp_category()
			{
			}
			public short  id  { get ; set ; }
			public string  text  { get ; set ; }
		}
		/// <summary>
		/// Has the same four properties with the same types as TXThelp_content, and TXTfaq_category
		/// mirrors TXThelp_category, but the pairs are unrelated classes, so a change to one layout
		/// does not carry over to the other.
		/// </summary>
		public class TXTfaq_content : GTXT {
			public TXTfaq_content()
			{
			}
			public int  id  { get ; set ; }
			public short  category_id  { get ; set ; }
			public string  title  { get ; set ; }
			public string  text  { get ; set ; }
		}
		public class TXTfaq_category : GTXT {
			public TXTfaq_category()
			{
			}
			public short  id  { get ; set ; }
			public string  text  { get ; set ; }
		}
		public class TXTagreement : GTXT {
			public TXTagreement()
			{
			}
			/// <summary>
			/// id is a short here, while the content rows above use int ids.
			/// </summary>
			public short  id  { get ; set ; }
			public string  title  { get ; set ; }
			public string  text  { get ; set ; }
		}
		public class TXThelp_button : GTXT {
			public TXThelp_button()
			{
			}
			public int  id  { get ; set ; }
			public int  group  { get ; set ; }
			public string  loc  { get ; set ; }
		}
		/// <summary>
		/// Almost every column is a string, including times, blink, shake and audiotime; no
		/// conversion happens in this class, so any numeric use needs parsing by the reader.
		/// </summary>
		public class TXTskilleffect : GTXT {
			public TXTskilleffect()
			{
			}
			public int  character_id  { get ; set ; }
			public int  skill_id  { get ; set ; }
			public string  desc  { get ; set ; }
			public string  animation_id  { get ; set ; }
			/// <summary>
			/// The three self_effect/bone pairs are separate properties rather than a collection,
			/// so code that walks them has to name _1, _2 and _3 one by one.
			/// </summary>
			public string  self_effect_1  { get ; set ; }
			public string  bone_1  { get ; set ; }
			public string  self_effect_2  { get ; set ; }
			public string  bone_2  { get ; set ; }
			public string  self_effect_3  { get ; set ; }
			public string  bone_3  { get ; set ; }
			public string  attack_effect  { get ; set ; }
			public string  fire_effect  { get ; set ; }
			public string  target_effect  { get ; set ; }
			public string  flying_res_1  { get ; set ; }
			public string  flying_res_2  { get ; set ; }
			public string  multi_attack  { get ; set ; }
			public string  multi_damage  { get ; set ; }
			public string  times  { get ; set ; }
			public string  blink  { get ; set ; }
			/// <summary>
			/// onfire3 and onhit4 are float while onhit3 and onfire4 are string, so the two pairs
			/// cannot be read or copied with the same accessor type.
			/// </summary>
			public float  onfire3  { get ; set ; }
			public string  onhit3  { get ; set ; }
			public string  onfire4  { get ; set ; }
			public float  onhit4  { get ; set ; }
			public string  shake  { get ; set ; }
			public string  path  { get ; set ; }
			public string  audio  { get ; set ; }
			public string  audiotime  { get ; set ; }
			public string  audiotarget  { get ; set ; }
		}
		public class TXTchallenge_charalib : GTXT {
			public TXTchallenge_charalib()
			{
			}
			/// <summary>
			/// character_id is a short here but an int in TXTskilleffect and TXTvoice, so matching
			/// rows across these classes widens this value; an id above 32767 fits only the int
			/// versions.
			/// </summary>
			public short  character_id  { get ; set ; }
			/// <summary>
			/// The five base stats are int, so they are not limited by the narrow widths used for
			/// counts elsewhere in this file.
			/// </summary>
			public int  base_hp  { get ; set ; }
			public int  base_str  { get ; set ; }
			public int  base_def  { get ; set ; }
			public int  base_int  { get ; set ; }
			public int  base_res  { get ; set ; }
		}
		public class TXTchallenge_config : GTXT {
			public TXTchallenge_config()
			{
			}
			/// <summary>
			/// battle_id and reward_type are sbyte, so each can take at most 127 positive values.
			/// </summary>
			public sbyte  battle_id  { get ; set ; }
			public sbyte  reward_type  { get ; set ; }
			public int  reward_id  { get ; set ; }
			public int  reward_num  { get ; set ; }
		}
		public class TXTtutorial : GTXT {
			public TXTtutorial()
			{
			}
			public sbyte  id  { get ; set ; }
			public string  name  { get ; set ; }
			/// <summary>
			/// order is an sbyte, so the largest order a row can store is 127.
			/// </summary>
			public sbyte  order  { get ; set ; }
		}
		public class TXTchara_rank : GTXT {
			public TXTchara_rank()
			{
			}
			/// <summary>
			/// The five ratings after id are sbyte, each limited to -128 to 127.
			/// </summary>
			public short  id  { get ; set ; }
			public sbyte  stamina  { get ; set ; }
			public sbyte  attack  { get ; set ; }
			public sbyte  aoe  { get ; set ; }
			public sbyte  defence  { get ; set ; }
			public sbyte  support  { get ; set ; }
		}
		public class TXTvoice : GTXT {
			public TXTvoice()
			{
			}
			public int  character_id  { get ; set ; }
			public int  skill_id  { get ; set ; }
			public string  voice  { get ; set ; }
		}
		public class TXTdungeon_reward : GTXT {
			public TXTdungeon_reward()
			{
			}
			/// <summary>
			/// rank_min and rank_max are separate ints; nothing here checks that rank_min does not
			/// exceed rank_max.
			/// </summary>
			public int  rank_min  { get ; set ; }
			public int  rank_max  { get ; set ; }
			/// <summary>
			/// gift_id is an int, the same type as TXTgift.gift_id.
			/// </summary>
			public int  gift_id  { get ; set ; }
		}
		public class TXTachievement : GTXT {
			public TXTachievement()
			{
			}
			public int  id  { get ; set ; }
			/// <summary>
			/// line is an sbyte but sequence is a short, so a row can have a sequence above 127
			/// even though line cannot.
			/// </summary>
			public sbyte  line  { get ; set ; }
			public short  sequence  { get ; set ; }
			public sbyte  type  { get ; set ; }
			public string  name  { get ; set ; }
			public string  description  { get ; set ; }
			public int  condition1  { get ; set ; }
			public int  condition2  { get ; set ; }
			public int  target_value  { get ; set ; }
			public int  play_exp  { get ; set ; }
			public int  gem  { get ; set ; }
			public int  money  { get ; set ; }
			public int  iron  { get ; set ; }
			/// <summary>
			/// The three item/count pairs use short counts here, allowing up to 32767 per entry;
			/// TXTdaily_task and TXTweekly_task declare the same counts as sbyte, capping them at
			/// 127.
			/// </summary>
			public int  item1  { get ; set ; }
			public short  item_num1  { get ; set ; }
			public int  item2  { get ; set ; }
			public short  item_num2  { get ; set ; }
			public int  item3  { get ; set ; }
			public short  item_num3  { get ; set ; }
			public int  character  { get ; set ; }
			public short  character_num  { get ; set ; }
		}
		public class TXTdaily_task : GTXT {
			public TXTdaily_task()
			{
			}
			public int  id  { get ; set ; }
			public sbyte  line  { get ; set ; }
			public short  sequence  { get ; set ; }
			public sbyte  type  { get ; set ; }
			/// <summary>
			/// random_group is only present on daily rows; TXTweekly_task has no matching column.
			/// </summary>
			public sbyte  random_group  { get ; set ; }
			public string  name  { get ; set ; }
			public string  description  { get ; set ; }
			public int  condition1  { get ; set ; }
			/// <summary>
			/// condition2 is a string here but an int in TXTachievement, so code shared between the
			/// two rows cannot treat it as a number without parsing it.
			/// </summary>
			public string  condition2  { get ; set ; }
			public int  target_value  { get ; set ; }
			public int  play_exp  { get ; set ; }
			public int  gem  { get ; set ; }
			public int  money  { get ; set ; }
			public int  iron  { get ; set ; }
			public short  energy  { get ; set ; }
			public int  item1  { get ; set ; }
			public sbyte  item_num1  { get ; set ; }
			public int  item2  { get ; set ; }
			public sbyte  item_num2  { get ; set ; }
			public int  item3  { get ; set ; }
			public sbyte  item_num3  { get ; set ; }
			public int  character  { get ; set ; }
			public short  character_num  { get ; set ; }
			public sbyte  mission_link  { get ; set ; }
		}
		/// <summary>
		/// Carries the daily task reward columns with the same types, but has no line, sequence,
		/// random_group, condition1 or condition2.
		/// </summary>
		public class TXTweekly_task : GTXT {
			public TXTweekly_task()
			{
			}
			public int  id  { get ; set ; }
			public sbyte  type  { get ; set ; }
			public string  name  { get ; set ; }
			public string  description  { get ; set ; }
			public int  target_value  { get ; set ; }
			public int  play_exp  { get ; set ; }
			public int  gem  { get ; set ; }
			public int  money  { get ; set ; }
			public int  iron  { get ; set ; }
			public short  energy  { get ; set ; }
			public int  item1  { get ; set ; }
			public sbyte  item_num1  { get ; set ; }
			public int  item2  { get ; set ; }
			public sbyte  item_num2  { get ; set ; }
			public int  item3  { get ; set ; }
			public sbyte  item_num3  { get ; set ; }
			public int  character  { get ; set ; }
			public short  character_num  { get ; set ; }
			public sbyte  mission_link  { get ; set ; }
		}
		public class TXTstart_task : GTXT {
			public TXTstart_task()
			{
			}
			public int  id  { get ; set ; }
			public sbyte  day  { get ; set ; }
			public sbyte  type  { get ; set ; }
			public string  name  { get ; set ; }
			public string  description  { get ; set ; }
			public int  target_value  { get ; set ; }
			public int  gem  { get ; set ; }
			public int  item1  { get ; set ; }
			/// <summary>
			/// item_num1 and mission_link are int here, while the task classes above use sbyte;
			/// copying into those needs an explicit cast, and in an unchecked context (sbyte)200
			/// gives -56.
			/// </summary>
			public int  item_num1  { get ; set ; }
			public int  mission_link  { get ; set ; }
		}
		public class TXTsign : GTXT {
			public TXTsign()
			{
			}
			/// <summary>
			/// login and giftnum are sbyte, so neither can exceed 127; giftid is a full int.
			/// </summary>
			public sbyte  login  { get ; set ; }
			public int  giftid  { get ; set ; }
			public sbyte  giftnum  { get ; set ; }
		}
		public class TXTevolve : GTXT {
			public TXTevolve()
			{
			}
			public int  id  { get ; set ; }
			/// <summary>
			/// next_id has the same int type as id, so one row's next_id can be compared directly
			/// with another row's id.
			/// </summary>
			public int  next_id  { get ; set ; }
			/// <summary>
			/// Five item/count pairs with short counts; any pair a row leaves unassigned keeps 0
			/// for both id and count.
			/// </summary>
			public int  item_1  { get ; set ; }
			public short  item_1_num  { get ; set ; }
			public int  item_2  { get ; set ; }
			public short  item_2_num  { get ; set ; }
			public int  item_3  { get ; set ; }
			public short  item_3_num  { get ; set ; }
			public int  item_4  { get ; set ; }
			public short  item_4_num  { get ; set ; }
			public int  item_5  { get ; set ; }
			public short  item_5_num  { get ; set ; }
			/// <summary>
			/// level is a short and consume_gold an int, so the gold cost is not bounded by the
			/// narrower count widths.
			/// </summary>
			public short  level  { get ; set ; }
			public int  consume_gold  { get ; set ; }
		}
		public class TXTangle : GTXT {
			public TXTangle()
			{
			}
			public short  id  { get ; set ; }
			/// <summary>
			/// Both id and angle are short, so angle can range from -32768 to 32767 with no
			/// wrapping into any interval applied here.
			/// </summary>
			public short  angle  { get ; set ; }
		}
		public class TXTtips : GTXT {
			public TXTtips()
			{
			}
			/// <summary>
			/// id is an sbyte, so at most 127 positive tip ids fit.
			/// </summary>
			public sbyte  id  { get ; set ; }
			public string  pic  { get ; set ; }
			public string  name  { get ; set ; }
			public string  description  { get ; set ; }
		}
		public class TXTeventmanager : GTXT {
			public TXTeventmanager()
			{
			}
			public int  event_type  { get ; set ; }
			/// <summary>
			/// Start and end times are held as strings, not DateTime; this class does no parsing or
			/// range checking.
			/// </summary>
			public string  event_start_time  { get ; set ; }
			public string  event_end_time  { get ; set ; }
		}
		public class TXTcollectionrank : GTXT {
			public TXTcollectionrank()
			{
			}
			/// <summary>
			/// The gold, gem, character and five reward_item pairs are all int, the same reward
			/// layout used by the next four classes; only the leading columns differ:
			/// rank_min/rank_max here, need_item_id/need_item_num, cost_gem or need_gem_pay there.
			/// </summary>
			public int  rank_min  { get ; set ; }
			public int  rank_max  { get ; set ; }
			public int  reward_gold  { get ; set ; }
			public int  reward_gem  { get ; set ; }
			public int  reward_gem_pay  { get ; set ; }
			public int  reward_character  { get ; set ; }
			public int  reward_character_num  { get ; set ; }
			public int  reward_item_1  { get ; set ; }
			public int  reward_item_1_num  { get ; set ; }
			public int  reward_item_2  { get ; set ; }
			public int  reward_item_2_num  { get ; set ; }
			public int  reward_item_3  { get ; set ; }
			public int  reward_item_3_num  { get ; set ; }
			public int  reward_item_4  { get ; set ; }
			public int  reward_item_4_num  { get ; set ; }
			public int  reward_item_5  { get ; set ; }
			public int  reward_item_5_num  { get ; set ; }
		}
		/// <summary>
		/// Declares exactly the same properties, in the same order and with the same types, as
		/// TXTcollectionpersonal, yet the two are unrelated classes, so an instance of one cannot
		/// be assigned to a variable of the other.
		/// </summary>
		public class TXTcollectionall : GTXT {
			public TXTcollectionall()
			{
			}
			public int  id  { get ; set ; }
			public int  need_item_id  { get ; set ; }
			public int  need_item_num  { get ; set ; }
			public int  reward_gold  { get ; set ; }
			public int  reward_gem  { get ; set ; }
			public int  reward_gem_pay  { get ; set ; }
			public int  reward_character  { get ; set ; }
			public int  reward_character_num  { get ; set ; }
			public int  reward_item_1  { get ; set ; }
			public int  reward_item_1_num  { get ; set ; }
			public int  reward_item_2  { get ; set ; }
			public int  reward_item_2_num  { get ; set ; }
			public int  reward_item_3  { get ; set ; }
			public int  reward_item_3_num  { get ; set ; }
			public int  reward_item_4  { get ; set ; }
			public int  reward_item_4_num  { get ; set ; }
			public int  reward_item_5  { get ; set ; }
			public int  reward_item_5_num  { get ; set ; }
		}
		public class TXTcollectionpersonal : GTXT {
			public TXTcollectionpersonal()
			{
			}
			public int  id  { get ; set ; }
			public int  need_item_id  { get ; set ; }
			public int  need_item_num  { get ; set ; }
			public int  reward_gold  { get ; set ; }
			public int  reward_gem  { get ; set ; }
			public int  reward_gem_pay  { get ; set ; }
			public int  reward_character  { get ; set ; }
			public int  reward_character_num  { get ; set ; }
			public int  reward_item_1  { get ; set ; }
			public int  reward_item_1_num  { get ; set ; }
			public int  reward_item_2  { get ; set ; }
			public int  reward_item_2_num  { get ; set ; }
			public int  reward_item_3  { get ; set ; }
			public int  reward_item_3_num  { get ; set ; }
			public int  reward_item_4  { get ; set ; }
			public int  reward_item_4_num  { get ; set ; }
			public int  reward_item_5  { get ; set ; }
			public int  reward_item_5_num  { get ; set ; }
		}
		public class TXTcumulativecost : GTXT {
			public TXTcumulativecost()
			{
			}
			public int  id  { get ; set ; }
			/// <summary>
			/// cost_gem takes the place that need_item_id and need_item_num hold in the collection
			/// rows.
			/// </summary>
			public int  cost_gem  { get ; set ; }
			public int  reward_gold  { get ; set ; }
			public int  reward_gem  { get ; set ; }
			public int  reward_gem_pay  { get ; set ; }
			public int  reward_character  { get ; set ; }
			public int  reward_character_num  { get ; set ; }
			public int  reward_item_1  { get ; set ; }
			public int  reward_item_1_num  { get ; set ; }
			public int  reward_item_2  { get ; set ; }
			public int  reward_item_2_num  { get ; set ; }
			public int  reward_item_3  { get ; set ; }
			public int  reward_item_3_num  { get ; set ; }
			public int  reward_item_4  { get ; set ; }
			public int  reward_item_4_num  { get ; set ; }
			public int  reward_item_5  { get ; set ; }
			public int  reward_item_5_num  { get ; set ; }
		}
		public class TXTcumulativepurchase : GTXT {
			public TXTcumulativepurchase()
			{
			}
			public int  id  { get ; set ; }
			/// <summary>
			/// need_gem_pay takes the place of cost_gem; every other column matches
			/// TXTcumulativecost.
			/// </summary>
			public int  need_gem_pay  { get ; set ; }
			public int  reward_gold  { get ; set ; }
			public int  reward_gem  { get ; set ; }
			public int  reward_gem_pay  { get ; set ; }
			public int  reward_character  { get ; set ; }
			public int  reward_character_num  { get ; set ; }
			public int  reward_item_1  { get ; set ; }
			public int  reward_item_1_num  { get ; set ; }
			public int  reward_item_2  { get ; set ; }
			public int  reward_item_2_num  { get ; set ; }
			public int  reward_item_3  { get ; set ; }
			public int  reward_item_3_num  { get ; set ; }
			public int  reward_item_4  { get ; set ; }
			public int  reward_item_4_num  { get ; set ; }
			public int  reward_item_5  { get ; set ; }
			public int  reward_item_5_num  { get ; set ; }
		}
		public class TXTgrowth : GTXT {
			public TXTgrowth()
			{
			}
			/// <summary>
			/// level is an int, but the three item counts are sbyte, so each count is capped at
			/// 127.
			/// </summary>
			public int  level  { get ; set ; }
			public int  gem  { get ; set ; }
			public int  money  { get ; set ; }
			public int  item1  { get ; set ; }
			public sbyte  item_num1  { get ; set ; }
			public int  item2  { get ; set ; }
			public sbyte  item_num2  { get ; set ; }
			public int  item3  { get ; set ; }
			public sbyte  item_num3  { get ; set ; }
			public string  title  { get ; set ; }
			public string  desc  { get ; set ; }
		}
		public class TXTgift : GTXT {
			public TXTgift()
			{
			}
			public int  gift_id  { get ; set ; }
			public string  name  { get ; set ; }
			public string  description  { get ; set ; }
			public sbyte  type  { get ; set ; }
			/// <summary>
			/// items is a single string rather than item/count pairs like most reward rows in this
			/// file; nothing here splits or validates it.
			/// </summary>
			public string  items  { get ; set ; }
			public int  gem  { get ; set ; }
			public int  gold  { get ; set ; }
			public short  energy  { get ; set ; }
			public string  icon  { get ; set ; }
			/// <summary>
			/// icon_layout is an sbyte here but a bool in TXTitem, so the same name carries more
			/// than two values only in this class.
			/// </summary>
			public sbyte  icon_layout  { get ; set ; }
			public int  rare  { get ; set ; }
			public int  item_type  { get ; set ; }
		}
		public class TXT7days : GTXT {
			public TXT7days()
			{
			}
			/// <summary>
			/// id is an sbyte, as are character_num and the three item counts, each capped at 127.
			/// </summary>
			public sbyte  id  { get ; set ; }
			public int  gem  { get ; set ; }
			public int  money  { get ; set ; }
			public int  iron  { get ; set ; }
			public int  character  { get ; set ; }
			public sbyte  character_num  { get ; set ; }
			public int  item1  { get ; set ; }
			public sbyte  item_num1  { get ; set ; }
			public int  item2  { get ; set ; }
			public sbyte  item_num2  { get ; set ; }
			public int  item3  { get ; set ; }
			public sbyte  item_num3  { get ; set ; }
			public string  icon  { get ; set ; }
		}
		public class TXTmarketmanager : GTXT {
			public TXTmarketmanager()
			{
			}
			public int  id  { get ; set ; }
			public sbyte  market_type  { get ; set ; }
			/// <summary>
			/// unlock_level is a short, while open_time and close_time stay as unparsed strings.
			/// </summary>
			public short  unlock_level  { get ; set ; }
			public string  open_time  { get ; set ; }
			public string  close_time  { get ; set ; }
			public string  market_name  { get ; set ; }
			public string  pic_url  { get ; set ; }
		}
		public class TXTcollectionmarket : GTXT {
			public TXTcollectionmarket()
			{
			}
			public int  id  { get ; set ; }
			public int  item_id  { get ; set ; }
			/// <summary>
			/// need_item and need_item_num are both int, so neither the required item id nor its
			/// count is narrowed.
			/// </summary>
			public int  need_item  { get ; set ; }
			public int  need_item_num  { get ; set ; }
		}
		public class TXTenergymarket : GTXT {
			public TXTenergymarket()
			{
			}
			public short  id  { get ; set ; }
			public int  item_id  { get ; set ; }
			public short  limit  { get ; set ; }
			/// <summary>
			/// price and both discount prices are short, so none can exceed 32767; the limit and
			/// discount windows are strings with no parsing here.
			/// </summary>
			public short  price  { get ; set ; }
			public string  limit_start  { get ; set ; }
			public string  limit_end  { get ; set ; }
			public short  daily_first_discount_price  { get ; set ; }
			public string  limited_time_first_discount_start  { get ; set ; }
			public string  limited_time_first_discount_end  { get ; set ; }
			public short  limited_time_first_discount_price  { get ; set ; }
		}
		public class TXTeventmarket : GTXT {
			public TXTeventmarket()
			{
			}
			public int  id  { get ; set ; }
			public short  event_id  { get ; set ; }
			public short  list_id  { get ; set ; }
			public int  item_id  { get ; set ; }
			public int  gift_id  { get ; set ; }
			/// <summary>
			/// amount is a short but amount_limit_time is an int, and gold, gem and gem_pay are
			/// three separate int price columns.
			/// </summary>
			public short  amount  { get ; set ; }
			public int  amount_limit_time  { get ; set ; }
			public int  gold  { get ; set ; }
			public int  gem  { get ; set ; }
			public int  gem_pay  { get ; set ; }
		}
		/// <summary>
		/// Adds nothing to TXTitem, so an instance carries exactly the TXTitem and TXTbaseitem
		/// properties and can be passed wherever a TXTitem is expected.
		/// </summary>
		public class TXTeventitem : TXTitem {
			public TXTeventitem()
			{
			}
		}
		public class TXTiap_event : GTXT {
			public TXTiap_event()
			{
			}
			public short  event_id  { get ; set ; }
			public short  iap_id  { get ; set ; }
			public string  event_desc  { get ; set ; }
			/// <summary>
			/// event_times is a short; event_start and event_end are strings that this class does
			/// not interpret.
			/// </summary>
			public short  event_times  { get ; set ; }
			public string  event_start  { get ; set ; }
			public string  event_end  { get ; set ; }
			/// <summary>
			/// extra_gem_pay and extra_gem are separate int columns, matching the gem and gem_pay
			/// split used by the reward rows above.
			/// </summary>
			public int  extra_gem_pay  { get ; set ; }
			public int  extra_gem  { get ; set ; }
		}
		public class TXTarenamarket : GTXT {
			public TXTarenamarket()
			{
			}
			public short  id  { get ; set ; }
			public int  item_id  { get ; set ; }
			/// <summary>
			/// item_num_min and item_num_max are short; nothing here checks that the minimum does
			/// not exceed the maximum.
			/// </summary>
			public short  item_num_min  { get ; set ; }
			public short  item_num_max  { get ; set ; }
			public int  price  { get ; set ; }
			public short  open_lv  { get ; set ; }
		}
		public class TXTdungeonshop : GTXT {
			public TXTdungeonshop()
			{
			}
			public int  id  { get ; set ; }
			public sbyte  item_type  { get ; set ; }
			public int  item_id  { get ; set ; }
			/// <summary>
			/// The min/max counts are sbyte, so a dungeon shop slot can describe at most 127 items,
			/// while price is a full int.
			/// </summary>
			public sbyte  item_num_min  { get ; set ; }
			public sbyte  item_num_max  { get ; set ; }
			public int  price  { get ; set ; }
		}
		/// <summary>
		/// Declares only an empty constructor, so it carries nothing beyond what GTXT provides.
		/// </summary>
		public class TXTcharacter_handbook : GTXT {
			public TXTcharacter_handbook()
			{
			}
		}
		public class TXTskill_camera : GTXT {
			public TXTskill_camera()
			{
			}
			public int  skill_id  { get ; set ; }
			public int  seq  { get ; set ; }
			/// <summary>
			/// camera_id is an int while camera_id_e is a string, so the two are read through
			/// different types.
			/// </summary>
			public int  camera_id  { get ; set ; }
			public string  camera_id_e  { get ; set ; }
			public float  delay  { get ; set ; }
			public int  position  { get ; set ; }
			public int  focus  { get ; set ; }
			/// <summary>
			/// x, y and z are floats, as are delay and shock; every other column after skill_id is
			/// an int.
			/// </summary>
			public float  x  { get ; set ; }
			public float  y  { get ; set ; }
			public float  z  { get ; set ; }
			public int  caster  { get ; set ; }
			public int  receiver  { get ; set ; }
			public int  speedline  { get ; set ; }
			public float  shock  { get ; set ; }
			public int  background  { get ; set ; }
		}
		/// <summary>
		/// TXTsheet1, TXTposition, TXTfinalskill and TXTspeedline each declare only an empty
		/// constructor, so none carries anything beyond what GTXT provides.
		/// </summary>
		public class TXTsheet1 : GTXT {
			public TXTsheet1()
			{
			}
		}
		public class TXTposition : GTXT {
			public TXTposition()
			{
			}
		}
		public class TXTfinalskill : GTXT {
			public TXTfinalskill()
			{
			}
		}
		public class TXTspeedline : GTXT {
			public TXTspeedline()
			{
			}
		}
		public class TXTmysterymarket : GTXT {
			public TXTmysterymarket()
			{
			}
			public int  id  { get ; set ; }
			public int  item_id  { get ; set ; }
			public short  item_num  { get ; set ; }
			/// <summary>
			/// currency_type is an sbyte, the same type TXTitemmarket uses for its currency_type.
			/// </summary>
			public sbyte  currency_type  { get ; set ; }
		}
		public class TXTitemmarket : GTXT {
			public TXTitemmarket()
			{
			}
			public int  id  { get ; set ; }
			public int  item_id  { get ; set ; }
			public sbyte  item_type  { get ; set ; }
			/// <summary>
			/// Both item_num_min and item_num_max are sbyte, capped at 127.
			/// </summary>
			public sbyte  item_num_min  { get ; set ; }
			public sbyte  item_num_max  { get ; set ; }
			public sbyte  currency_type  { get ; set ; }
		}
		public class TXTfiendmarket : GTXT {
			public TXTfiendmarket()
			{
			}
			public short  id  { get ; set ; }
			public string  fiendchest_name  { get ; set ; }
			/// <summary>
			/// Two need_item/count pairs, both int; equip_group is a string with no parsing here.
			/// </summary>
			public int  need_item_1  { get ; set ; }
			public int  need_item_1_num  { get ; set ; }
			public int  need_item_2  { get ; set ; }
			public int  need_item_2_num  { get ; set ; }
			public string  equip_group  { get ; set ; }
		}
		public class TXTskill_list : GTXT {
			public TXTskill_list()
			{
			}
			/// <summary>
			/// id is a string, unlike the numeric ids elsewhere, and TXTskill_camera.skill_id is an
			/// int, so relating rows of the two classes needs a conversion.
			/// </summary>
			public string  id  { get ; set ; }
			public string  effect  { get ; set ; }
			public string  effect_rec  { get ; set ; }
			/// <summary>
			/// e_delay and s_delay are floats, each paired with the string effect or sound column
			/// before it.
			/// </summary>
			public float  e_delay  { get ; set ; }
			public string  sound  { get ; set ; }
			public float  s_delay  { get ; set ; }
			public int  hitted  { get ; set ; }
			public string  bip  { get ; set ; }
			public string  effect_mode  { get ; set ; }
		}
		public class TXTname_dictionary : GTXT {
			public TXTname_dictionary()
			{
			}
			public string  word  { get ; set ; }
			/// <summary>
			/// type is an sbyte, so a word can be tagged with at most 127 positive type codes.
			/// </summary>
			public sbyte  type  { get ; set ; }
		}
		public class TXTscreening : GTXT {
			public TXTscreening()
			{
			}
			/// <summary>
			/// Holds just one string column besides whatever GTXT provides.
			/// </summary>
			public string  word  { get ; set ; }
		}
		public class TXTstory : GTXT {
			public TXTstory()
			{
			}
			public int  stager  { get ; set ; }
			public short  wave  { get ; set ; }
			public short  position  { get ; set ; }
			public int  serial  { get ; set ; }
			/// <summary>
			/// The left, middle and right roles are three short columns rather than an array, so
			/// code has to read each by name.
			/// </summary>
			public short  l_role  { get ; set ; }
			public short  m_role  { get ; set ; }
			public short  r_role  { get ; set ; }
			/// <summary>
			/// face is a bool, so it can only be on or off, while lr beside it is an sbyte with a
			/// wider range.
			/// </summary>
			public bool  face  { get ; set ; }
			public sbyte  lr  { get ; set ; }
			public string  text  { get ; set ; }
			public short  enter  { get ; set ; }
			public string  background  { get ; set ; }
			public string  fadein  { get ; set ; }
			public string  fadeout  { get ; set ; }
			public sbyte  bwout  { get ; set ; }
			public sbyte  bwover  { get ; set ; }
			public float  delay  { get ; set ; }
			public string  npc_voice  { get ; set ; }
			public string  sound_effect  { get ; set ; }
			public string  bgm  { get ; set ; }
		}
		/// <summary>
		/// Extends TXTbaseitem and is itself the base of TXTeventitem, so adding a property here
		/// also adds it to every TXTeventitem.
		/// </summary>
		public class TXTitem : TXTbaseitem {
			public TXTitem()
			{
			}
			/// <summary>
			/// icon_layout is a bool here, unlike the sbyte of the same name in TXTgift.
			/// </summary>
			public bool  icon_layout  { get ; set ; }
			public int  character_exp  { get ; set ; }
			public sbyte  skill_point_type  { get ; set ; }
			public short  skill_point  { get ; set ; }
			public sbyte  use_effect  { get ; set ; }
			/// <summary>
			/// value_a, value_b and value_c are generic int slots; this class gives them no meaning
			/// beyond their type.
			/// </summary>
			public int  value_a  { get ; set ; }
			public int  value_b  { get ; set ; }
			public int  value_c  { get ; set ; }
			public int  enc_hp  { get ; set ; }
			public int  enc_str  { get ; set ; }
			public int  enc_def  { get ; set ; }
			public int  enc_int  { get ; set ; }
			public int  enc_res  { get ; set ; }
		}
		public class TXTequipment : TXTbaseitem {
			public TXTequipment()
			{
			}
			public sbyte  limit  { get ; set ; }
			public int  limit_value  { get ; set ; }
			public sbyte  cost  { get ; set ; }
			public sbyte  equip_quality  { get ; set ; }
			public sbyte  equip_max_upgrade  { get ; set ; }
			/// <summary>
			/// The base-value min and max are short; nothing here checks that min does not exceed
			/// max.
			/// </summary>
			public short  secondary_attribute_base_value_min  { get ; set ; }
			public short  secondary_attribute_base_value_max  { get ; set ; }
			public int  hp  { get ; set ; }
			public int  str  { get ; set ; }
			/// <summary>
			/// A property cannot be named int in C# without the @ prefix, so this column is spelled
			/// inte.
			/// </summary>
			public int  inte  { get ; set ; }
			public int  def  { get ; set ; }
			public int  res  { get ; set ; }
			public int  spd  { get ; set ; }
			/// <summary>
			/// specific_secondary_attribute_id is a short, while
			/// TXTsecondary_attribute.secondary_attribute_id is an sbyte, so comparing them widens
			/// the sbyte side.
			/// </summary>
			public short  specific_secondary_attribute_id  { get ; set ; }
			public short  specific_secondary_attribute_value_min  { get ; set ; }
			public short  specific_secondary_attribute_value_max  { get ; set ; }
			public int  skill_1  { get ; set ; }
			public int  skill_2  { get ; set ; }
			public sbyte  suit  { get ; set ; }
		}
		public class TXTcustomized_equip_sec_attr_lib : GTXT {
			public TXTcustomized_equip_sec_attr_lib()
			{
			}
			public int  item_id  { get ; set ; }
			/// <summary>
			/// The three attribute slots are sbyte, the same type as
			/// TXTsecondary_attribute.secondary_attribute_id.
			/// </summary>
			public sbyte  secondary_attribute_1  { get ; set ; }
			public sbyte  secondary_attribute_2  { get ; set ; }
			public sbyte  secondary_attribute_3  { get ; set ; }
		}
		public class TXTequipment_upgrade_exp : GTXT {
			public TXTequipment_upgrade_exp()
			{
			}
			public sbyte  level  { get ; set ; }
			/// <summary>
			/// Five rarity columns, each a short capped at 32767, rather than one indexed
			/// collection.
			/// </summary>
			public short  rare_1_exp  { get ; set ; }
			public short  rare_2_exp  { get ; set ; }
			public short  rare_3_exp  { get ; set ; }
			public short  rare_4_exp  { get ; set ; }
			public short  rare_5_exp  { get ; set ; }
			/// <summary>
			/// secondary_attribute is a bool, so each level row either has the flag set or not.
			/// </summary>
			public bool  secondary_attribute  { get ; set ; }
		}
		public class TXTequipment_upgrade : GTXT {
			public TXTequipment_upgrade()
			{
			}
			/// <summary>
			/// rare and all 25 level scales are sbyte, so no scale can exceed 127; reading level n
			/// means picking the property lvn_scale by name, as there is no indexer.
			/// </summary>
			public sbyte  rare  { get ; set ; }
			public sbyte  lv1_scale  { get ; set ; }
			public sbyte  lv2_scale  { get ; set ; }
			public sbyte  lv3_scale  { get ; set ; }
			public sbyte  lv4_scale  { get ; set ; }
			public sbyte  lv5_scale  { get ; set ; }
			public sbyte  lv6_scale  { get ; set ; }
			public sbyte  lv7_scale  { get ; set ; }
			public sbyte  lv8_scale  { get ; set ; }
			public sbyte  lv9_scale  { get ; set ; }
			public sbyte  lv10_scale  { get ; set ; }
			public sbyte  lv11_scale  { get ; set ; }
			public sbyte  lv12_scale  { get ; set ; }
			public sbyte  lv13_scale  { get ; set ; }
			public sbyte  lv14_scale  { get ; set ; }
			public sbyte  lv15_scale  { get ; set ; }
			public sbyte  lv16_scale  { get ; set ; }
			public sbyte  lv17_scale  { get ; set ; }
			public sbyte  lv18_scale  { get ; set ; }
			public sbyte  lv19_scale  { get ; set ; }
			public sbyte  lv20_scale  { get ; set ; }
			public sbyte  lv21_scale  { get ; set ; }
			public sbyte  lv22_scale  { get ; set ; }
			public sbyte  lv23_scale  { get ; set ; }
			public sbyte  lv24_scale  { get ; set ; }
			public sbyte  lv25_scale  { get ; set ; }
		}
		public class TXTsecondary_attribute : GTXT {
			public TXTsecondary_attribute()
			{
			}
			public sbyte  secondary_attribute_id  { get ; set ; }
			public string  secondary_attribute_name  { get ; set ; }
			/// <summary>
			/// scale is a short while buff_id is an int; formula and icon stay as unparsed strings.
			/// </summary>
			public short  scale  { get ; set ; }
			public int  buff_id  { get ; set ; }
			public sbyte  group  { get ; set ; }
			public sbyte  display_type  { get ; set ; }
			public string  formula  { get ; set ; }
			public string  icon  { get ; set ; }
		}
		/// <summary>
		/// Declares only an empty constructor, so it carries nothing beyond what GTXT provides.
		/// </summary>
		public class TXTsecondary_attribute_library : GTXT {
			public TXTsecondary_attribute_library()
			{
			}
		}
		public class TXTmakeup : GTXT {
			public TXTmakeup()
			{
			}
			public int  id  { get ; set ; }
			/// <summary>
			/// iron and need_gold are int, and the six material/quantity pairs are all int, so none
			/// of these counts is narrowed.
			/// </summary>
			public int  iron  { get ; set ; }
			public int  need_gold  { get ; set ; }
			public int  material_1  { get ; set ; }
			public int  material_1_quantity  { get ; set ; }
			public int  material_2  { get ; set ; }
			public int  material_2_quantity  { get ; set ; }
			public int  material_3  { get ; set ; }
			public int  material_3_quantity  { get ; set ; }
			public int  material_4  { get ; set ; }
			public int  material_4_quantity  { get ; set ; }
			public int  material_5  { get ; set ; }
			public int  material_5_quantity  { get ; set ; }
			public int  material_6  { get ; set ; }
			public int  material_6_quantity  { get ; set ; }
			/// <summary>
			/// player_lv is a short, unlike the int level in TXTgrowth.
			/// </summary>
			public short  player_lv  { get ; set ; }
		}
		/// <summary>
		/// TXTsuit and TXTscroll_lib below declare only an empty constructor and carry nothing
		/// beyond GTXT.
		/// </summary>
		public class TXTsuit : GTXT {
			public TXTsuit()
			{
			}
		}
		public class TXTscroll_lib : GTXT {
			public TXTscroll_lib()
			{
			}
		}
		public partial class TXTtournament : GTXT {
			/// <summary>
			/// TXTtournament is partial, so this explicit constructor is the only one any other
			/// part can rely on; declaring a second parameterless one elsewhere would not compile.
			/// </summary>
			public TXTtournament()
			{
			}
			public int  id  { get ; set ; }
			public sbyte  group  { get ; set ; }
			public string  name  { get ; set ; }
			/// <summary>
			/// score_min/score_max and rank_min/rank_max are two separate int ranges; nothing here
			/// checks that either minimum stays at or below its maximum.
			/// </summary>
			public int  score_min  { get ; set ; }
			public int  score_max  { get ; set ; }
			public int  rank_min  { get ; set ; }
			public int  rank_max  { get ; set ; }
			/// <summary>
			/// The weekly and season reset scores are separate ints, each a single value rather
			/// than a range.
			/// </summary>
			public int  weekly_reset_score  { get ; set ; }
			public int  season_reset_score  { get ; set ; }
			/// <summary>
			/// first, weekly and season rewards each come as a gem and arena score pair of ints.
			/// </summary>
			public int  first_gem  { get ; set ; }
			public int  first_arena_score  { get ; set ; }
			public int  weekly_gem  { get ; set ; }
			public int  weekly_arena_score  { get ; set ; }
			public int  season_gem  { get ; set ; }
			public int  season_arena_score  { get ; set ; }
			/// <summary>
			/// season_reward_item_1 has no count column in this part of the class.
			/// </summary>
			public int  season_reward_item_1  { get ; set ; }
		}
	}
}
