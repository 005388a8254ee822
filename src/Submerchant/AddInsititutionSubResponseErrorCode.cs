namespace Sellaro.Weixin.Submerchant
{
    /// <summary>
    /// Error codes returned when a submerchant is added.
    /// </summary>
    public enum AddInsititutionSubResponseErrorCode
    {
        /// <summary>
        /// 无效请求。本次请求不合法，请仔细检查 
        /// </summary>
        InvalidRequest,
        /// <summary>
        /// 对本次请求签名校验失败，请登录微信支付商户平台检查API安全设置和对应的Appid与OpenID是否匹配。 
        /// </summary>
        SignError,
        /// <summary>
        /// 参数错误，提交内容不符合格式要求。 
        /// </summary>
        ParamError,
        /// <summary>
        /// 系统错误 
        /// </summary>
        SystemError
    }
}
