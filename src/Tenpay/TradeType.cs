namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// Starts at 1, so default(TradeType) is not a valid trade type.
    /// </summary>
    public enum TradeType
    {
        /// <summary>
        /// 公众号支付
        /// </summary>
        JSAPI = 1,
        /// <summary>
        /// 扫码支付
        /// </summary>
        NATIVE,
        /// <summary>
        /// APP支付
        /// </summary>
        APP,
        /// <summary>
        /// 刷卡支付
        /// </summary>
        MicroPay,
        /// <summary>
        /// H5支付
        /// </summary>
        MWEB
    }
}
