/*
 * Opens the main character choice screen and routes a tapped group id. If the player has a
 * character of that group, LogicMainCharacterLevel opens for it; otherwise a localized notice is
 * shown.
 */
using Libra.Unity;
using UnityEngine;

public class LogicMainCharacterChoose : global::Libra.Unity.UI.LIBUnityUIObj<UIMainCharacterChoose>
{
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

    protected override void OnCreate()
    {
		base.OnCreate();

		SetPrefab("UI/Activity/UIMainCharacterChoose", string.Empty);

		UIScript.RefreshUI();

        UIScript.onEscBtn = Finish;
		UIScript.onCharacterChooseItemEvent = ClickMainCharacterItem;
    }
    
    private void ClickMainCharacterItem(int groupId)
    {
        if (GameData.GetInstance().IsExistOneGroupCharacter(groupId))
        {
            Debug.LogError(groupId);
            // The second argument is passed as true for every group opened from here.
            LegendRoot.GetInstance().ActiveObj(new LogicMainCharacterLevel(groupId, true));
        }
        else
        {
            Debug.LogError(groupId);
            LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_SAINTS_1}"));
        }
    }
}
