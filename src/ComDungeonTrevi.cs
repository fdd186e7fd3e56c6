/*
 * Shows one dungeon trevi offer from a server PDungeonTrevi. SetTrevi stores the offer, can swap
 * the coin icon for an item table icon, and then calls RefreshUI with the player's coin count.
 * RefreshUI writes the localized description and the price, turning the price red when it exceeds
 * the coins held. A price of -1 instead shows a localized text, hides topImg, greys and centers
 * the label and makes the coin icon fully transparent.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
using legend.battle.logic;

public class ComDungeonTrevi : MonoBehaviour
{
    [SerializeField]
    private Text descriptionTxt;
    [SerializeField]
    private Text costTxt;
    [SerializeField]
    private Image topImg;
    [SerializeField]
    private Image coinImg;

    private com.tellaren.legend.net.protocol.PDungeonTrevi trevi;
    public void SetTrevi(com.tellaren.legend.net.protocol.PDungeonTrevi pTrevi, int coinNum, int treviCoinId = -1)
    {
        trevi = pTrevi;
        // The default -1 keeps the coin sprite already set on coinImg.
        if (treviCoinId != -1)
        {
            PNGs.SetImage(coinImg, legend.battle.logic.ItemReader.GetInstance().GetTable(treviCoinId).icon + "", true);
        }
        RefreshUI(coinNum);
    }

    void RefreshUI(int coinNum)
    {
        if (trevi != null)
        {
            Debug.Log("trevi bufID:" + trevi.bufId);
            g.txt.TXTFactory.TXTdungeontrevi table = DungeonTreviReader.GetInstance().GetTable(trevi.bufId);
            if (descriptionTxt != null)
            {
                string des = LocalizationManager.GetInstance().GetString(table.description);
                // Swaps one green rich-text color in the localized description for a lighter
                // green.
                if (des.Contains("color=#16a509"))
                {
                    des = des.Replace("color=#16a509", "color=#acf68f");   
                }
                descriptionTxt.text ="" +des;
            }
            if (costTxt != null)
            {
                if (trevi.price != -1)
                {
                    costTxt.text = "" + trevi.price;
                    // Red marks a price above the coins held, e.g. price 50 with 30 coins.
                    if (trevi.price > coinNum)
                    {
                        costTxt.color = new Color(247 / 255f, 58 / 255f, 47 / 255f);
                    }
                }
                else
                {
                    costTxt.text = LocalizationManager.GetInstance().GetString("${LOC_DUNGEON_UI_SHOP_4}");
                    topImg.gameObject.SetActive(false);
                    costTxt.color = new Color(137 / 255f, 137 / 255f, 137 / 255f);
                    // Moves the label to x 0, taking the place of the now-transparent coin icon.
                    costTxt.transform.localPosition = new Vector2(0f, costTxt.transform.localPosition.y);
                    coinImg.color = new Color(1f, 1f, 1f, 0f);
                }
            }
        }
    }
}
