using UnityEngine;

public enum OrderType
{
    /// <summary>
    /// Explicit values 0 to 3; Normal is the default.
    /// </summary>
    Normal = 0,
    Hitback = 1,
    Athena = 2,
    Boom = 3
}
