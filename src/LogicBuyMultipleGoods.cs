/// <summary>
/// Quantity dialog for buying goods. The setters store the overflow check, the minimum and starting
/// amounts, and whether the cost panel shows. They only take effect if called before OnCreate,
/// which copies them into the view once. The view's buy event is forwarded to BuyGoodsHandle, which
/// must be assigned by then or the call throws. By default, the minimum and current amounts are 1
/// and the cost panel is shown.
/// </summary>
public class LogicBuyMultipleGoods : Libra.Unity.UI.LIBUnityUIObj<UIBuyMultipleGoods>
{
    public delegate void TestFunc(int buyNum, GoodsData goodsData);
    public int eventID;

    public TestFunc BuyGoodsHandle;
    public GoodsData mGoodsData;

    private ComMultiTxtItemSelect.CheckBuyMultipleOverflow mOverflow;

    protected int minNum = 1;
    protected int currentNum = 1;
    protected bool costPanelEnable = true;

    public LogicBuyMultipleGoods(GoodsData goodsData)
        : base()
    {
        mGoodsData = goodsData;
    }

    public void SetCheckOverflow(ComMultiTxtItemSelect.CheckBuyMultipleOverflow overflow)
    {
        mOverflow = overflow;
    }

    public void SetMinNum(int num)
    {
        minNum = num;
    }

    public void SetCurrentNum(int num)
    {
        currentNum = num;
    }

    public void SetCostPanelEnable(bool enable)
    {
        costPanelEnable = enable;
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Shop/UIBuyMultipleGoods");

        UIScript.onEscBtn = Finish;
        UIScript.BuyGoodsEvent = (int buyNum, GoodsData goodsData) =>
            {
                BuyGoodsHandle(buyNum, goodsData);
            };

        UIScript.SetData(mGoodsData);

        UIScript.SetMinNum(minNum);
        UIScript.SetCurrentNum(currentNum);

        UIScript.onCheckBuyMultipleOverflow = mOverflow;

        if (!costPanelEnable)
        {
            UIScript.SetCostPanelDisable();
        }
    }

    public void Esc()
    {
        Finish();
    }

}
