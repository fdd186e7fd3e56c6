/*
 * One draw result: charData for a character, itemData for an item.
 */
using legend.battle.logic;
using g.formula;
using UnityEngine;
using Libra.Unity;

public class DrawCardData
{
    public CharacterData charData;
    public BaseTxtItemData itemData;
}
