namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// Refund route; Original is the only member.
    /// </summary>
    public enum WeixinRefundType
    {
        /// <summary>
        /// 默认是原路退回 
        /// </summary>
        Original,
    }
}
