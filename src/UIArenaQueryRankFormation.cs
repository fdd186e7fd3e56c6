/*
 * Shows a rival's six-slot arena formation. If npcid is not zero, each slot's character type and
 * level come from the NPC table and the enemy table. Otherwise each member id is looked up in the
 * rival's own character list. Filled slots get a character icon and a battle point label, and
 * empty slots get a grid icon with the label's parent hidden. Only the player path moves the
 * leader flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity;
using Libra.Unity.UI;
using com.tellaren.legend.net.protocol;
using legend.battle.logic;
using static g.txt.TXTFactory;

public class UIArenaQueryRankFormation : BaseUGUI
{
    [SerializeField]
    private Button escBtn;
    [SerializeField]
    private Button confirmBtn;

    [SerializeField]
    private ComIcon[] rivalFormationAvatersAvaters;

    [SerializeField]
    private Text[] enemyFormationBattlePointTxt;

    public GameObject leaderFlagObj;

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    /// <summary>
    /// Each assignment adds another listener to the button and does not replace earlier ones. The
    /// confirm setter works the same way.
    /// </summary>
    public UnityEngine.Events.UnityAction onEsc
    {
        set
        {
            escBtn.onClick.AddListener( value );
        }
    }

    public UnityEngine.Events.UnityAction onConfrim
    {
        set
        {
            confirmBtn.onClick.AddListener(value);
        }
    }

	public void SetFormation(PActorContent actorContent)
	{
        if(actorContent.npcid!=0)
        {//设置NPC
			// These arrays start at zero, so a slot whose enemy id is 0 keeps type 0 and level 0.
			// The loop below then treats that slot as empty.
			CharacterType[] cts = new CharacterType[6];
			int[] cts_lv = new int[6];
			TXTarena temarena = ArenaNPCReader.GetInstance().GetTable(actorContent.npcid);
			TXTenemy[] temenemy = new TXTenemy[6];
			Debug.LogError("LV"+temarena.lv+"  "+temarena.name);
			if(temarena.enemy_1!=0)
			{
				temenemy[0] = EnemyReader.GetInstance().GetTable(temarena.enemy_1);
				cts[ 0 ] = (CharacterType)temenemy[0].no;
				cts_lv[0] = temenemy[0].lv;
			}
			if(temarena.enemy_2!=0)
			{
				temenemy[1] = EnemyReader.GetInstance().GetTable(temarena.enemy_2);
				cts[1] = (CharacterType)temenemy[1].no;
				cts_lv[1] = temenemy[1].lv;
			}
			if(temarena.enemy_3!=0)
			{
				temenemy[2] = EnemyReader.GetInstance().GetTable(temarena.enemy_3);
				cts[2] = (CharacterType)temenemy[2].no;
				cts_lv[2] = temenemy[2].lv;
			}
			if(temarena.enemy_4!=0)
			{
				temenemy[3] = EnemyReader.GetInstance().GetTable(temarena.enemy_4);
				cts[3] = (CharacterType)temenemy[3].no;
				cts_lv[3] = temenemy[3].lv;
			}
			if(temarena.enemy_5!=0)
			{
				temenemy[4] = EnemyReader.GetInstance().GetTable(temarena.enemy_5);
				cts[4] = (CharacterType)temenemy[4].no;
				cts_lv[4] = temenemy[4].lv;
			}
			if(temarena.enemy_6!=0)
			{
				temenemy[5] = EnemyReader.GetInstance().GetTable(temarena.enemy_6);
				cts[5] = (CharacterType)temenemy[5].no;
				cts_lv[5] = temenemy[5].lv;
			}
			for (int i = 0; i < 6; i ++)
			{
                PCharacter character = new PCharacter();
				character.characterId = (int)cts[i];
				character.lv = (short)cts_lv[i];
				if(character.characterId!=0)
				{
			        CharacterData characterData = new CharacterData(character, CharacterOwnership.Self, null);
					rivalFormationAvatersAvaters[i].SetupIcon(LegendCharIcon.Create(characterData, false));
					enemyFormationBattlePointTxt[i].transform.parent.gameObject.SetActive(true);
					// Battle points come from the enemy table entry's id, scaled by a factor of
					// 1.0.
					enemyFormationBattlePointTxt[i].text = string.Empty + BattlePointUtil.GetEnemyBattlePoint(temenemy[i].id, 1.0);
				}
				else
				{
					rivalFormationAvatersAvaters[i].SetupIcon(new LegendCharGridIcon());
					enemyFormationBattlePointTxt[i].transform.parent.gameObject.SetActive(false);
				}
			}
        }
        else
        {//设置玩家
        // The switch maps slot index i to member0 through member5 of the rival's formation.
        for(int i=0;i<6;i++)
        {
						PCharacter id = null;
						int position = -1;
						switch(i)
						{
								case 0:
								position = actorContent.battleFormation.member0;
								break;
								case 1:position = actorContent.battleFormation.member1;
								break;
								case 2:position = actorContent.battleFormation.member2;
								break;
								case 3:position = actorContent.battleFormation.member3;
								break;
								case 4:position = actorContent.battleFormation.member4;
								break;
								case 5:position = actorContent.battleFormation.member5;
								break;
								default:
								break;
						}
						// A member id that matches no character in the list gives null, and that
						// slot is shown as empty.
						id = GetRivalCharacterById(position , actorContent.characterList);
            if (id != null)
            {
                CharacterData characterData = new CharacterData(id, CharacterOwnership.ArenaOpponent, actorContent.pid);
                rivalFormationAvatersAvaters[i].SetupIcon(LegendCharIcon.Create(characterData, false));

                enemyFormationBattlePointTxt[i].transform.parent.gameObject.SetActive(true);
                enemyFormationBattlePointTxt[i].text = string.Empty + BattlePointUtil.GetCharacterBattlePoint(id, id.equipments);
            }
            else
            {//无人物
                rivalFormationAvatersAvaters[i].SetupIcon(new LegendCharGridIcon());
                enemyFormationBattlePointTxt[i].transform.parent.gameObject.SetActive(false);
            }
						//设置leader标志位置
						if(position==actorContent.battleFormation.leader)
						{
									SetLeaderFlag(rivalFormationAvatersAvaters[i].transform.parent);
						}
				}
        }
	}

	/// <summary>
	/// Linear search that returns the first character with the given id, or null if none matches.
	/// </summary>
	private PCharacter GetRivalCharacterById(int id , List<PCharacter> chars)
	{
			PCharacter result = null;
			for(int i = 0; i < chars.Count; i ++)
			{
					if(chars[i].id == id)
					{
							result =chars[i];
							break;
					}
			}
			return result;
	}

		/// <summary>
		/// Moves the single leader flag under the given slot, resets its scale and places it at
		/// (-5, -5) from its anchor.
		/// </summary>
		private void SetLeaderFlag(Transform tf)
		{
			leaderFlagObj.transform.SetParent(tf);
	        leaderFlagObj.transform.localScale = Vector3.one;
	        (leaderFlagObj.transform as RectTransform).anchoredPosition = new Vector2(-5, -5);
		}
}
