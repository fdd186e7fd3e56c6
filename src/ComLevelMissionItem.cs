/*
 * Fills one mission row for a level. Refresh reads the level row for levelID and picks the mission
 * slot given by missionID. It then writes a localized quest description and a reward icon with its
 * text. SetData greys out the star for an incomplete mission. Table values go through int.Parse,
 * so a malformed number throws.
 */
using UnityEngine;
using UnityEngine.UI;
using legend.battle.logic;
using static g.txt.TXTFactory;

public class ComLevelMissionItem : MonoBehaviour {

	public Image starImg;
	public Text missionTxt;
	public Text rewardTxt;
	public Libra.Unity.UI.ComIcon rewardIcon;
	
	public int levelID;///< 关卡ID
	public int missionID;///< mission ID

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Refresh()
	{
		TXTlevel actorLevel = LevelReader.GetInstance().GetTable(levelID);
		
		#region 处理任务描述
		int questId = actorLevel.mission1_id;
		string questValues = string.Empty;
		int awardValue = 0;
		
		// Slots 0, 1 and 2 map to mission1 to mission3. Any other value keeps mission1_id with an
		// empty value string and award id 0.
		if(this.missionID == 0)
		{
			questId     = actorLevel.mission1_id;
			questValues = actorLevel.mission1_value;
			awardValue  = actorLevel.mission1_award;
		}else if(this.missionID == 1)
		{
			questId = actorLevel.mission2_id;
			questValues = actorLevel.mission2_value;
			awardValue = actorLevel.mission2_award;
		}else if(this.missionID == 2)
		{
			questId = actorLevel.mission3_id;
			questValues = actorLevel.mission3_value;
			awardValue = actorLevel.mission3_award;
		}
		
		// The quest id picks the localization key, e.g. quest 3 gives ${MISSION_QUEST_3}. The
		// branches below format that key with their own arguments.
		string missionDesc = "${MISSION_QUEST_" + questId + "}";
		
		string descTxt = string.Empty;
		if(questId == 7)// 使用哪些特定的角色列表
		{
			// For quest 7 the value is a comma-separated list of character group ids. Each group
			// adds the localized name of its first character, and a group with no characters adds
			// nothing.
			string[] group = questValues.Split(',');
			
			string descText = string.Empty;
			for(int i=0;i< group.Length;i++)
			{
				
				var charList = CharacterReader.GetInstance().GetCharacterIdsInThisGroup(int.Parse(group[i]));
				if (charList.Count > 0)
				{
					var actorGroup = CharacterReader.GetInstance().GetTable(charList[0]); 
					string name = LocalizationManager.GetInstance().GetString(actorGroup.name);
					
					descText = descText + name;
					// The localized separator goes after every index except the last, so "4,9"
					// yields a name, a separator, then a name.
					if(i!=group.Length-1)
					{
						descText = descText + LocalizationManager.GetInstance().GetString("${MISSION_QUEST_COMMA}");
					}				
				}
			}

			
			descTxt = LocalizationManager.GetInstance().GetString(missionDesc,descText);
			
		}else if(questId == 10)
		{
			// For quest 10 the value lists buff type ids, and their localized gen texts are joined
			// with a plain comma.
			string[] group = questValues.Split(',');
			
			string descText = string.Empty;
			for(int i=0;i< group.Length;i++)
			{
				// Each split entry is parsed as a buff id for the lookup.
				TXTbuff_type buffType = BuffTypeReader.GetInstance().GetTable(int.Parse(group[i]));
			descText = descText +LocalizationManager.GetInstance().GetString(buffType.gen);
				if(i!=group.Length-1)
				{
					descText = descText + ",";
				}
			}
			descTxt = LocalizationManager.GetInstance().GetString(missionDesc,descText);
		}else 
		{			
			int value2 = 0;
			// "30" formats the key with 30, while an empty or non-numeric value uses the bare key.
			bool isOk = int.TryParse(questValues, out value2);
			
			if(isOk)
			{
				descTxt = LocalizationManager.GetInstance().GetString(missionDesc,value2);
			}else{
				descTxt = LocalizationManager.GetInstance().GetString(missionDesc);
			}
		}
		
		missionTxt.text = descTxt;
		#endregion 处理任务描述
		
		#region 处理任务奖励
		string dropStr = DropLibReader.GetInstance().GetTable(awardValue).lib;
		
		// The drop entry is read as type:itemID:count, e.g. "0:1001:5" shows item 1001 labelled
		// with its name and " X5".
		string[] tmpStrList = dropStr.Split(':');
		
		int type = int.Parse(tmpStrList[0]);
		int itemID = int.Parse(tmpStrList[1]);
		int num = int.Parse(tmpStrList[2]);
		// Type 0 builds an item icon and type 1 a character icon. Any other type leaves the
		// previous icon and text in place.
		if(type == 0)
		{
			BaseTxtItemData itemData = BaseTxtItemData.Create(itemID, (short)num, false);
			
			this.rewardIcon.SetupIcon(LegendItemIcon.Create(itemData));
			this.rewardTxt.text = LocalizationManager.GetInstance().GetString(itemData.name) + " X" + num;
		}else if(type == 1)
		{
			CharacterData charData = new CharacterData(itemID, (short)1, legend.battle.logic.CharacterOwnership.Self, 0);
			
			this.rewardIcon.SetupIcon(LegendCharIcon.Create(charData));
			this.rewardTxt.text = LocalizationManager.GetInstance().GetString(charData.name) + " X" + num;
		}
		#endregion 处理任务奖励
	}

	public void SetData(bool isComplete)
	{
		if (isComplete)
		{
			starImg.material = null;
		}
		else
		{
			// Setting the material back to null on completion returns the Image to its default
			// material.
			starImg.material = new Material(Shader.Find("UI/Default Grey"));
		}
	}
}
