namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// Error codes of the order query call.
    /// </summary>
    public enum OrderQueryErrorCode
    {
        /// <summary>
        /// 此交易订单号不存在 
        /// </summary>
        OrderNotExist,
        /// <summary>
        /// 系统错误
        /// </summary>
        SystemError
    }
}
