namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///角色AI词库 エクセル名：AI マスターデータ
		///</summary>
		public class TXTai : GTXT
        {
            /// <summary>
            /// Takes no arguments and sets nothing. There are four skill weights, one per skill_1
            /// to skill_4 on the character row, and all start at 0. order is a string.
            /// </summary>
            public TXTai()
            {
            }
           
			///<summary>
			///AIID
			///</summary>
			public int ai_id { get; set; }
			///<summary>
			///AI类型（1：单攻）
			///</summary>
			public int ai_type { get; set; }
			///<summary>
			///技能A发动权重
			///</summary>
			public int skill1_weight { get; set; }
			///<summary>
			///技能B发动权重
			///</summary>
			public int skill2_weight { get; set; }
			///<summary>
			///技能C发动权重
			///</summary>
			public int skill3_weight { get; set; }
			///<summary>
			///技能4(mpcost回复)发动权重
			///</summary>
			public int skill4_weight { get; set; }
			///<summary>
			///行动优先顺序（特殊加成用A>B>C>D>E）
			///</summary>
			public string order { get; set; }

        }
    }
}
