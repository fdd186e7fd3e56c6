/*
 * Shows a dialog for character pieces: an item icon with a count and a pieces marker, plus two
 * localized lines. Esc destroys the dialog's whole GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

public class UICharPiecesDialog : MonoBehaviour
{
    public Text upText;
    public Text downText;
    public ComIcon charPiecesIcon;
    public Button btn_Esc;

	void Start ()
    {
        btn_Esc.onClick.AddListener(() =>
        {
            // The dialog object is destroyed immediately rather than hidden, so it cannot be
            // reopened.
            DestroyImmediate(this.gameObject);
        });
	}

    public void Refresh(int itemID , int num)
    {
        // The icon is built from a one-count item entry, and the real amount is shown separately
        // as a sub-view.
        BaseTxtItemData basic = BaseTxtItemData.Create(itemID, 1, false, 0);
        charPiecesIcon.SetupIcon(LegendItemIcon.Create(basic));
        // For example, num 5 shows "X5".
        charPiecesIcon.AddSubView("num", new LegendSubTxtIcon("X" + num));
        charPiecesIcon.AddSubView("Pieces", new LegendSubPieces());
        // The localized line is formatted with the count and the item's localized name from
        // ItemReader.
        upText.text = LocalizationManager.GetInstance().GetString("${UI_CHA_58}", num, LocalizationManager.GetInstance().GetString(legend.battle.logic.ItemReader.GetInstance().GetTable(itemID).name));
        downText.text = LocalizationManager.GetInstance().GetString("${UI_CHA_59}");
    }

	void Update ()
    {
	
	}
}
