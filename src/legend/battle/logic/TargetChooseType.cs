/*
 * Names target choice modes, mixing implicit and explicit numbers, so some integers in the range
 * have no member.
 */
namespace legend.battle.logic
{
    public enum TargetChooseType
    {
        None,
        EnemySingle,
        EnemyAnyColumn,
        EnemyAnyRow,
        EnemyFrontRow,
        EnemyBackRow,
        EnemyAll,
        AlliesSingle,
        AlliesAnyColumn,
        /// <summary>
        /// Set to 10 after AlliesAnyColumn = 8, so 9 has no member; AlliesAnyRow then becomes 11.
        /// </summary>
        AlliesBackRow = 10,
        AlliesAnyRow,
        AlliesAll,
        EnemyRandomSingle,
        /// <summary>
        /// Jumps to 15, leaving 14 unnamed, and EnemyRandomTwo becomes 16.
        /// </summary>
        EnemyRandomSingleInBackRow = 15,
        EnemyRandomTwo,
        EnemyAnyTwoInFrontRow = 19,
        Self = 22,
        /// <summary>
        /// This member is 23 and the next is set to 25, so 24 has no member.
        /// </summary>
        EnemySingleAnotherAttackLowestHPAfterKill,
        EnemyAnyOneInFrontRow = 25,
        EnemyAnyOneInBackRow,
        /// <summary>
        /// From this explicit 28 the rest count up to LeastHpTwoInFrontRow = 34.
        /// </summary>
        EnemyRandomThree = 28,
        AlliesSingleWithOutSelf,
        TheLowestHPAlly,
        EnemySelectOneRandomOne,
        AlliesSameRow,
        EnemyHpLowestTwo,
        LeastHpTwoInFrontRow
    }
}
