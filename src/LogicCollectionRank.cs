/*
 * Opens the collection ranking screen. On creation it loads the rank prefab, makes escape close
 * the screen, sends a top-rank request and registers OnGetCollectionRank under 1139, which hands
 * the returned rank list, own rank and item count to the UI. ShowRule opens a rule screen in rule
 * mode that carries allPoint.
 */
using Legend;
using com.tellaren.legend.net.protocol;
using g;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;

public class LogicCollectionRank : LIBUnityUIObj<UICollectionRank>
{
    /// <summary>
    /// Handed unchanged to the rule screen by ShowRule.
    /// </summary>
    public int allPoint;
    public LogicCollectionRank()
    {
        
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Collection/UICollectionRank");
        UIScript.onEsc = () => Finish();
        NetworkManager.GetHandler().SendRequest(new GetCollectionTopRankRequest());
        NetworkManager.GetHandler().RegisterResponseReceiver(1139, OnGetCollectionRank);
        
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Cancels the same id and handler registered in OnCreate, so a closed screen gets no
        // further rank responses.
        NetworkManager.GetHandler().CancelResponseReceiver(1139, OnGetCollectionRank);
    }

    private void OnGetCollectionRank(LResponse response)
    {
        GetCollectionTopRankResponse getCollectionTopRankResponse = response as GetCollectionTopRankResponse;


        UIScript.InitRankList(getCollectionTopRankResponse.ranklist,getCollectionTopRankResponse.rank,getCollectionTopRankResponse.itemNum);
    }

    public void ShowRule()
    {
        // Passing true puts the rule screen in rule mode, so it skips the rank-reward setup it
        // does in reward mode.
        LogicCollectionRule rank = new LogicCollectionRule(allPoint,true);
        LegendRoot.GetInstance().ActiveObj(rank);
    }
}
