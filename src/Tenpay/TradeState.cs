namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// State of an order; Success is member 0 and so is the default.
    /// </summary>
    public enum TradeState
    {
        /// <summary>
        /// 支付成功
        /// </summary>
        Success,
        /// <summary>
        /// 转入退款
        /// </summary>
        Refund,
        /// <summary>
        /// 未支付
        /// </summary>
        NotPay, 
        /// <summary>
        /// 已关闭
        /// </summary>
        Closed,
        /// <summary>
        /// 已撤销
        /// </summary>
        Revoked,
        /// <summary>
        /// 用户正在支付中
        /// </summary>
        UserPaying,
        /// <summary>
        /// 已失败
        /// </summary>
        PayError
    }
}
