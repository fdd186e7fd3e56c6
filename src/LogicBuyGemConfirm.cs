/// <summary>
/// Confirmation dialog for a gem purchase. It shows the given IapGoodsData; the buy button starts
/// the in-app purchase for its iapid and closes the dialog, and escape simply closes it.
/// </summary>
public class LogicBuyGemConfirm : Libra.Unity.UI.LIBUnityUIObj<UIBuyGemConfirm>
{
    public IapGoodsData mGoodsData;
    public LogicBuyGemConfirm(IapGoodsData goodsData)
        : base()
    {
        mGoodsData = goodsData;
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Shop/UIBuyGemConfirm");

        UIScript.onEscBtn = Finish;

        UIScript.onBuyBtn = () =>
        {
            LegendRoot.GetInstance().DoIap(mGoodsData.iapid);
            Finish();
        };

        UIScript.SetData(mGoodsData);

    }

    public void Esc()
    {
        Finish();
    }
}
