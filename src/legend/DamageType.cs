namespace legend
{
    /// <summary>
    /// Values of ActionDebugInfo.damageType as Character sets them: 1 physical, 2 magic.
    /// </summary>
    public static class DamageType
    {
        public const int Physic = 1;
        public const int Magic = 2;
    }
}
