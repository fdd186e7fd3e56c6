using UnityEngine.UI;

/// <summary>
/// Text that shows inline images written as quad tags (see UIRefreshArenaRivalDialog.SetMsg); the text
/// itself is kept as set.
/// </summary>
public class LinkImageText : Text
{
}
