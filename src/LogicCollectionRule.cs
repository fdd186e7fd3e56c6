/*
 * Shows the collection rule screen, or a rank-reward screen when created with isRule false.
 * OnCreate registers receivers 1137 and 1136 and gives the UI a callback that sends a
 * personal-reward request when rewardType is 1 and an all-reward request otherwise. Each reward
 * response replaces the player's data and refreshes the matching item group: 1 for personal, 2 for
 * all. OnDestroy cancels both receivers.
 */
using com.tellaren.legend.net.protocol;
using g;
using Legend;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;

public class LogicCollectionRule : LIBUnityUIObj<UICollectionRule>
{
    /// <summary>
    /// Total point value given by the caller and passed to the UI in OnCreate.
    /// </summary>
    private int AllPoint;
    private bool isRuleType;
    static UICollectionRule.OnGetRewardRequest GetRewardRequest;
    public LogicCollectionRule(int allPoint,bool isRule)
    {
        AllPoint = allPoint;
        isRuleType = isRule;
    }
    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Collection/UICollectionRule");
        NetworkManager.GetHandler().RegisterResponseReceiver(1137, OnGetPersonalReward);
        NetworkManager.GetHandler().RegisterResponseReceiver(1136, OnGetAllReward);
        UIScript.SetType(isRuleType);
        UIScript.SetSelfPointAndAllPoint(AllPoint);
        // Escape and confirm both close the screen.
        UIScript.onEsc = OnEsc;
        UIScript.onConfirm = OnEsc;
        // Any rewardType other than 1 sends the all-reward request, so the two branches cover
        // every value.
        UIScript.GetRewardRequest = (int rewardType, int id) =>
        {
            Debug.LogError(id);
            if (rewardType == 1)
            {
                NetworkManager.GetHandler().SendRequest(new GetCollectionPersonalRewardRequest(id));
            }
            else
            {
                NetworkManager.GetHandler().SendRequest(new GetCollectionAllRewardRequest(id));
            }
        };
        // Only reward mode fills the rank-reward list and the player's own rank.
        if (isRuleType == false)
        {
            UIScript.InitRankReward();
            UIScript.SetSelfRank();
        }


    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(1137, OnGetPersonalReward);
        NetworkManager.GetHandler().CancelResponseReceiver(1136, OnGetAllReward);
    }
    private void OnEsc()
    {
  
        Finish();
    }


    private void OnGetPersonalReward(LResponse lResponse)
    {
        GetCollectionPersonalRewardResponse collectionTopRankResponse = lResponse as GetCollectionPersonalRewardResponse;
        // The player's data is replaced from the response before the UI refreshes.
        GameData.GetInstance().Player.Replace2(collectionTopRankResponse.Player);

        // The 1 matches the rewardType that sent the personal-reward request.
        UIScript.RefreshItem(1);
    }

    private void OnGetAllReward(LResponse lResponse)
    {
        GetCollectionAllRewardResponse collectionTopRankResponse = lResponse as GetCollectionAllRewardResponse;
        GameData.GetInstance().Player.Replace2(collectionTopRankResponse.Player);
        UIScript.RefreshItem(2);
    }


  
}
