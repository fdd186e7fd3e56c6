/// <summary>
/// Formation types (PBattleFormation.ftype) of the dungeon: 1 the dungeon's, 6 the event dungeon's.
/// </summary>
public enum FormationTypeDetail
{
	TYPE_1 = 1,
	TRAIN_1 = 6
}
