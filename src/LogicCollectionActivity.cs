/*
 * Runs the collection activity screen: on creation it loads the prefab, wires its taps to closing
 * or opening the rule, reward, rank, shop and level screens, then requests the collection totals
 * and listens for the reply. The first number in that reply becomes allPoint, which is shown on
 * screen and passed on to the rule and reward screens. The reply listener is removed on destroy.
 */
using com.tellaren.legend.net.protocol;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;

public class LogicCollectionActivity : LIBUnityUIObj<UICollectionActivity>
{
    /// <summary>
    /// Stays at 0 until the reply arrives, so rule or reward screens opened before then receive 0.
    /// </summary>
    public int allPoint;
    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Collection/UICollectionActivity", string.Empty);
        UIScript.onTapEsc = Finish;
        UIScript.onTapColletionRule = () => { ShowRule(); };
        UIScript.onTapColletionReward = () => { ShowReward(); };
        UIScript.onTapColletionRank = () => { LegendRoot.GetInstance().ActiveObj(new LogicCollectionRank()); };
        UIScript.onTapColletionShop = () => { LegendRoot.GetInstance().ActiveObj(new LogicCollectionShop()); };
        UIScript.onTapGoTo = () => { LegendRoot.GetInstance().ActiveObj(new LogicActivityLevel()); };

        NetworkManager.GetHandler().SendRequest(new GetCollectionAllRequest());
        
        NetworkManager.GetHandler().RegisterResponseReceiver((int) NetworkCommand.GetCollectionAllResponse,
            OnGetCollectionAll);

    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Must name the same handler registered in OnCreate so the destroyed screen gets no
        // further replies.
        NetworkManager.GetHandler()
            .CancelResponseReceiver((int) NetworkCommand.GetCollectionAllResponse, OnGetCollectionAll);
    }
    private void OnGetCollectionAll(LResponse response)
    {
        GetCollectionAllResponse res = response as GetCollectionAllResponse;
        allPoint = res.numList[0];
        UIScript.InitAllHavePoint(allPoint,res.rank);
        
        Debug.Log("allPoint" + res.numList[0]);


    }


    public void ShowRule()
    {
        LogicCollectionRule rule = new LogicCollectionRule(allPoint, true);
        LegendRoot.GetInstance().ActiveObj(rule);
    }

    public void ShowReward()
    {
        // Same screen type as ShowRule, built with false instead of true.
        LogicCollectionRule rule = new LogicCollectionRule(allPoint, false);
        LegendRoot.GetInstance().ActiveObj(rule);
    }
}
