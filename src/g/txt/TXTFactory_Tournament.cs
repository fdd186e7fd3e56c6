namespace g.txt
{
	public abstract partial class TXTFactory
	{
		///<summary>
		///分组赛 エクセル名：TOURNAMENT マスターデータ
		///</summary>
		public partial class TXTtournament : GTXT
        {
           
			///<summary>
			///赛季1阶段1奖励数量
			///</summary>
			public int season_reward_item_1_num { get; set; }
			///<summary>
			///赛季1阶段2奖励
			///</summary>
			public int season_reward_item_2 { get; set; }
			///<summary>
			///赛季1阶段2奖励数量
			///</summary>
			public int season_reward_item_2_num { get; set; }

        }
    }
}
