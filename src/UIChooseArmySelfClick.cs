using UnityEngine;
using Libra.Unity.UI;

/// <summary>
/// Variant formation screen that passes back and battle taps to an IForamtionBack.
/// </summary>
public class UIChooseArmySelfClick : BaseUGUI
{
	[SerializeField]
	private GameObject btnBack;
	
	/// <summary>
	/// Serialized so it is assigned in the inspector before Start registers its
	/// handler.
	/// </summary>
	[SerializeField]
	private GameObject btnBattle;

	private IForamtionBack mBack;

	public void SetFormationBack(IForamtionBack back)
	{
		this.mBack = back;
	}

	void Start () {
		AddBtnDelegateEvent(btnBack, OnHandleBtnEsc);

        AddBtnDelegateEvent(btnBattle,OnHandleBtnBattle);
	}

	private void OnHandleBtnEsc(GameObject go)
	{
		mBack.CloseFormation();
	}
	
    private void OnHandleBtnBattle(GameObject btn)
    {
        mBack.StartBattle();
    }

    public interface IForamtionBack
    {
        void CloseFormation();
        void StartBattle();
    }
}
