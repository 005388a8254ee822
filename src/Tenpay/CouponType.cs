namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// Coupon kind in payment results.
    /// </summary>
    public enum CouponType
    {
        /// <summary>
        /// CASH--充值代金券 
        /// </summary>
        CASH,
        /// <summary>
        /// NO_CASH---非充值优惠券 
        /// </summary>
        NO_CASH
    }
}
