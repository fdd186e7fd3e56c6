/*
 * Tracks which tutorial steps are finished and in what order they run, and builds the mock players
 * that the tutorial stages show. BuildTutorial must run first. It copies the server player into
 * ServerPlayer, decodes its tutorial bits into k_TutorialFinishDic, arranges step ids by table
 * order in k_TutorialOrderList, and then has ResetTutorial queue the unfinished listed steps.
 * StartTutorial and FinishTutorial track the running step, and FinishTutorial re-encodes all
 * finished flags and sends them to the server. Most Build*Player methods chain: each starts from
 * an earlier stage's player and adds that stage's rewards, items or character changes.
 */
using System;
using System.Collections.Generic;
using Libra.Unity;
using UnityEngine;
using UnityEngine.UI;
using g;
using static g.txt.TXTFactory;
using com.tellaren.legend.net.protocol;
using UnityEngine.SceneManagement;
using DG.Tweening;
using legend.battle.logic;
using g.formula;
using legend;

public class TutorialManagerHelper
{
    /// <summary>
    /// Set by BuildTutorial. Every Build*Player method reads from it, directly or through the
    /// builder it chains on, so building depends on BuildTutorial having run.
    /// </summary>
    public static PPlayer ServerPlayer;
    public static int[] BattleTeachOneCharacter = new int[] { 45 };
    public static int BattleTeachOneLoot = 11203;
    public static int[] BattleTeachTwoCharacter = new int[] {154};
    public static int BattleTeachTwoLoot = 15001;
    public static int SmithyLoot = 3030;

    /// <summary>
    /// Keyed by tutorial id. BuildTutorial adds only ids whose table order is above 0, and
    /// FinishTutorial may add the id it finishes; an id missing here reads as unfinished in
    /// IsFinish.
    /// </summary>
    static Dictionary<int,bool> k_TutorialFinishDic = new Dictionary<int, bool> ();
    /// <summary>
    /// Holds tutorial ids in the sequence that BuildTutorial's order-based insertion produces;
    /// IsPreviousFinsh reads its first order-1 entries as the steps that come before a given one.
    /// </summary>
    static List<int> k_TutorialOrderList = new List<int> ();

    /// <summary>
    /// Only one step is tracked at a time, and FinishTutorial clears this flag whichever type it
    /// finishes.
    /// </summary>
    static bool k_IsRunningTutorial = false;
    
    /// <summary>
    /// Keeps the last started type after that step finishes, so GetCurrentTutorialType reports it
    /// until the next StartTutorial; before any start it holds DemoBattle.
    /// </summary>
    static TutorialType k_RunningTutorialType = TutorialType.DemoBattle;
    

    /// <summary>
    /// Applies the level 1 table's rewards to a mock player. The player gets play_exp starting from
    /// level 1 with 0 exp, and the level's money is added to goldCoin. character[0] gets the
    /// level's exp starting from level 1, with its table maxlv and exp_type passed in. Each CalLvUp
    /// returns the new level at [0] and the leftover exp at [1].
    /// </summary>
    public static void SetFinishTeachOnePlayer( PPlayer player )
    {
        int[] lvNExp = PlayerExpReader.GetInstance().CalLvUp( 1, 0, LevelReader.GetInstance().GetTable(1).play_exp );
        player.lv = (short)lvNExp[0];
        player.exp = lvNExp[1];
        player.goldCoin += LevelReader.GetInstance().GetTable(1).money;

        TXTcharacter character = CharacterReader.GetInstance().GetTable(player.character[0].characterId);
        int[] characterLvNExp = LVUPReader.GetInstance ().CalLvUp( 1, character.maxlv, 0, LevelReader.GetInstance().GetTable(1).exp, character.exp_type);
        player.character[0].lv = (short)characterLvNExp[0];
        player.character[0].exp = characterLvNExp[1];
    }

