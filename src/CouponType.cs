/*
 * Two coupon kinds as named constants: CASH and NO_CASH.
 */
namespace Sellaro.Weixin
{
    public enum CouponType
    {
        CASH,
        NO_CASH
    }
}
