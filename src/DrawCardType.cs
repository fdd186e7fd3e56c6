/*
 * Two card draw types: Gem is 0 and Friendship is 1.
 */
using UnityEngine;

public enum DrawCardType
{
    Gem = 0,
    Friendship = 1
}
