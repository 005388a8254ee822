namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// Error codes of the refund call; the notes say whether to retry with the same order number or
    /// a new one.
    /// </summary>
    public enum RefundErrorCode
    {
        /// <summary>
        /// This member has no note and sits first, so it takes the value 0.
        /// </summary>
        REFUND_FEE_MISMATCH,
        /// <summary>
        /// 系统错误，需用相同参数重试 
        /// </summary>
        SYSTEMERROR,
        /// <summary>
        /// 业务错误。用新单号重试
        /// </summary>
        BIZERR_NEED_RETRY,
        /// <summary>
        /// 订单已经超过可退款的最大期限(支付后一年内可退款) 
        /// </summary>
        TRADE_OVERDUE,
        /// <summary>
        /// 请确保该笔交易是否已退款
        /// </summary>
        ERROR,
        /// <summary>
        /// 该笔退款所属账户被冻结，金额无法退给用户 
        /// </summary>
        USER_ACCOUNT_ABNORMAL,
        /// <summary>
        /// 提交退款请求受限，请于1分钟后重试
        /// </summary>
        INVALID_REQ_TOO_MUCH,
        /// <summary>
        /// 请确定商户号下的金额是否足够
        /// </summary>
        NOTENOUGH,
        /// <summary>
        /// 请检查交易单号存在且是否为原交易单号 
        /// </summary>
        INVALID_TRANSACTIONID,
        /// <summary>
        /// 请求参数错误 
        /// </summary>
        PARAM_ERROR,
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
        SIGNERROR,
        /// <summary>
        /// XML格式错误
        /// </summary>
        XML_FORMAT_ERROR
    }
}
