/*
 * Gives names to skill numbers, each set explicitly, so declaration order never decides a value
 * and Transformer = 74 can follow 130.
 */
namespace legend.battle.logic
{
    public enum SkillID
    {
        ZiegFeldAttack = 1,
        ZiegFeldDragonAttack = 2,
        ZiegFeldDragonBlood = 3,
        ZiegFeldDragonDodge = 4,
        TransformGod = 12,
        /// <summary>
        /// TransformGod is 12 and this member is 90012, so a check against one of them never
        /// matches the other.
        /// </summary>
        TransformGodLowLevel = 90012,
        GloryOfKnights = 16,
        SkeletonAttack = 26,
        SkeletonPosion = 27,
        DogBiteAttack = 40,
        DogBarking = 41,
        DogFire = 42,
        BrynhildrAttack = 43,
        BrynhildrBless = 44,
        BrynhildrSummonSpirit = 45,
        BrynhildrPunish = 46,
        DragonSwap = 47,
        DragonRocks = 48,
        DragonFinger = 49,
        ArtemisShoot = 50,
        ArtemisMoonLight = 51,
        ArtemisFlare = 52,
        ArtemisMoonPunish = 53,
        WaterArrow = 54,
        WaterMove = 55,
        WaterStream = 56,
        LifeWater = 57,
        Whip = 58,
        LightBall = 59,
        Exchange = 60,
        CallOfGodOfWar = 71,
        HellfireRain = 85,
        /// <summary>
        /// Exchange is 60 and Exchange1 is 130, so the two never compare equal.
        /// </summary>
        Exchange1 = 130,
        Transformer = 74,
        /// <summary>
        /// At -1, None is below every other member; casting an int that has no member here still
        /// gives a valid SkillID with no name.
        /// </summary>
        None = -1
    }
}
