namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// Which orders a bill download returns.
    /// </summary>
    public enum ExternalBillType
    {
        /// <summary>
        /// 此项不填默认返回商户号下的全部订单信
        /// </summary>
        All,
        /// <summary>
        /// 返回当日成功支付的订单
        /// </summary>
        Success,
        /// <summary>
        /// 返回当日退款订单
        /// </summary>
        Refund,
        /// <summary>
        /// 已废弃，请用REFUND代替 
        /// </summary>
        RechargeRefund
    }
}
