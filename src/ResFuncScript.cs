/*
 * Shows the player's amount of one resource type in a label and offers a purchase button for it.
 * Awake wires the button to the shop or the energy purchase popup. Update refreshes the label and
 * the button's visibility at most every 0.2 seconds, reading values from GameData.GetInstance().
 * Both read resType at run time, so a change to it takes effect at the next click or refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResFuncScript : MonoBehaviour {

    [SerializeField]
    private Text m_TxtRes;

    [SerializeField]
    private Button m_BtnPurchase;

    public ResourceType resType;

    private float m_StartTime;

    private void Awake() {
        if (m_BtnPurchase != null) {
            // Only Gold, Gem and Energy open a popup; clicking for any other type does nothing.
            m_BtnPurchase.onClick.AddListener(delegate() {
                switch (resType) {
                    case ResourceType.Gold:
                    case ResourceType.Gem:
                        LegendRoot.GetInstance().PopIAPShop();
                        break;
                    case ResourceType.Energy:
                        LegendRoot.GetInstance().PopPurchaseEnergy();
                        break;
                    
                }

            });
        }


        m_StartTime = Time.time;
    }

    private void Update() {
        // Comparing against the last refresh time limits the GameData reads to about five per
        // second instead of every frame.
        if (Time.time - m_StartTime > 0.2f) {
            m_StartTime = Time.time;
            if (m_TxtRes != null) {
                // A type with no case below, such as None, leaves the label empty.
                string str = string.Empty;
                switch (resType) {
                    case ResourceType.Gold:
                        str = string.Empty + GameData.GetInstance().money;
                        break;
                    case ResourceType.Gem:
                        str = string.Empty + GameData.GetInstance().gem;
                        break;
                    case ResourceType.Energy:
                        // Energy is shown as current over maximum, for example 12/40.
                        str = GameData.GetInstance().playerEnergy + "/" + GameData.GetInstance().playerMaxEnergy;
                        break;
                    case ResourceType.AwakenStone:
                        str = string.Empty + GameData.GetInstance().awakenstone;
                        break;
                    case ResourceType.DungeonScore:
                        str = string.Empty + GameData.GetInstance().dungeonscore;
                        break;
                    case ResourceType.ArenaScore:
                        str = string.Empty + GameData.GetInstance().arenascore;
                        break;
                    case ResourceType.FriendshipPoint:
                        str = string.Empty + GameData.GetInstance().friendshipPoint;
                        break;
                    case ResourceType.DungeonEventCoin:
                        str = string.Empty + GameData.GetInstance().GetItemNum(g.formula.GFormula.runIntFormula(ConstantData.Frm_Dungeon_Activty_Shop_Coin_ID), GameData.GetInstance().Player.items);
                        break;
                    case ResourceType.CollectionCoin:
                        str = string.Empty + GameData.GetInstance().collectionCoinNow;
                        break;

                }

                m_TxtRes.text = str;
            }

            if (m_BtnPurchase != null) {
                // The button is hidden for None and for the score, stone, point and coin types,
                // none of which has a handler in the click delegate.
                m_BtnPurchase.gameObject.SetActive(resType != ResourceType.None && resType != ResourceType.ArenaScore && resType != ResourceType.DungeonScore && resType != ResourceType.AwakenStone && resType != ResourceType.FriendshipPoint && resType != ResourceType.CollectionCoin && resType != ResourceType.DungeonEventCoin);
            }

        }
    }
}