    /// <summary>
    /// Builds the player shown in the formation step from ServerPlayer: level 1, the formula's
    /// default gold, no game coins, three level-1 characters, no passed levels and a copy of the
    /// server's first formation.
    /// </summary>
    public static PPlayer BuildSetFormationPlayer()
    {
        PPlayer player = new PPlayer ();
        player.lv = 1;
        player.pid = ServerPlayer.pid;
        player.name = ServerPlayer.name;
        player.daily = ServerPlayer.daily;
        player.dailyTasks = ServerPlayer.dailyTasks;
        // Stored one below the server value; for example, server portrait 5 becomes 4.
        player.portrait =  (short)(ServerPlayer.portrait-1);
        player.goldCoin = GFormula.runIntFormula (ConstantData.Frm_Tutorial_Gold_Default);
        player.gameCoin = 0;


        
        Debug.Log("player.portrait "+player.portrait);

        // All three positions default to 0, and they stay 0 if no server character matches.
        int index = 0;
        int secondCharacter = 0;
        int thirdCharacter = 0;
        int characterCount = GFormula.runIntFormula(ConstantData.Frm_Init_Character_Num);
        // Scans every server character, and for each test the last matching position wins.
        // thirdCharacter takes the tutorial_gacha_chara1 position and secondCharacter the chara2
        // position, which is the reverse of BuildTeachOnePlayer. Both methods still add the chara2
        // character second and the chara1 character third.
        for( int i = 0; i < ServerPlayer.character.Count; i++ )
        {
            if(ServerPlayer.character[i].characterId == GFormula.runIntFormula("tutorial_gacha_chara1"))
            {
                thirdCharacter = i;
            }
            if(ServerPlayer.character[i].characterId == GFormula.runIntFormula("tutorial_gacha_chara2"))
            {
                secondCharacter = i;
            }
            // index takes the position of any server character whose id equals one of the first
            // characterCount values of the init-character formula.
            for( int j = 0; j < characterCount; j ++ )
            {
                if( ServerPlayer.character[i].characterId == GFormula.runIntFormula( ConstantData.Frm_Init_Character_Id, j ) )
                {
                    index = i;
                }    
            }
        }

        // Marks one bit in album from the list position, not the character id. Index 10 gives byte
        // (10-1)/8 = 1 and bit 9%8 = 1, so album is two bytes long with album[1] = 2.
        int charByteIndex = ((index-1) / 8);
        int charByteOffset = ((index-1) % 8);
        player.album = new sbyte[(int)charByteIndex + 1];
        player.album[charByteIndex] = (sbyte)(1 << charByteOffset);


        // The list is replaced, so the mock player holds exactly these three characters in this
        // order.
        player.character = new List<PCharacter>();
        PCharacter newCharacter = new PCharacter();
        newCharacter.id = ServerPlayer.character[index].id;
        // Uses the character id one below the server's, unlike the other two entries.
        newCharacter.characterId = ServerPlayer.character[index].characterId-1;
        newCharacter.lv = 1;
        newCharacter.plus = 0;
        newCharacter.skill1Lv = 1;
        newCharacter.skill2Lv = 1;
        newCharacter.skill3Lv = 1;
        newCharacter.skill4Lv = 1;
        player.character.Add( newCharacter );

        // The second entry comes from secondCharacter, the tutorial_gacha_chara2 character.
        PCharacter thirdNewCharacter = new PCharacter();
        thirdNewCharacter.id = ServerPlayer.character[secondCharacter].id;
        thirdNewCharacter.characterId = ServerPlayer.character[secondCharacter].characterId;
        thirdNewCharacter.lv = 1;
        thirdNewCharacter.plus = 0;
        thirdNewCharacter.skill1Lv = 1;
        thirdNewCharacter.skill2Lv = 1;
        thirdNewCharacter.skill3Lv = 1;
        thirdNewCharacter.skill4Lv = 1;
        player.character.Add( thirdNewCharacter );


        // The third entry is the tutorial_gacha_chara1 character at position thirdCharacter.
        PCharacter secondNewCharacter = new PCharacter();
        secondNewCharacter.id = ServerPlayer.character[thirdCharacter].id;
        secondNewCharacter.characterId = ServerPlayer.character[thirdCharacter].characterId;
        secondNewCharacter.lv = 1;
        secondNewCharacter.plus = 0;
        secondNewCharacter.skill1Lv = 1;
        secondNewCharacter.skill2Lv = 1;
        secondNewCharacter.skill3Lv = 1;
        secondNewCharacter.skill4Lv = 1;
        player.character.Add( secondNewCharacter );

        player.playerFight = new PPlayerFight ();
        
        // Starts with no passed levels, while the dungeon fields are taken from the server player
        // as they are.
        player.playerFight.levelsHistory = new Dictionary<int, PLevelPass > (  );

        player.playerFight.battleFormation = new List<PBattleFormation>();
        player.playerFight.dungeon = ServerPlayer.playerFight.dungeon;
        player.playerFight.dungeonEvent = ServerPlayer.playerFight.dungeonEvent;
        // Only the server's first formation is copied, field by field, so the server player must
        // have at least one formation.
        PBattleFormation battleFormation = new PBattleFormation();
        battleFormation.id = ServerPlayer.playerFight.battleFormation[0].id;
        battleFormation.member0 = ServerPlayer.playerFight.battleFormation[0].member0;
        battleFormation.member1 = ServerPlayer.playerFight.battleFormation[0].member1;
        battleFormation.member2 = ServerPlayer.playerFight.battleFormation[0].member2;
        battleFormation.member3 = ServerPlayer.playerFight.battleFormation[0].member3;
        battleFormation.member4 = ServerPlayer.playerFight.battleFormation[0].member4;
        battleFormation.member5 = ServerPlayer.playerFight.battleFormation[0].member5;

        battleFormation.leader = ServerPlayer.playerFight.battleFormation[0].leader;
        player.playerFight.battleFormation.Add( battleFormation );

        return player;
    }
    
