/// <summary>
/// Button numbers an alert dialog passes to its click listener (see AlertDialogBuilder): the
/// right-hand button is the positive one.
/// </summary>
public static class LegendAlertButton
{
    public const byte Right = Libra.AlertDialog.BUTTON_POSITIVE;
}
