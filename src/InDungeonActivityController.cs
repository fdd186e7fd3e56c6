/*
 * Prepares shared battle state for a dungeon-activity run and loads its walking level. OnCreate
 * copies the player's dungeonEvent characters, buffs and enemies into the BattleOriginalInfo
 * singleton. It also resolves each dungeon character id to a PCharacter, sets the battle type,
 * copies the formation, and starts loading the level asset bundle. When loading finishes,
 * OnLevelLoadFinish creates the walk logic, hooks its battle callback and starts the music.
 */
using UnityEngine;
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using g.utils;
using legend.battle.logic;

public class InDungeonActivityController : ComLevelObj
{

    private LogicDungeonActivityWalk logicDungeonActivityWalk;

    // Use this for initialization
    override protected void OnCreate()
    {
        base.OnCreate();

		BattleOriginalInfo.GetInstance().DungeonCharacters = GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonCharacterList;
		BattleOriginalInfo.GetInstance().dungeonBuff = GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonBufList;
		BattleOriginalInfo.GetInstance().DungeonEnemies = GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonEnemyList;
		
		// pats follows the order of Values() on this HashSet, and each GetCharacterByID result is
		// added as returned.
		g.utils.HashSet<PDungeonCharacter> _list = GameData.GetInstance().Player.playerFight.dungeonEvent.dungeonCharacterList;
		List<PCharacter> pats = new List<PCharacter>();
		foreach (PDungeonCharacter pdc in _list.Values())
		{
			pats.Add(GameData.GetInstance().GetCharacterByID(pdc.id));
		}
		BattleOriginalInfo.GetInstance().DungeonCharacterList = pats;
		BattleOriginalInfo.GetInstance().BattleType = (int)BattleType.DUNGEON_ACTIVITY_BATTLE;

		Debug.LogError(BattleOriginalInfo.GetInstance().BattleType.ToString());

		// Copies field by field into a new PBattleFormation, so the stored formation object itself
		// is not shared. Only the first match is used; with no match, AttackerFormationList keeps
		// its earlier value.
		foreach (PBattleFormation _formation in GameData.GetInstance().Player.playerFight.battleFormation)
		{
			if (_formation.ftype == 1) // 1是眷族副本的阵型
			{
				Debug.Log("dungeonFormation id:" + _formation.id);
				BattleOriginalInfo.GetInstance().AttackerFormationList = new PBattleFormation();
				BattleOriginalInfo.GetInstance().AttackerFormationList.id = _formation.id;
				BattleOriginalInfo.GetInstance().AttackerFormationList.member0 = _formation.member0;
				BattleOriginalInfo.GetInstance().AttackerFormationList.member1 = _formation.member1;
				BattleOriginalInfo.GetInstance().AttackerFormationList.member2 = _formation.member2;
				BattleOriginalInfo.GetInstance().AttackerFormationList.member3 = _formation.member3;
				BattleOriginalInfo.GetInstance().AttackerFormationList.member4 = _formation.member4;
				BattleOriginalInfo.GetInstance().AttackerFormationList.member5 = _formation.member5;
				BattleOriginalInfo.GetInstance().AttackerFormationList.leader = _formation.leader;
				BattleOriginalInfo.GetInstance().AttackerFormationList.ftype = _formation.ftype;
				break;
			}
		}

        LoadLevelByAssetbundle("digong_block_run");

        
	}

	protected override void OnLevelLoadFinish()
    {
        base.OnLevelLoadFinish();

        logicDungeonActivityWalk = new LogicDungeonActivityWalk();
        // Battle requests from the walk logic are routed through DungeonGotoBattle.
        logicDungeonActivityWalk.onGotoBattleScene = DungeonGotoBattle;
        LegendRoot.GetInstance().ActiveObj(logicDungeonActivityWalk);

        AudioManager.GetInstance().PlayMusic("Audio/BGM/Dungeon");
    }

    /// <summary>
    /// AttackerCharacterList is filled here, at battle time, from the whole player roster rather
    /// than in OnCreate.
    /// </summary>
    void DungeonGotoBattle()
    {
        BattleOriginalInfo.GetInstance().AttackerCharacterList = GameData.GetInstance().Player.character;
        LegendRoot.GetInstance().GotoBattle();
    }
}
