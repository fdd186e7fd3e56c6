/// <summary>
/// Battle types of the battle-report scenes, which BattleReconnecter does not record, and the
/// level battle the test button starts. The report types are no battle this client starts
/// (none of ConstantData.BT_*), so every real battle is still recorded.
/// </summary>
public enum BattleTypeEnum
{
	BATTLE_TYPE_LEVEL = 1,
	BATTLE_TYPE_INVADE_PERSONAL = 90,
	BATTLE_TYPE_INVADE_PERSONAL_TEST = 91,
	BATTLE_TYPE_PVP = 92,
	BATTLE_TYPE_PVP_TEST = 93,
}