    /// <summary>
    /// Builds the first teaching-battle player the same way as BuildSetFormationPlayer. It then
    /// puts the two gacha characters in formation slots 2 and 3 and gives one BattleTeachOneLoot
    /// item. Every later Build*Player method except BuildSmithyPlayer starts from this result.
    /// </summary>
    public static PPlayer BuildTeachOnePlayer()
    {
        PPlayer player = new PPlayer ();
        player.lv = 1;
        player.pid = ServerPlayer.pid;
        player.name = ServerPlayer.name;
        player.daily = ServerPlayer.daily;
        player.dailyTasks = ServerPlayer.dailyTasks;
        player.portrait =  (short)(ServerPlayer.portrait-1);
        player.goldCoin = GFormula.runIntFormula (ConstantData.Frm_Tutorial_Gold_Default);
        player.gameCoin = 0;



        
        Debug.Log("player.portrait "+player.portrait);

        int index = 0;
        int secondCharacter = 0;
        int thirdCharacter = 0;
        int characterCount = GFormula.runIntFormula(ConstantData.Frm_Init_Character_Num);
        // Here secondCharacter holds the tutorial_gacha_chara1 position and thirdCharacter the
        // chara2 position.
        for( int i = 0; i < ServerPlayer.character.Count; i++ )
        {
            if(ServerPlayer.character[i].characterId == GFormula.runIntFormula("tutorial_gacha_chara1"))
            {
                secondCharacter = i;
            }
            if(ServerPlayer.character[i].characterId == GFormula.runIntFormula("tutorial_gacha_chara2"))
            {
                thirdCharacter = i;
            }
            for( int j = 0; j < characterCount; j ++ )
            {
                if( ServerPlayer.character[i].characterId == GFormula.runIntFormula( ConstantData.Frm_Init_Character_Id, j ) )
                {
                    index = i;
                }    
            }
        }

        int charByteIndex = ((index-1) / 8);
        int charByteOffset = ((index-1) % 8);
        player.album = new sbyte[(int)charByteIndex + 1];
        player.album[charByteIndex] = (sbyte)(1 << charByteOffset);


        player.character = new List<PCharacter>();
        PCharacter newCharacter = new PCharacter();
        newCharacter.id = ServerPlayer.character[index].id;
        newCharacter.characterId = ServerPlayer.character[index].characterId-1;
        newCharacter.lv = 1;
        newCharacter.plus = 0;
        newCharacter.skill1Lv = 1;
        newCharacter.skill2Lv = 1;
        newCharacter.skill3Lv = 1;
        newCharacter.skill4Lv = 1;
        player.character.Add( newCharacter );

       // Added second: the tutorial_gacha_chara2 character, which also fills formation slot 2
       // below.
       PCharacter thirdNewCharacter = new PCharacter();
        thirdNewCharacter.id = ServerPlayer.character[thirdCharacter].id;
        thirdNewCharacter.characterId = ServerPlayer.character[thirdCharacter].characterId;
        thirdNewCharacter.lv = 1;
        thirdNewCharacter.plus = 0;
        thirdNewCharacter.skill1Lv = 1;
        thirdNewCharacter.skill2Lv = 1;
        thirdNewCharacter.skill3Lv = 1;
        thirdNewCharacter.skill4Lv = 1;
        player.character.Add( thirdNewCharacter );


        // Added third: the tutorial_gacha_chara1 character, which fills formation slot 3.
        PCharacter secondNewCharacter = new PCharacter();
        secondNewCharacter.id = ServerPlayer.character[secondCharacter].id;
        secondNewCharacter.characterId = ServerPlayer.character[secondCharacter].characterId;
        secondNewCharacter.lv = 1;
        secondNewCharacter.plus = 0;
        secondNewCharacter.skill1Lv = 1;
        secondNewCharacter.skill2Lv = 1;
        secondNewCharacter.skill3Lv = 1;
        secondNewCharacter.skill4Lv = 1;
        player.character.Add( secondNewCharacter );

        player.playerFight = new PPlayerFight ();
        
        player.playerFight.levelsHistory = new Dictionary<int, PLevelPass > (  );


        player.playerFight.battleFormation = new List<PBattleFormation>();
        player.playerFight.dungeon = ServerPlayer.playerFight.dungeon;
        player.playerFight.dungeonEvent = ServerPlayer.playerFight.dungeonEvent;
        PBattleFormation battleFormation = new PBattleFormation();
        battleFormation.id = ServerPlayer.playerFight.battleFormation[0].id;
        battleFormation.member0 = ServerPlayer.playerFight.battleFormation[0].member0;
        battleFormation.member1 = ServerPlayer.playerFight.battleFormation[0].member1;
        // Slots 2 and 3 take the gacha characters' server ids instead of the server formation's
        // members; the other slots and the leader are copied.
        battleFormation.member2 = thirdNewCharacter.id;
        battleFormation.member3 = secondNewCharacter.id;
        battleFormation.member4 = ServerPlayer.playerFight.battleFormation[0].member4;
        battleFormation.member5 = ServerPlayer.playerFight.battleFormation[0].member5;

        battleFormation.leader = ServerPlayer.playerFight.battleFormation[0].leader;
        player.playerFight.battleFormation.Add( battleFormation );


        // A new list holds only the loot item. Its id of -1 is the value BuildTeachTwoPlayer later
        // writes into the first character's equipment1.
        player.items = new List<PItem> ();
        PItem itemTmp = new PItem ();
        itemTmp.id = -1;
        itemTmp.itemId = BattleTeachOneLoot;
        itemTmp.num = 1;
        itemTmp.lv = 1;
        player.items.Add ( itemTmp );
        return player;
    }

