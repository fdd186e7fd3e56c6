/*
 * Loads the summon level for the chosen draw type and, once loading finishes, activates the
 * matching screen logic and starts the draw music. Friendship and Gem each map to their own level
 * and logic; any other type loads no level here.
 */
using UnityEngine.Events;
using UnityEngine;
using Libra.Unity;
using legend.battle.logic;

public class LogicDrawCardSence : ComLevelObj
{
    DrawCardType m_DrawcardType;
    public LogicDrawCardSence(DrawCardType drawcardType)
    {
        m_DrawcardType = drawcardType;
    }
	protected override void OnCreate()
	{
        base.OnCreate();
        if (m_DrawcardType == DrawCardType.Friendship)
            LoadLevelByAssetbundle("Level_zhaohuan1_new");
		else if( m_DrawcardType == DrawCardType.Gem)
            LoadLevelByAssetbundle("Level_zhaohuan2_new");
	}

	protected override void OnLevelLoadFinish()
	{
		base.OnLevelLoadFinish();
        if (m_DrawcardType == DrawCardType.Friendship)
            LegendRoot.GetInstance().ActiveObj(new LogicDrawCardFriendshipPoint());
        else if (m_DrawcardType == DrawCardType.Gem)
            LegendRoot.GetInstance().ActiveObj(new LogicDrawCardCoin());
        AudioManager.GetInstance().PlayMusic("Audio/BGM/DrawCard");
	}
}
