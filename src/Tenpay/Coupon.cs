/*
 * Carries one coupon's type, id and amount.
 */
namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// 优惠券
    /// </summary>
    public class Coupon
    {
        public CouponType CouponType { get; set; }
        public string Id { get; set; }
        public decimal Fee { get; set; }
    }
}
