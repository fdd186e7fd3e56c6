/*
 * Dungeon shop panel: callers attach exit and refresh handlers to its two buttons. ShowCommodity
 * writes each dungeon market entry in the player's shop data to the log as its shop id and
 * remaining count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using LitJson;
using Libra;
using Libra.Unity;
using Libra.Unity.UI;
using legend.battle.logic;
using com.tellaren.legend.net.protocol;

/// <summary>
/// 商店UI
/// </summary>
public class UIDungeonShop : BaseUGUI
{
    [SerializeField]
    private Button m_BtnEsc;
    [SerializeField]
    private Button m_BtnRefresh;

    [SerializeField]
    private Text scoreText;
    [SerializeField]
    private Text dungeonCoinText;
    [SerializeField]
    private Text gameCoinText;
    [SerializeField]
    private Text floorsText;

    /// <summary>
    /// Each assignment adds one more listener to the button and keeps the earlier ones, so setting
    /// it twice runs both handlers.
    /// </summary>
    public UnityAction onExitUI
    {
        set
        {
            m_BtnEsc.onClick.AddListener(value);
        }
    }
    public UnityAction onRefreshUI
    {
        set
        {
            m_BtnRefresh.onClick.AddListener(value);
        }
    }

    private void Awake()
    {
        RefreshUI();
    }

    private void RefreshUI()
    {
    }

    public void ShowCommodity()
    {
        List<PShop> shops = GameData.GetInstance().Player.playerShop.dungeonMarkets;
        for (int i = 0; i < shops.Count; i++)
        {
            Debug.Log(shops[i].shopId + " * " + shops[i].surplusNum);
        }
    }
}
