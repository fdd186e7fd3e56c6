/*
 * Refreshes the inherited help view with the game's help category list.
 */
using UnityEngine;

public class UIHelp : UIBaseHelp
{
    public void Refresh()
    {
        Refresh(GameData.GetInstance().GetHelpCategoryList());
    }
}
