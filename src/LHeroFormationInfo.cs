/// <summary>
/// Formation kinds by PBattleFormation.ftype, as UIArenaController compares them (3 is the arena
/// defence formation).
/// </summary>
public enum LHeroFormationInfo
{
    ARENA_FORMATION = 3,
}