    /// <summary>
    /// The stage after the first teaching battle: applies the level 1 rewards and also places
    /// character[1], the tutorial_gacha_chara2 character, in formation slot 5.
    /// </summary>
    public static PPlayer BuildEquipmentPlayer()
    {
        PPlayer player = BuildTeachOnePlayer ();

        SetFinishTeachOnePlayer( player );

        player.playerFight.battleFormation[0].member5 = player.character[1].id;


        return player;
    }


    /// <summary>
    /// Equips the first battle's loot. items[0] is the id -1 item added by BuildTeachOnePlayer, so
    /// equipment1 becomes -1.
    /// </summary>
    public static PPlayer BuildTeachTwoPlayer()
    {
        PPlayer player = BuildEquipmentPlayer ();
        player.character[0].equipment1 = player.items[0].id;
        return player;
    }

    /// <summary>
    /// Starts from BuildTeachOnePlayer plus the level 1 rewards, but without BuildEquipmentPlayer's
    /// slot 5 change. It then adds the four material stacks the evolve table lists for
    /// character[0], and one stack sized by the plus-card count.
    /// </summary>
    public static PPlayer BuildCharacterEDU1Player()
    {
        PPlayer player = BuildTeachOnePlayer ();

        SetFinishTeachOnePlayer( player );

        // Looked up by character[0]'s current id, which BuildTeachOnePlayer set one below the
        // server's.
        TXTevolve cost = EvolveReader.GetInstance().GetTable(player.character[0].characterId);
        PItem tempItem = new PItem ();
        // Fixed item ids 3 to 6 follow the loot item with id -1.
        tempItem.id = 3;
        tempItem.itemId = cost.item_1;
        tempItem.num = cost.item_1_num;
        player.items.Add(tempItem);

        tempItem = new PItem ();
        tempItem.id = 4;
        tempItem.itemId = cost.item_2;
        tempItem.num = cost.item_2_num;
        player.items.Add(tempItem);

        tempItem = new PItem ();
        tempItem.id = 5;
        tempItem.itemId = cost.item_3;
        tempItem.num = cost.item_3_num;
        player.items.Add(tempItem);
        
        tempItem = new PItem ();
        tempItem.id = 6;
        tempItem.itemId = cost.item_4;
        tempItem.num = cost.item_4_num;
        player.items.Add(tempItem);
        
        CharacterData character = new CharacterData(player.character[0], CharacterOwnership.Self);
        tempItem = new PItem ();
        tempItem.id = 7;
        // Item id comes from the character id by integer division: characterId 45 gives 18001 + 11
        // = 18012, and ids 44 to 47 all map to it.
        tempItem.itemId = 18001 + ( player.character[0].characterId / 4 );
        // The quantity is the plus-card count CharacterData computes for this character as owned
        // by the player.
        tempItem.num = (short)character.GetPlusCardCount();
        player.items.Add(tempItem);

        player.initCharacterId = ServerPlayer.initCharacterId;

        return player;
    }

