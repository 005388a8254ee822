namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// Error codes of the card-swipe payment call; the members with no note mark app or merchant
    /// problems and a reused order number.
    /// </summary>
    public enum MicroPayErrorCode
    {
        /// <summary>
        /// SYSTEMERROR--系统繁忙，收银员核实订单状态
        /// </summary>
        SystemError,
        /// <summary>
        /// PARAM_ERROR -- 参数错误
        /// </summary>
        ParamError,
        /// <summary>
        /// ORDERPAID -- 订单已支付
        /// </summary>
        OrderPaid,
        /// <summary>
        /// NOAUTH -- 商户无权限
        /// </summary>
        NoAuth,
        /// <summary>
        /// AUTHCODEEXPIRE -- 二维码过期请用户刷新再试
        /// </summary>
        AuthCodeexpire,
        /// <summary>
        /// NOTENOUGH -- 余额不足 
        /// </summary>
        NotEnough,
        /// <summary>
        /// NOTSUORTCARD -- 不支持卡类型 
        /// </summary>
        NotSuportCard,
        /// <summary>
        /// ORDERCLOSED -- 订单已关闭
        /// </summary>
        OrderClosed,
        /// <summary>
        /// ORDERREVERSED -- 订单已撤销
        /// </summary>
        OrderReversed,
        /// <summary>
        /// BANKERROR -- 银行系统异常
        /// </summary>
        BankError,
        /// <summary>
        /// USERPAYING -- 用户支付中，需要输入密码
        /// </summary>
        UserPaying,
        /// <summary>
        /// AUTH_CODE_ERROR -- 授权码参数错误 
        /// </summary>
        AuthCodeError,
        /// <summary>
        /// AUTHCODEINVALID -- 授权码检验错误
        /// </summary>
        AuthCodeInvalid,
        /// <summary>
        /// XML_FORMAT_ERROR -- XML格式错误
        /// </summary>
        XmlFormatError,
        /// <summary>
        /// REQUIRE_POST_METHOD -- 未使用post传递参数
        /// </summary>
        RequirePostMethod,
        /// <summary>
        /// SIGNERROR -- 签名错误
        /// </summary>
        SignError,
        /// <summary>
        /// LACK_PARAMS -- 缺少必要的请求参数
        /// </summary>
        LackParams,
        /// <summary>
        /// NOT_UTF8 -- 未使用指定编码格式
        /// </summary>
        NotUtf8,
        /// <summary>
        /// BUYER_MISMATCH -- 支付帐号错误 
        /// </summary>
        BuyerMismatch,
        /// <summary>
        /// The last four members have no note; their names describe the error they stand for.
        /// </summary>
        AppidNotExist,
        MchidNotExist,
        OutTradeNoUsed,
        AppidMchidNotMatch
    }
}
