namespace legend.battle
{
	/// <summary>
	/// Battle kinds as the battle HUD names them, with the ConstantData.BT_* values BattleOriginalInfo carries:
	/// Main0 story level, DailyMain daily level, ArenaNormal/ArenaRank arena against NPC/player, ArenaWar/Multiple
	/// tournament against robot/player, Wave infinity, Tower dungeon, Guild dungeon activity, GuideLevel the demo
	/// battle, NormalLevel the story level from the smithy, TeachBattle1/2 the first two tutorial battles.
	/// </summary>
	public enum BattleTypeConstant
	{
		Main0 = ConstantData.BT_PlotlineBattle,
		DailyMain = ConstantData.BT_DailyBattle,
		ArenaNormal = ConstantData.BT_ArenaNPCBattle,
		ArenaRank = ConstantData.BT_ArenaPlayerBattle,
		ArenaWar = ConstantData.BT_TournamentNpcBattle,
		Multiple = ConstantData.BT_TournamentPlayerBattle,
		Wave = ConstantData.BT_InfinityBattle,
		Tower = ConstantData.BT_DungeonBattle,
		Guild = ConstantData.BT_DungeonActivityBattle,
		GuideLevel = ConstantData.BT_TeachDemo,
		NormalLevel = ConstantData.BT_PlotlineBattleFromSmithy,
		TeachBattle1 = ConstantData.BT_PlotlineTeachOne,
		TeachBattle2 = ConstantData.BT_PlotlineTeachTwo,
	}
}