    /// <summary>
    /// The stage after evolving: drops the last character, deducts its upgrade money and the evolve
    /// cost, and raises character[0]'s id by one.
    /// </summary>
    public static PPlayer BuildTeachThreePlayer()
    {
        PPlayer player = BuildCharacterEDU1Player ();

        // The last entry is the tutorial_gacha_chara1 character added third by
        // BuildTeachOnePlayer.
        int index = player.character.Count-1;


        // The upgrade money is read for that character before RemoveAt, while it is still in the
        // list.
        player.goldCoin -= CharacterData.CalUpgradeMoney( player.character[index] );
        player.character.RemoveAt( index );
        // The evolve cost is computed from the id before it is raised below; swapping the two
        // lines would charge the cost for the raised id.
        player.goldCoin -= CharacterData.CalEvolveCost ( (short)player.character[0].characterId );
        player.character[0].characterId = (short)player.character[0].characterId + 1;
        // Fixed level 20 and 0 exp, whatever the level-up in SetFinishTeachOnePlayer produced.
        player.character[0].lv = 20;
        player.character[0].exp = 0;
        
        return player;
    }

    /// <summary>
    /// Applies the level 3 table's rewards on top of BuildTeachThreePlayer: player exp and money,
    /// and the level's exp to both remaining characters from their current level and exp.
    /// </summary>
    public static PPlayer BuildCharacterEDU2Player()
    {
        PPlayer player = BuildTeachThreePlayer ();
        int[] playerNlv = PlayerExpReader.GetInstance().CalLvUp( player.lv, player.exp, LevelReader.GetInstance().GetTable(3).play_exp );
        player.lv = (short)playerNlv[0];
        player.exp = playerNlv[1];
        player.goldCoin += LevelReader.GetInstance().GetTable(3).money;
        // Looked up with the raised id set by BuildTeachThreePlayer, so maxlv and exp_type come
        // from that table row.
        TXTcharacter tempCharacter = CharacterReader.GetInstance().GetTable(player.character[0].characterId);
        int[] characterNlv = LVUPReader.GetInstance ().CalLvUp ( player.character[0].lv, tempCharacter.maxlv, player.character[0].exp, LevelReader.GetInstance().GetTable(3).exp, tempCharacter.exp_type);
        player.character[0].lv = (short)characterNlv[0];
        player.character[0].exp = characterNlv[1];
        tempCharacter = CharacterReader.GetInstance().GetTable(player.character[1].characterId);
        characterNlv = LVUPReader.GetInstance ().CalLvUp ( player.character[1].lv, tempCharacter.maxlv, player.character[1].exp, LevelReader.GetInstance().GetTable(3).exp, tempCharacter.exp_type);
        player.character[1].lv = (short)characterNlv[0];
        player.character[1].exp = characterNlv[1];

        PItem tempGem = new PItem ();
        tempGem.id = 2;
        tempGem.itemId = BattleTeachTwoLoot;
        tempGem.num = 1;
        player.items.Add ( tempGem );


        PItem temp = new PItem ();
        temp.id = 7;
        temp.itemId = 16001;
        // The stone count is what CalPlusStoneCost gives for character[0] at its current plus,
        // which nothing has changed since BuildTeachOnePlayer set it to 0.
        temp.num = (short)CharacterData.CalPlusStoneCost( player.character[0].characterId, player.character[0].plus );
        player.items.Add ( temp );

        return player;
    }

