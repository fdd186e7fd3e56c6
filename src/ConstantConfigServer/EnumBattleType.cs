namespace ConstantConfigServer
{
    /// <summary>
    /// Battle types kept in BattleOriginalInfo.BattleType.
    /// </summary>
    public enum EnumBattleType
    {
        /// <summary>
        /// 主角剧情战; LogicFormationCompiled handles leaving it (BattleType 52) specially.
        /// </summary>
        MainCharacterBattle = 52,
    }
}
