/*
 * Four payment channels numbered 0 to 3, with ORIGIN as 0.
 */
namespace GaldaTia
{
    public enum FrPayType
    {
        ORIGIN = 0,
        ALIPAY = 1,
        WXPAY = 2,
        IAP = 3,
    }
}
