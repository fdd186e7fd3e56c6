/*
 * Purchase result codes, where 0 is success and the remaining codes each name one failure or
 * in-progress case.
 */
namespace GaldaTia
{
    public enum FrIapStatus
    {
        SUCCESS = 0,
        IS_PURCHASING = 1,
        GET_ORDER_TIMEOUT = 2,
        GET_ORDER_HTTP_ERROR = 3,
        GET_ORDER_EXCEPTION = 4,
        GET_ORDER_ERROR_CODE = 5,
        VALIDATE_HTTP_ERROR = 6,
        VALIDATE_EXCEPTION = 7,
        VALIDATE_ERROR_CODE = 8,
        /// <summary>
        /// Codes from 50 on cover purchase outcomes, leaving 9 to 49 unused.
        /// </summary>
        PURCHASE_FAIL = 50,
        PURCHASE_CANCEL = 51,
        AUTHORIZE_FAIL = 52,
        VALIDATE_TIMEOUT = 53,
        WP_PURCHASE_EXCEPTION = 54,
        WP_PURCHASE_EXCEPTION_NULL = 55,
        /// <summary>
        /// Codes 60 to 63 cover WX payment failures and 65 to 68 cover ALI ones, leaving 64 unused.
        /// </summary>
        WX_PURCHASE_JSON_DATE_INCORRECT = 60,
        WX_PURCHASE_API_NOT_SUPPORTED = 61,
        WX_PURCHASE_JSON_PARSE_EXCEPTION = 62,
        WX_PURCHASE_EXCEPTION = 63,
        ALI_PURCHASE_EXCEPTION = 65,
        ALI_PURCHASE_JSON_DATE_INCORRECT = 66,
        ALI_PURCHASE_PAY_FAILED = 67,
        ALI_PURCHASE_PAY_FAILED_WAIT_CONFIRMATION = 68,
    }
}
