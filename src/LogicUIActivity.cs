/*
 * Builds the activity menu and opens the chosen activity's screen. OnCreate adds entries in a
 * fixed order. Dungeon activity, activity level and key level are added only when their open
 * checks pass, while daily and main character are always added. OnItemEvent then opens a new logic
 * object for the tapped type.
 */
using Libra.Unity;

public class LogicUIActivity : global::Libra.Unity.UI.LIBUnityUIObj<UIActivity>
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	protected override void OnCreate()
	{
		base.OnCreate();

		SetPrefab("UI/Activity/UIActivity", string.Empty);

        // A result above zero counts as open; zero or below leaves the entry out.
        if (UIScript.IsActivityDungeonOpen() > 0)
            UIScript.SetItem(ComActivityItem.ActivityItemType.DungeonActivity);

        if (GameData.GetInstance().IsActivityLevelActitvityOpen())
            UIScript.SetItem(ComActivityItem.ActivityItemType.ActivityLevel);
        UIScript.SetItem(ComActivityItem.ActivityItemType.Daily);

        UIScript.SetItem(ComActivityItem.ActivityItemType.MainCharacter);

        if (GameData.GetInstance().IsPropLevelActitvityOpen())
            UIScript.SetItem(ComActivityItem.ActivityItemType.KeyLeve);

        UIScript.onItem = OnItemEvent;
		UIScript.onEscBtn = Finish;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	private void OnItemEvent(ComActivityItem.ActivityItemType activityType)
	{
		switch (activityType)
		{
            case ComActivityItem.ActivityItemType.DungeonActivity:
                // Checked again at tap time, so an entry shown while open does nothing if the
                // dungeon activity has closed since.
                if (UIScript.IsActivityDungeonOpen() > 0)
                    LegendRoot.GetInstance().ActiveObj(new LogicDungeonActivityMainPanel());
                break;
			case ComActivityItem.ActivityItemType.Daily:
				LegendRoot.GetInstance().ActiveObj(new LogicDailyLevel());
				break;
			case ComActivityItem.ActivityItemType.MainCharacter:
				LegendRoot.GetInstance().ActiveObj(new LogicMainCharacterChoose());
				break;
			case ComActivityItem.ActivityItemType.KeyLeve:
				LegendRoot.GetInstance().ActiveObj(new LogicKeyLevel());
				break;
			case ComActivityItem.ActivityItemType.ActivityLevel:
				LegendRoot.GetInstance().ActiveObj(new LogicActivityLevel());
				break;
		}
	}
}
