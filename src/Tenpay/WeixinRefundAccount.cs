namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// Source of the refunded funds.
    /// </summary>
    public enum WeixinRefundAccount
    {
        /// <summary>
        /// REFUND_SOURCE_UNSETTLED_FUNDS---未结算资金退款（默认使用未结算资金退款）
        /// 建议使用优先级：REFUND_SOURCE_UNSETTLED_FUNDS > REFUND_SOURCE_RECHARGE_FUNDS
        /// </summary>
        RefundSourceUnsettledFunds,
        /// <summary>
        /// REFUND_SOURCE_RECHARGE_FUNDS---可用余额退款 
        /// </summary>
        RefundSourceRechargeFunds
    }
}