    /// <summary>
    /// Unlike the teaching stages, starts from a copy of the full server player and only adds the
    /// crafting materials for SmithyLoot.
    /// </summary>
    public static PPlayer BuildSmithyPlayer()
    {
        PPlayer player = new PPlayer ();
        player.copyfrom (ServerPlayer);

        if( player.items == null )
        {
            player.items = new List<PItem> ();    
        }
        // The cast assumes SmithyLoot creates equipment data. Each of its four material slots that
        // is set adds one stack of the needed amount.
        EquipmentData equipment = (EquipmentData)BaseTxtItemData.Create ( SmithyLoot, 1 );
        if( equipment.makeUpData.material1 != null )
        {
            // Item ids 0 to 3 follow the slot number, so an empty slot leaves a gap and does not
            // shift the later ids.
            PItem excrescenceItem = new PItem ();
            excrescenceItem.id = 0;
            excrescenceItem.itemId = equipment.makeUpData.material1.itemid;
            excrescenceItem.num = (short)equipment.makeUpData.material1Need;
            excrescenceItem.lv = 1;
            player.items.Add ( excrescenceItem );
        }
        if( equipment.makeUpData.material2 != null )
        {
            PItem exoderItem = new PItem ();
            exoderItem.id = 1;
            exoderItem.itemId = equipment.makeUpData.material2.itemid;
            exoderItem.num = (short)equipment.makeUpData.material2Need;
            exoderItem.lv = 1;
            player.items.Add ( exoderItem );
        }
        if( equipment.makeUpData.material3 != null )
        {
            PItem ExcrescenceFragItem = new PItem ();
            ExcrescenceFragItem.id = 2;
            ExcrescenceFragItem.itemId = equipment.makeUpData.material3.itemid;
            ExcrescenceFragItem.num = (short)equipment.makeUpData.material3Need;
            ExcrescenceFragItem.lv = 1;
            player.items.Add ( ExcrescenceFragItem );
        }
        if( equipment.makeUpData.material4 != null )
        {
            PItem ExoderFragItem = new PItem ();
            ExoderFragItem.id = 3;
            ExoderFragItem.itemId = equipment.makeUpData.material4.itemid;
            ExoderFragItem.num = (short)equipment.makeUpData.material4Need;
            ExoderFragItem.lv = 1;
            player.items.Add ( ExoderFragItem );
        }

        return player;
    }


    /// <summary>
    /// Rebuilds both collections from scratch from the current GameData player, so it can run again
    /// after that player changes.
    /// </summary>
    public static void BuildTutorial()
    {
        ServerPlayer = GameData.GetInstance().Player;
        
        k_TutorialFinishDic.Clear();
        k_TutorialOrderList.Clear();
        
        // Tutorial ids run from 1 to the reader's count, and id i is bit (i-1)%8 of byte (i-1)/8.
        // Id 10 reads bit 1 of tutorial[1], so a byte value of 2 marks it finished.
        for ( int i = 1; i <= TutorialReader.GetInstance().GetTutorialCount(); ++i )
        {
            sbyte tutorialByte = 0;
            int index = (int)( (i-1) / 8 );
            // A missing or short array leaves the byte at 0, so those steps read as unfinished.
            if( ServerPlayer.tutorial != null && index < ServerPlayer.tutorial.Length )
            {
                tutorialByte = ServerPlayer.tutorial[index];
            }
            
            int order = TutorialReader.GetInstance().GetTable(i).order;
            // Steps with order 0 get no entry in either collection, so IsFinish reports them
            // unfinished and IsValidTutorial rejects them.
            if( order > 0 )
            {
                int offset = (int)( (i-1) % 8 ); 
                bool isFinish = ( tutorialByte & ( 1 << offset ) ) != 0;
                Debug.Log("tutorial id "+i+" is finish "+isFinish+" tutorialByte "+tutorialByte+" offst "+offset);
                k_TutorialFinishDic.Add( i, isFinish );

                Debug.Log("i "+i+" order "+order+" k_TutorialOrderList.Count "+k_TutorialOrderList.Count);
                // Appends when the list is shorter than the order, else inserts at order-1. Ids 1,
                // 2, 3 with orders 3, 1, 2 give [1], then [2, 1], then [2, 3, 1].
                if(order-1 >= k_TutorialOrderList.Count)
                {
                    k_TutorialOrderList.Add( i );        
                }
                else
                {
                    k_TutorialOrderList.Insert( order-1, i );
                }
            }
        }
        
        // A server gacha count of 2 under key 1 marks the draw-card step finished before steps are
        // queued; this also sends the updated bits to the server.
        if (    GameData.GetInstance().Player.gachaCount != null 
            &&  GameData.GetInstance().Player.gachaCount.ContainsKey(1) 
            &&  GameData.GetInstance().Player.gachaCount[1] == 2)
        {
            FinishTutorial(TutorialType.DrawCard);
        }


        // Runs last so it sees the finished flags, including DrawCard set just above.
        ResetTutorial();        
    }

