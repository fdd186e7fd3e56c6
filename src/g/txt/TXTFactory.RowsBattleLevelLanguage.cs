namespace g.txt
{
    /// <summary>
    /// 项目中用到的数据表
    /// 每个配置表都有自己的类
    /// 自动生成
    /// </summary>
    /// <remarks>
    /// 实体类型, 对应表格中的一行，实体类型的函数只用于获取字段数据,
    /// 例如：id,name,icon等，以及常量信息，
    /// 例如相关函数的系数值等，不要写对数据表项进行操作的函数,比如添加
    /// 删除修改等等。
    /// </remarks>
    public abstract partial class TXTFactory
    {
        /// <summary>
        /// 状态效果配置类
        /// </summary>
        public partial class TXTbuff_type : GTXT
        {
            /// <summary>
            /// 组Id（1~100和组Id2档之间执行与或的关系）
            /// </summary>
            public int buff_group1 { get; set; }

            /// <summary>
            /// 组Id（组Id2和组Id1档之间执行与或的关系）
            /// </summary>
            public int buff_group2 { get; set; }

            /// <summary>
            /// 属性增加or减少
            /// </summary>
            public int effect_type { get; set; }

            /// <summary>
            /// 是否可叠加
            /// </summary>
            public int overlay { get; set; }

            /// <summary>
            /// 是否自加
            /// </summary>
            public int self_grow { get; set; }

            /// <summary>
            /// 只起到比较作用保留小数点后3位
            /// </summary>
            public int compare { get; set; }

            /// <summary>
            /// 描述中gen的数值
            /// </summary>
            public string gen { get; set; }

            /// <summary>
            /// 描述中value的数值
            /// </summary>
            public string dis { get; set; }

            /// <summary>
            /// effect表中的attribute
            /// </summary>
            public string work { get; set; }
        }

        /// <summary>
        /// Declares no members of its own, so a row of this table carries only what GTXT provides.
        /// </summary>
        public class TXTtype : GTXT
        {
        }

        /// <summary>
        /// A row pairs an int id with one attrribute string; the string stays null for a row that
        /// never sets it.
        /// </summary>
        public class TXTattrribute : GTXT
        {
            /// <summary>
            /// Gets or sets the id.
            /// ID
            /// </summary>
            public int id { get; set; }

            /// <summary>
            /// Gets or sets the attrribute.
            /// 类型
            /// </summary>
            public string attrribute { get; set; }
        }

        /// <summary>
        /// A row pairs an int id with one target string; the string stays null for a row that never
        /// sets it.
        /// </summary>
        public class TXTtarget : GTXT
        {
            /// <summary>
            /// Gets or sets the id.
            /// ID
            /// </summary>
            public int id { get; set; }

            /// <summary>
            /// Gets or sets the target.
            /// 目标
            /// </summary>
            public string target { get; set; }
        }

        /// <summary>
        /// A row pairs an int id with one condition string; the string stays null for a row that
        /// never sets it.
        /// </summary>
        public class TXTcondition : GTXT
        {
            /// <summary>
            /// Gets or sets the id.
            /// ID
            /// </summary>
            public int id { get; set; }

            /// <summary>
            /// Gets or sets the condition.
            /// 条件
            /// </summary>
            public string condition { get; set; }
        }

        /// <summary>
        /// 玩家等级
        /// </summary>
        public class TXTlvup : GTXT
        {
            /// <summary>
            /// 等级
            /// </summary>
            public short lv { get; set; }

            /// <summary>
            /// SSR规定的经验值
            /// </summary>
            public int exp_0 { get; set; }

            /// <summary>
            /// SR规定的经验值
            /// </summary>
            public int exp_1 { get; set; }

            /// <summary>
            /// R规定的经验值
            /// </summary>
            public int exp_2 { get; set; }

            /// <summary>
            /// N规定的经验值
            /// </summary>
            public int exp_3 { get; set; }

            /// <summary>
            /// 史诗规定的经验值
            /// </summary>
            public int exp_4 { get; set; }

            /// <summary>
            /// 传奇规定的经验值
            /// </summary>
            public int exp_5 { get; set; }
        }

        /// <summary>
        /// 技能等级
        /// </summary>
        public class TXTskill_lvup : GTXT
        {
            /// <summary>
            /// 等级
            /// </summary>
            public sbyte skill_level { get; set; }

            /// <summary>
            /// 点数
            /// </summary>
            public short point { get; set; }
        }

        /// <summary>
        /// 强化值对应的金钱
        /// </summary>
        public class TXTenchantmoney : GTXT
        {
            /// <summary>
            /// 强化值下限
            /// </summary>
            public int enchant_min { get; set; }
            
            /// <summary>
            /// 强化值上限
            /// </summary>
            public int enchant_max { get; set; }
            
            /// <summary>
            /// 金钱
            /// </summary>
            public int money { get; set; }
        }

        /// <summary>
        /// 玩家等级
        /// </summary>
        public class TXTplayerexp : GTXT
        {
            /// <summary>
            /// 等级
            /// </summary>
            public short lv { get; set; }

            /// <summary>
            /// 经验值
            /// </summary>
            public int exp { get; set; }
            
            /// <summary>
            /// 回复体力
            /// </summary>
            public short energy_rev { get; set; }
        }

        /// <summary>
        /// 描述关系txt
        /// </summary>
        public class TXTlocalization : GTXT
        {
        }
        /// <summary>
        /// 中文描述关系txt
        /// </summary>
        public class TXTlanguage_cn : TXTbaselanguage
        {
        }

        /// <summary>
        /// 英文描述关系txt
        /// </summary>
        public class TXTlanguage_en : TXTbaselanguage
        {
        }

        /// <summary>
        /// 日文描述关系txt
        /// </summary>
        public class TXTlanguage_jp : TXTbaselanguage
        {
        }

        /// <summary>
        /// 描述关系txt
        /// </summary>
        public class TXTlocalization_login : GTXT
        {
        }

        /// <summary>
        /// Adds nothing to TXTloginLanguage, so any change to locid or value there reaches the cn,
        /// en and jp login tables at once.
        /// </summary>
        public class TXTlogin_language_cn : TXTloginLanguage
        {
            
        }
        /// <summary>
        /// Same shape as the cn login table: all members come from TXTloginLanguage.
        /// </summary>
        public class TXTlogin_language_en : TXTloginLanguage
        {
            
        }
        /// <summary>
        /// Same shape as the cn login table: all members come from TXTloginLanguage.
        /// </summary>
        public class TXTlogin_language_jp : TXTloginLanguage
        {
            
        }

        /// <summary>
        /// Declares no members of its own, so a row of this table carries only what GTXT provides.
        /// </summary>
        public class TXTbuff_trans : GTXT
        {
        }

        /// <summary>
        /// Base of TXTlanguage_cn, TXTlanguage_en and TXTlanguage_jp, which add nothing. A member
        /// added or renamed here changes all three language tables together.
        /// </summary>
        public class TXTbaselanguage : GTXT
        {
            /// <summary>
            /// Key of a text row. It stays null until set, so code reading it must allow for null.
            /// </summary>
            public string locid
            {
                get;
                set;
            }

            /// <summary>
            /// Text stored for locid in this table's language. It stays null until set.
            /// </summary>
            public string value
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Holds the same two members as TXTbaselanguage but does not derive from it. A login
        /// language row is therefore not a TXTbaselanguage, and a cast with as to that type gives
        /// null.
        /// </summary>
        public class TXTloginLanguage : GTXT
        {
            /// <summary>
            /// Key of a login text row. It stays null until set.
            /// </summary>
            public string locid
            {
                get;
                set;
            }

            /// <summary>
            /// Text stored for locid in this login table's language. It stays null until set.
            /// </summary>
            public string value
            {
                get;
                set;
            }
        }

        /// <summary>
        /// 物品表
        /// </summary>
        public class TXTbaseitem : GTXT
        {
            /// <summary>
            /// 物品id
            /// </summary>
            public int item_id { get; set; }

            /// <summary>
            /// 名字
            /// </summary>
            public string name { get; set; }

            /// <summary>
            /// 描述
            /// </summary>
            public string description { get; set; }

            /// <summary>
            /// icon
            /// </summary>
            public int icon {get;set;}

            /// <summary>
            /// 种类
            /// </summary>
            public sbyte type { get; set; }

            /// <summary>
            /// 堆叠数量
            /// </summary>
            public int max_stack { get; set; }

            /// <summary>
            /// 售价
            /// </summary>
            public int price { get; set; }

            /// <summary>
            /// 卖出金币
            /// </summary>
            public int sell_gold { get; set; }

            /// <summary>
            /// 卖出秘银
            /// </summary>
            public int sell_mithril { get; set; }

            /// <summary>
            /// 卖出代币
            /// </summary>
            public int sell_token { get; set; }

            /// <summary>
            /// 稀有度
            /// </summary>
            public sbyte rare { get; set; }

            /// <summary>
            /// 经验值
            /// </summary>
            public short exp { get;set; }

            /// <summary>
            /// 金币增加值
            /// </summary>
            public int effect_gold { get; set; }

            /// <summary>
            /// 查询数值1
            /// </summary>
            public short search_1 { get; set; }

            /// <summary>
            /// 查询数值2
            /// </summary>
            public short search_2 { get; set; }

            /// <summary>
            /// 查询数值3
            /// </summary>
            public short search_3 { get; set; }

            /// <summary>
            /// 查询数值4
            /// </summary>
            public short search_4 { get; set; }

            /// <summary>
            /// 查询数值5
            /// </summary>
            public short search_5 { get; set; }

            /// <summary>
            /// 查询数值6
            /// </summary>
            public short search_6 { get; set; }
        }
    }
}
