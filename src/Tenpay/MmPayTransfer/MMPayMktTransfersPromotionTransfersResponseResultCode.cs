namespace Sellaro.Weixin.Tenpay.MmPayTransfer
{
    /// <summary>
    /// Error codes of the transfer payout; FATAL_ERROR cannot be retried.
    /// </summary>
    public enum MMPayMktTransfersPromotionTransfersResponseResultCode
    {
        SUCCESS,
        /// <summary>
        /// wxappid或openid没有在此wxappid之下的权限
        /// </summary>
        NO_AUTH,
        /// <summary>
        /// 此单金额超过了限制请参考api文档前面的说明调整，单笔金额超过了限制,单笔5000.00元；如果一个商户给同一个实名用户转帐,单日5000.00元.
        /// </summary>
        AMOUNT_LIMIT,
        /// <summary>
        /// 产品参数不符合规则,输入项检验错误
        /// </summary>

        PARAM_ERROR,
        /// <summary>
        /// 指定的openid找不到对应的appid
        /// </summary>
        OPENID_ERROR,
        /// <summary>
        /// 付款失败(这个概率比较低)
        /// </summary>
        SEND_FAILED,
        /// <summary>
        /// 商户余额不足
        /// </summary>
        NOTENOUGH,
        /// <summary>
        /// 系统错误(这个概率比较低)
        /// </summary>
        SYSTEMERROR,
        /// <summary>
        /// 名字不匹配
        /// </summary>
        NAME_MISMATCH,
        /// <summary>
        /// 检测签名失败
        /// </summary>
        SIGN_ERROR,
        /// <summary>
        /// 解析xml失败数
        /// </summary>
        XML_ERROR,
        /// <summary>
        /// 致命错误，不能重试的错误 
        /// </summary>
        FATAL_ERROR,
        /// <summary>
        /// 频率限制 
        /// </summary>
        FREQ_LIMIT,
        /// <summary>
        /// 受限于微信用户自身的金额限制
        /// </summary>
        MONEY_LIMIT,
        /// <summary>
        /// ca校验错误
        /// </summary>
        CA_ERROR,
        /// <summary>
        /// V2版本的openid被判为高风险禁止使用
        /// </summary>
        V2_ACCOUNT_SIMPLE_BAN,
        /// <summary>
        /// 请求参数不是有效的utf8编码
        /// </summary>
        PARAM_IS_NOT_UTF8,
        /// <summary>
        /// 已经超过此商户号每天最大付款量
        /// </summary>
        SENDNUM_LIMIT,
        /// <summary>
        /// 收款方非实名的user账户无法收款
        /// </summary>
        RECV_ACCOUNT_NOT_ALLOWED,
        /// <summary>
        /// 未开通企业付款到银行卡功能
        /// </summary>
        PAY_CHANNEL_NOT_ALLOWED
    }
}
