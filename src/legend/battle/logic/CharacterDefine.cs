namespace legend.battle.logic {
	
	/// <summary>
	/// Both enums here start at 1, so a zero value matches no member.
	/// </summary>
	public enum CharacterOwnership
	{
		Self = 1,	//自己
		Sixman = 2,	//六人队
		ArenaOpponent = 3,	//竞技场对手
		ArenaRepAtk = 4,	//竞技场进攻方代表
		ArenaRepDef = 5,	//竞技场防守方代表
		Friend = 6,	//朋友
		Enemy = 7,	//敌人
	}
	
	public enum CharacterTableType{
		Character = 1,
		Enemy = 2,
		Challenge = 3,
	}
}
