/*
 * Sets up the regular dungeon before its level loads. OnCreate mirrors the player's dungeon
 * characters, buffs and enemies into the BattleOriginalInfo singleton, maps each dungeon character
 * id to a PCharacter, marks the battle type as DUNGEON_BATTLE and copies the matching formation.
 * It then loads the level asset bundle. OnLevelLoadFinish builds the walk logic, wires its battle
 * callback, starts the dungeon music and opens help image 1. The flow matches the activity
 * controller but reads playerFight.dungeon instead of dungeonEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using g.utils;
using legend.battle.logic;

public class InDungeonController : ComLevelObj
{

    private LogicDungeonWalk logicDungeonWalk;

    // Use this for initialization
    override protected void OnCreate()
    {
        base.OnCreate();

		BattleOriginalInfo.GetInstance().DungeonCharacters = GameData.GetInstance().Player.playerFight.dungeon.dungeonCharacterList;
		BattleOriginalInfo.GetInstance().dungeonBuff = GameData.GetInstance().Player.playerFight.dungeon.dungeonBufList;
		BattleOriginalInfo.GetInstance().DungeonEnemies = GameData.GetInstance().Player.playerFight.dungeon.dungeonEnemyList;
		
		// Walked through Values(), and each id's GameData result is stored in that order.
		g.utils.HashSet<PDungeonCharacter> _list = GameData.GetInstance().Player.playerFight.dungeon.dungeonCharacterList;
		List<PCharacter> pats = new List<PCharacter>();
		foreach (PDungeonCharacter pdc in _list.Values())
		{
			pats.Add(GameData.GetInstance().GetCharacterByID(pdc.id));
		}
		BattleOriginalInfo.GetInstance().DungeonCharacterList = pats;
		BattleOriginalInfo.GetInstance().BattleType = (int)BattleType.DUNGEON_BATTLE;

		Debug.LogError(BattleOriginalInfo.GetInstance().BattleType.ToString());

		// Only the first formation with this ftype is copied into a fresh object; if none exists,
		// the earlier AttackerFormationList stays in place.
		foreach (PBattleFormation _formation in GameData.GetInstance().Player.playerFight.battleFormation)
		{
			if (_formation.ftype == 1) // 1是地下城的阵型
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

        LoadLevelByAssetbundle("Level_digong");

        
	}

	protected override void OnLevelLoadFinish()
    {
        base.OnLevelLoadFinish();

        logicDungeonWalk = new LogicDungeonWalk();
        logicDungeonWalk.onGotoBattleScene = DungeonGotoBattle;
        LegendRoot.GetInstance().ActiveObj(logicDungeonWalk);

        AudioManager.GetInstance().PlayMusic("Audio/BGM/Dungeon");
        LegendRoot.GetInstance().PopHelpWithImage(1);
    }

    /// <summary>
    /// Runs when the walk logic asks for a battle: it sets the attackers to the whole player
    /// roster, then switches to battle.
    /// </summary>
    void DungeonGotoBattle()
    {
        BattleOriginalInfo.GetInstance().AttackerCharacterList = GameData.GetInstance().Player.character;
        LegendRoot.GetInstance().GotoBattle();
    }
}
