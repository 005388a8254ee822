using Sellaro.Utility;
using System;

namespace Sellaro.Weixin.Utility
{
    /// <summary>
    /// 工具类
    /// </summary>
    public static class WxUtility
    {
        /// <summary>
        /// 小程序前端签名生成 
        /// </summary>
        /// <param name="appId">小程序或公众号App Id</param>
        /// <param name="prepayId">预支付ID RquestMiniProgPayAsync或者RquestMiniProgPayAsync的返回值</param>
        /// <param name="payKey">商户支付密钥</param>
        public static object SignMiniProgPay(string appId,string prepayId,string payKey)
        {
            // Format "N" gives 32 hex digits without hyphens.
            var noncestr = Guid.NewGuid().ToString("N");
            // Seconds since the Unix epoch. The same value is signed and returned.
            var timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // Keys are in alphabetical order and the key is appended last. These values must match
            // the returned fields exactly or the signature will not verify.
            var waitSignStr = $"appId={appId}&nonceStr={noncestr}&package=prepay_id={prepayId}&signType=HMAC-SHA256&timeStamp={timestamp}&key={payKey}";

            return new
            {
                appId = appId,
                nonceStr = noncestr,
                package = "prepay_id=" + prepayId,
                signType = "HMAC-SHA256",
                timeStamp = timestamp.ToString(),
                paySign = ByteArrayHelper.ToHexString(StringUtility.HmacSha256(waitSignStr, payKey)).ToUpper()
            };
        }
    }
}
