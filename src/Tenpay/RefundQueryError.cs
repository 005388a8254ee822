namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// Error codes of the refund query call; Success is member 0 and so is the default.
    /// </summary>
    public enum RefundQueryError
    {
        Success,
        /// <summary>
        /// 系统错误，请重试 
        /// </summary>
        SYSTEMERROR,
        /// <summary>
        /// 退款订单查询失败 
        /// </summary>
        REFUNDNOTEXIST,
        /// <summary>
        /// 请检查交易单号存在且是否为原交易单号 
        /// </summary>
        INVALID_TRANSACTIONID,
        /// <summary>
        /// 请求参数错误 
        /// </summary>
        PARAMERROR,
        /// <summary>
        /// APPID不存在 
        /// </summary>
        APPID_NOT_EXIST,
        /// <summary>
        /// MCHID不存在
        /// </summary>
        MCHID_NOT_EXIST,
        /// <summary>
        /// 未使用POST传递参数 
        /// </summary>
        REQUIRE_POST_METHOD,
        /// <summary>
        /// 签名错误
        /// </summary>
        SignError,
        /// <summary>
        /// XML格式错误
        /// </summary>
        XML_FORMAT_ERROR
    }
}
