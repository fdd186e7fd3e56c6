/*
 * Holds the state of one dungeon run: waypoint progress, camera offset, whether an enemy has
 * appeared, and the player and enemy character types.
 */
using LitJson;
using legend.battle.logic;

public class DungeonInstance
{
	public bool isLocal;
	public int currentPointIndex;
	public int wayPointCount;
	public UnityEngine.Vector3 cameraPositionOffset;
	public bool enemySpawned;				//标记是否已经出现了敌人
	public CharacterType playerType;
	public CharacterType currentEnemyType;
	
	public DungeonInstance()
	{
		currentPointIndex = 0;
		cameraPositionOffset = UnityEngine.Vector3.zero;
	}

	public void PlayerSpawn()
	{
		// The dungeon's show-character ID is cast straight to the enum value.
		this.playerType = (CharacterType)GameData.GetInstance().Player.playerFight.dungeon.dungeonShowCharacterID;

	}

}
