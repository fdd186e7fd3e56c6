/*
 * Character list that Awake sets up for single selection with a CharFilter and a
 * VolunteerSetCharSort, and minGridCount of 30. Refresh loads the character list from game data
 * and redraws the icons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Libra.Unity.UI;
using legend;
using legend.battle.logic;

public class UIVolunteerCharacterList : UIBaseCharacterList
{
    public void Refresh() {
        SetData(GameData.GetInstance().GetCharacterList());
        RefreshIcons();
    }

    private void Awake() {
        InitSingleSelect(new CharFilter(), new VolunteerSetCharSort());
        minGridCount = 30;
    }
}