    /// <summary>
    /// Queues a tutorial object with TutorialManager for each of eleven step types, in this fixed
    /// sequence. It skips any type that is already finished or absent from the order list.
    /// </summary>
    public static void ResetTutorial()
    {
        if( !IsFinish ( TutorialType.DemoBattle ) && IsValidTutorial( TutorialType.DemoBattle ) )
        {
            TutorialManager.GetInstance().AddTutorial( new StoryTutorial1JiaoXueGuan() );
        }
        if( !IsFinish ( TutorialType.StoryTutorial2HuangGong ) && IsValidTutorial( TutorialType.StoryTutorial2HuangGong ) )
        {
            TutorialManager.GetInstance().AddTutorial( new StoryTutorial2HuangGong() );
        }
        if( !IsFinish ( TutorialType.StoryTutorial3JiaoXueGuan ) && IsValidTutorial( TutorialType.StoryTutorial3JiaoXueGuan ) )
        {
            TutorialManager.GetInstance().AddTutorial( new StoryTutorial3JiaoXueGuan() );
        }
        if( !IsFinish ( TutorialType.DrawCard ) && IsValidTutorial( TutorialType.DrawCard ) )
        {
            TutorialManager.GetInstance().AddTutorial( new DrawCardTutorial() );
        }
        if( !IsFinish ( TutorialType.SetFormation ) && IsValidTutorial( TutorialType.SetFormation ) )
        {
            TutorialManager.GetInstance().AddTutorial( new SetFormationTutorial() );
        }
        if( !IsFinish ( TutorialType.FirstBattle ) && IsValidTutorial( TutorialType.FirstBattle ) )
        {
            TutorialManager.GetInstance().AddTutorial( new FirstBattleTutorial() );
        }
        if( !IsFinish ( TutorialType.StoryTutorialEnd ) && IsValidTutorial( TutorialType.StoryTutorialEnd ) )
        {
            TutorialManager.GetInstance().AddTutorial( new StoryTutorialEndJiaoXueGuan() );
        }
        if( !IsFinish ( TutorialType.CharacterEDU1 ) && IsValidTutorial( TutorialType.CharacterEDU1 ) )
        {
            TutorialManager.GetInstance().AddTutorial( new CharacterEDU1Tutorial() );
        }
        if( !IsFinish ( TutorialType.Infinity ) && IsValidTutorial( TutorialType.Infinity ) )
        {
            TutorialManager.GetInstance().AddTutorial( new InfinityTutorial() );
        }
        if( !IsFinish ( TutorialType.Arena ) && IsValidTutorial( TutorialType.Arena ) )
        {
            TutorialManager.GetInstance().AddTutorial( new ArenaTutorial() );
        }        
        if( !IsFinish ( TutorialType.Dungon ) && IsValidTutorial( TutorialType.Dungon ) )
        {
            TutorialManager.GetInstance().AddTutorial( new DungeonTutorial() );
        }
    }

    /// <summary>
    /// Only records the step; it neither checks IsPreviousFinsh nor stops a step already marked as
    /// running.
    /// </summary>
    public static void StartTutorial( TutorialType tutorialType )
    {
        k_IsRunningTutorial = true;
        k_RunningTutorialType = tutorialType;
    }
    
    public static bool IsTutorialRunning( TutorialType tutorialType )
    {
        // A type that was started and then finished reports false, because FinishTutorial clears
        // the flag but not the type.
        return ( k_RunningTutorialType == tutorialType && k_IsRunningTutorial );
    }

    public static TutorialType GetCurrentTutorialType()
    {
        return k_RunningTutorialType;
    }

    /// <summary>
    /// Marks the step finished locally, then rebuilds the whole bit array from k_TutorialFinishDic
    /// and sends it; bits for ids with no entry go out as 0.
    /// </summary>
    public static void FinishTutorial( TutorialType tutorialType )
    {
        k_IsRunningTutorial = false;
        Debug.Log("111111111111111111111111 finish "+tutorialType);
        k_TutorialFinishDic[(int)tutorialType] = true;

        int tutorialCount = TutorialReader.GetInstance().GetTutorialCount();
        // One byte per eight ids, plus one: 11 ids give 2 bytes, and 16 ids give 3 with the last
        // one all zero.
        int arraySize = (int)(tutorialCount / 8) + 1;
        sbyte[] tutorialDatas = new sbyte[arraySize];
        for ( int i = 1; i <= tutorialCount; ++i )
        {
            int value = 0;
            int offset = (int)( (i-1) % 8 );
            int index = (int)( (i-1) / 8 );
            if( k_TutorialFinishDic.ContainsKey ( i ) && k_TutorialFinishDic[i] )
            {
                value = 1 << offset;
            }
            // The OR keeps the bits already set for earlier ids in the same byte.
            tutorialDatas[index] |= (sbyte)( value );
            Debug.Log("tutorialDatas[index] "+tutorialDatas[index]+" value "+value);
        }
        NetworkManager.GetHandler().SendRequest( new SetTutorialRequest ( tutorialDatas ) );
    }

