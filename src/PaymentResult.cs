namespace Sellaro.Weixin
{
    /// <summary>
    /// Payment outcome; the names match the wire values exactly.
    /// </summary>
    public enum PaymentResult
    {
        /// <summary>
        /// 支付成功
        /// </summary>
        SUCCESS,
        /// <summary>
        /// 支付失败
        /// </summary>
        FAIL
    }
}
