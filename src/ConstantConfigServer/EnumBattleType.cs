namespace ConstantConfigServer
{
    /// <summary>
    /// Battle types kept in BattleOriginalInfo.BattleType.
    /// </summary>
    public enum EnumBattleType
    {
        /// <summary>
        /// A main-character level (levelsp): ConstantData.BT_MainCharacterBattle, the battle logic's BattleType.SP; the city
        /// reopens its levels after it.
        /// </summary>
        MainCharacterBattle = ConstantData.BT_MainCharacterBattle,
    }
}
