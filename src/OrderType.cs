using UnityEngine;

public enum OrderType
{
    /// <summary>
    /// Explicit values 0 to 3; Normal is the default.
    /// </summary>
    Normal = 0,
    Hitback = 1,
    Athena = 2,
    Boom = 3,
    /// <summary>
    /// The orders the game creates for a character's own action (player and AI orders) never set
    /// orderType, so they are Normal. GamePlayer treats that action as the Skill order, Skill gives
    /// mana for it as the NormalAttack order, and P1099 counters it as the Attack order: all three
    /// name that same regular action, while Hitback, Athena and Boom stay apart.
    /// </summary>
    Skill = Normal,
    NormalAttack = Normal,
    Attack = Normal
}
