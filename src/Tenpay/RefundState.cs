namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// State of a refund; Success is member 0 and so is the default.
    /// </summary>
    public enum RefundState
    {
        Success,
        /// <summary>
        /// 交易关闭，资金退回原账户 
        /// </summary>
        Refundclose,
        /// <summary>
        /// 退款处理中，稍后通过退款查询接口查看退款状态。 
        /// </summary>
        Processing
    }
}
