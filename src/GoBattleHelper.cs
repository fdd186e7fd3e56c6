/*
 * Sets up the shared BattleOriginalInfo singleton for a battle and then calls
 * LegendRoot.GotoBattle to enter it. Every entry point writes the battle type and the attacker
 * side into BattleOriginalInfo before that call, so the battle reads whatever was stored last. The
 * challenge-arena path builds the player's side from the stored arena formation and takes the
 * opponent and arena values from GameData. The GoMainBattleDirectly overloads either take both
 * sides explicitly or, for a level battle, use the player's own characters and default formation.
 */
using System.Collections.Generic;
using Libra.Unity;
using com.tellaren.legend.net.protocol;
using legend.battle.logic;
using g.txt;
public class GoBattleHelper
{
    public GoBattleHelper()
    {
    }

    /// <summary>
    /// Starts a battle of type 60 from the arena formation and the current arena opponent kept in
    /// GameData.
    /// </summary>
    public static void GotoChallengeArena()
    {
        List<CharacterData> myFormationCharacters = GameData.GetInstance().GetChallengeArenaFormation();
        List<PCharacter> myCharacters = new List<PCharacter>();
        // Null slots in the stored formation are left out of the character list, while each
        // member keeps its original slot position in the formation.
        foreach (CharacterData p in myFormationCharacters)
        {
            if (p != null)
            {
                myCharacters.Add(p.PCharacter);
            }
        }
        // Formation slots 0 to 5 map one-to-one onto member0 to member5. A slot past the end of
        // the list, or one holding null, leaves that member unassigned. For example [A, null, B]
        // sets only member0 to A's id and member2 to B's id.
        PBattleFormation myBattleFormation = new PBattleFormation();
        if (myFormationCharacters.Count > 0 && myFormationCharacters[0] != null)
        {
            myBattleFormation.member0 = myFormationCharacters[0].PCharacter.id;
        }
        if (myFormationCharacters.Count > 1 && myFormationCharacters[1] != null)
        {
            myBattleFormation.member1 = myFormationCharacters[1].PCharacter.id;
        }
        if (myFormationCharacters.Count > 2 && myFormationCharacters[2] != null)
        {
            myBattleFormation.member2 = myFormationCharacters[2].PCharacter.id;
        }
        if (myFormationCharacters.Count > 3 && myFormationCharacters[3] != null)
        {
            myBattleFormation.member3 = myFormationCharacters[3].PCharacter.id;
        }
        if (myFormationCharacters.Count > 4 && myFormationCharacters[4] != null)
        {
            myBattleFormation.member4 = myFormationCharacters[4].PCharacter.id;
        }
        if (myFormationCharacters.Count > 5 && myFormationCharacters[5] != null)
        {
            myBattleFormation.member5 = myFormationCharacters[5].PCharacter.id;
        }

        // The opponent arrives as an object array: index 0 is cast to List<PCharacter> and index 1
        // to PBattleFormation. If either holds another type, the casts throw.
        object[] cafe = GameData.GetInstance().GetCurrentChallengeArenaEnemy();
        List<PCharacter> oppCharacter = (List<PCharacter>)cafe[0];
        PBattleFormation oppBattleFormation = (PBattleFormation)cafe[1];

        BattleOriginalInfo.GetInstance().challengeRandomValue = GameData.GetInstance().GetCurrentChallengeArenaAbilityRate(); //怪的整体随机能力

        BattleOriginalInfo.GetInstance().challengeStandardBattlePoint = GameData.GetInstance().GetCurrentChallengeArenaBasePower();//怪的基础战斗力

        // RandomSeed is passed back in unchanged, so this battle uses the seed BattleOriginalInfo
        // already holds.
        GoMainBattleDirectly(myBattleFormation, myCharacters, oppBattleFormation, oppCharacter, 60, BattleOriginalInfo.GetInstance().RandomSeed);
    }

    /// <summary>
    /// The whole setup is written before GotoBattle is called, because InBattleController reads
    /// BattleType and the attacker formation from BattleOriginalInfo.
    /// </summary>
    public static void GoMainBattleDirectly(PBattleFormation attackFormation,List<PCharacter> attackList,PBattleFormation defendFormation,List<PCharacter> defendList,int battleType,int randomSeed)
    {
        BattleOriginalInfo.GetInstance().BattleType = battleType;


        BattleOriginalInfo.GetInstance().AttackerFormationList = attackFormation;
        BattleOriginalInfo.GetInstance().AttackerCharacterList = attackList;
        BattleOriginalInfo.GetInstance().ArenaEnemyFormation = defendFormation;
        BattleOriginalInfo.GetInstance().ArenaEnemyCharacters = defendList;

        BattleOriginalInfo.GetInstance().RandomSeed = randomSeed;
        LegendRoot.GetInstance().GotoBattle();
    }

    /// <summary>
    /// Fixes the battle type to 51 and the seed to 1, so every battle started this way uses the
    /// same seed.
    /// </summary>
    public static void GoMainBattleDirectly(PBattleFormation attackFormation, List<PCharacter> attackList, PBattleFormation defendFormation, List<PCharacter> defendList)
    {
        GoMainBattleDirectly(attackFormation, attackList, defendFormation, defendList, 51, 1);
    }


 
    /// <summary>
    /// Level battle that stores the level id and the player's characters and default formation. It
    /// does not set the defender fields or RandomSeed. The battle type is BT_PLOTLINETEACH1 when
    /// omitted.
    /// </summary>
    public static void GoMainBattleDirectly(int levelId,int battleType=BattleType.BT_PLOTLINETEACH1)
    {
		BattleOriginalInfo.GetInstance().BattleType = battleType;

        BattleOriginalInfo.GetInstance().LevelID=levelId;
      
		
		BattleOriginalInfo.GetInstance().AttackerCharacterList=GameData.GetInstance().Player.character;
		
		BattleOriginalInfo.GetInstance().AttackerFormationList=GameData.GetInstance().GetDefaultFormation();
		
        LegendRoot.GetInstance().GotoBattle();
    }
}