    /// <summary>
    /// True only when every step placed before this one in k_TutorialOrderList is finished, so
    /// BuildTutorial must have filled both collections first.
    /// </summary>
    public static bool IsPreviousFinsh( TutorialType tutorialType )
    {
        // The TutorialStoryTest scene skips the check and always reports true.
        if( SceneManager.GetActiveScene().name.Equals("TutorialStoryTest") )
        {
            return true;
        }

        int tutorialOrder = TutorialReader.GetInstance().GetTable((int)tutorialType).order;
        
        // Order 0 steps are never in the order list, so they return false here.
        if( tutorialOrder == 0 )
        {
            return false;
        }

        
        // Checks list entries 0 to order-2. For order 3 the ids at positions 0 and 1 must both be
        // finished; order 1 checks nothing and returns true.
        for( int tutorialIndex = 1; tutorialIndex < tutorialOrder; tutorialIndex++ )
        {
            if( !k_TutorialFinishDic[ k_TutorialOrderList[ tutorialIndex - 1 ] ] )
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// False for ids with no entry, such as steps with order 0 or any step when nothing has been
    /// built yet.
    /// </summary>
    public static bool IsFinish ( TutorialType tutorialType )
    {
        return ( k_TutorialFinishDic.ContainsKey( (int)tutorialType ) && k_TutorialFinishDic[(int)tutorialType] );
    }

    /// <summary>
    /// Only steps with an entry count, so order-0 steps never block the result, and an empty
    /// dictionary gives true.
    /// </summary>
    public static bool IsAllTutorialFinish()
    {
        bool isAllTuto = true;
        foreach (var item in k_TutorialFinishDic)
        {
            if(!item.Value)
            {
                isAllTuto = false;
            }
        }
        
        return isAllTuto;
    }

    /// <summary>
    /// Sign-in may pop only after the listed early steps are finished and no level-gated step is
    /// waiting to start; a step with no entry counts as unfinished and blocks it.
    /// </summary>
    public static bool IsCanPopSignIn(  )
    {
        return IsFinish( TutorialType.DemoBattle )
        &&  IsFinish( TutorialType.FirstBattle )
        &&  IsFinish( TutorialType.SetFormation )
        &&  IsFinish( TutorialType.StoryTutorialEnd )
        &&  IsFinish( TutorialType.CharacterEDU1 )
        &&  IsFinish( TutorialType.StoryTutorialEnd )
        &&  IsFinish( TutorialType.DrawCard) 
        && !IsInfinityNeedStart()
        && !IsArenaTutorialNeedStart()
        && !IsDungeonTutorialNeedStart();
    }

    /// <summary>
    /// A step waits to start once its unlock level is reached and it is not finished. With
    /// needLevel 10, player level 10 gives true and level 9 gives false.
    /// </summary>
    static bool IsInfinityNeedStart()
    {
        int needLevel = GFormula.runIntFormula( ConstantData.Frm_Infinitylevel_Unlock_Level );
        return  !IsFinish( TutorialType.Infinity ) 
            &&  !( GameData.GetInstance().playerLv < needLevel );
    }

    /// <summary>
    /// Same rule as IsInfinityNeedStart, using the tournament unlock level.
    /// </summary>
    static bool IsArenaTutorialNeedStart()
    {
        int needLevel = GFormula.runIntFormula( ConstantData.Frm_Tournament_Unlock_Level );
        return  !IsFinish( TutorialType.Arena ) 
            &&  !( GameData.GetInstance().playerLv < needLevel );
    }

    /// <summary>
    /// Same rule again, using the dungeon unlock level.
    /// </summary>
    static bool IsDungeonTutorialNeedStart()
    {
        int needLevel = GFormula.runIntFormula( ConstantData.Frm_Dungeon_Unlock_Level );
        return  !IsFinish( TutorialType.Dungon ) 
            &&  !( GameData.GetInstance().playerLv < needLevel );
    }

    /// <summary>
    /// Checks whether the step's id is among the ordered tutorial ids.
    /// </summary>
    static bool IsValidTutorial( TutorialType tutorialType )
    {
        // BuildTutorial never puts ids whose table order is 0 in k_TutorialOrderList, so they fail
        // here and ResetTutorial never queues them.
        return k_TutorialOrderList.Contains( (int)tutorialType );
    }
}
