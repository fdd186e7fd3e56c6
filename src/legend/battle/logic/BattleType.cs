namespace legend.battle.logic
{
	/// <summary>
	/// Battle type ids (BattleOriginalInfo.BattleType, battleManagerData.BattleType), the values of
	/// ConstantData.BT_*: 1-4 story, daily, prop and activity levels; 11/12 arena against NPC and
	/// player; 21 infinity; 30/31 dungeon activity and dungeon; 32 main character levels; 41 story
	/// level from the smithy; 51 the demo duel; 52-54 the three tutorial battles; 60 challenge;
	/// 70 fiend; 71/72 tournament against robot and player.
	/// </summary>
	public static class BattleType
	{
		public const int LEVEL = 1;
		public const int DAILY = 2;
		public const int PROP = 3;
		public const int ACTIVITY = 4;
		public const int ARENA_PVP = 11;
		public const int ARENA_JJC = 12;
		public const int INFINITY = 21;
		public const int DUNGEON_EVENT = 30;
		public const int DUNGEON = 31;
		public const int SP = 32;
		public const int LEVEL_STORY = 41;
		public const int ARENADUEL = 51;
		public const int LEVEL_PLOT = 52;
		public const int LEVEL_2 = 53;
		public const int LEVEL_3 = 54;
		public const int CHALLENGE = 60;
		public const int FIEND = 70;
		public const int TOURNAMENT_ROBOT = 71;
		public const int TOURNAMENT = 72;

		public const int StartBattle = 1;
		public const int DailyBattle = 2;
		public const int PropBattle = 3;
		public const int ActivityBattle = 4;
		public const int KBattleSearchMaterial = 41;
		public const int DUNGEON_ACTIVITY_BATTLE = 30;
		public const int DUNGEON_BATTLE = 31;

		public const int BT_BATTLE = 1;
		public const int BT_DAILYLEVELTODAILYLEVEL = 2;
		public const int BT_PROPLEVELTOPROPLEVEL = 3;
		public const int BT_ACTIVITYLEVELTO = 4;
		public const int BT_FRIENGLYARENA = 21;
		public const int BT_DUNGEON_EVENT_BOSS = 30;
		public const int BT_DUNGEON_EVENT = 31;
		public const int BT_PARTYTEST = 32;
		public const int BT_PLOTLINETEACH1 = 52;
		public const int BT_PLOTLINETEACH2 = 53;
		public const int BT_PLOTLINETEACH3 = 54;
		public const int BT_FRIENGLYARENA_WATCH = 70;
	}
}
