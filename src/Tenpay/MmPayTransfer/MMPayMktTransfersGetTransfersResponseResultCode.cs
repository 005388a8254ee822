namespace Sellaro.Weixin.Tenpay.MmPayTransfer
{
    /// <summary>
    /// Error codes of the transfer query call; SUCCESS is member 0 and so is the default.
    /// </summary>
    public enum MMPayMktTransfersGetTransfersResponseResultCode
    {
        SUCCESS,
        /// <summary>
        /// CA证书出错
        /// </summary>
        CA_ERROR,
        /// <summary>
        /// 签名错误
        /// </summary>
        SIGN_ERROR,
        /// <summary>
        /// 频率超限
        /// </summary> 
        FREQ_LIMIT,
        /// <summary>
        /// 请求的xml格式错误,或者post请求中没有xml
        /// </summary>
        XML_ERROR,
        /// <summary>
        /// 请求的xml中相应参数的检测错误
        /// </summary>
        PARAM_ERROR,
        /// <summary>
        /// 系统错误
        /// </summary>
        SYSTEMERROR,
        /// <summary>
        /// 此单未找到 
        /// </summary> 
        NOT_FOUND
    }
}
