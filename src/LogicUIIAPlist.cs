/*
 * Shows the in-app purchase list. Tapping an item opens a purchase confirmation screen for that
 * item's goods data, and the escape button closes the list.
 */
using Libra.Unity;

public class LogicUIIAPList : global::Libra.Unity.UI.LIBUnityUIObj<UIIAPList>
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

		SetPrefab("UI/Shop/UIIAPList", string.Empty);

		UIScript.onItem = OnItemEvent;
		UIScript.onEscBtn = Finish;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

    private void OnItemEvent(IapGoodsData iapGoodsData)
    {
        LegendRoot.GetInstance().ActiveObj(new LogicBuyGemConfirm(iapGoodsData));
    }
}
