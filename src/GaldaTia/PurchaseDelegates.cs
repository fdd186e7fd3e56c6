/*
 * Purchase callback signatures: an already-owned notice, result delivery, and local provisioning
 * by product names.
 */
namespace GaldaTia
{
    public delegate void PurchaseAlreadyOwnedDelegate();

    public delegate void PurchaseCallbackDelegate(FrPurchaseResult result);

    public delegate void PurchaseLocalProvideDelegate(string[] productNameArray);
}
