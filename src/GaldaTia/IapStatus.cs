/*
 * Purchase states in which, unlike FrIapStatus, 0 is NONE and SUCCESS is 1.
 */
namespace GaldaTia
{
    public enum IapStatus
    {
        NONE = 0,
        SUCCESS = 1,
        IS_PURCHASING = 2,
        GET_ORDER_TIMEOUT = 3,
        UNKNOW = 4,
        PURCHASE_FAIL = 50,
        PURCHASE_CANCEL = 51,
        AUTHORIZE_FAIL = 52,
        VALIDATE_TIMEOUT = 53,
    }
}
