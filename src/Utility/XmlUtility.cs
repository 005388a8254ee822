using Sellaro.Xml;
using System.Xml.Linq;

namespace Sellaro.Weixin.Utility
{
    /// <summary>
    /// Xml帮助类
    /// </summary>
    public static class XmlUtility
    {
        /// <summary>
        /// 获取签名
        /// </summary>
        public static string GetSign(this XElement xml)
        {
            // Returns null when there is no sign element.
            return xml.Element("sign")?.Value;
        }
        /// <summary>
        /// 验证是否符合签名
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="apiKey"></param>
        /// <param name="signType"></param>
        /// <returns></returns>
        public static bool VerifySign(this XElement xml,string apiKey, string signType)
        {
            // Re-signs the same XML and compares the result ordinally, so case matters, against
            // the received sign.
            return string.Equals(GetSign(xml.SignAsWeixinPay(apiKey, signType)), GetSign(xml));
        }
        /// <summary>
        /// 根据微信支付接口签名方式签名
        /// </summary>
        /// <param name="root">根</param>        
        /// <param name="key"></param>
        /// <param name="signType"></param>
        public static XElement SignAsWeixinPay(this XElement root,  string key, string signType = "HMAC-SHA256")
        {
            // Only the exact lower-case "md5" selects MD5. Any other value, including "MD5", uses
            // HMAC-SHA256.
            if (signType == "md5")
            {
                return Sellaro.Utility.XmlUtility.Sign(root, new WeixinMd5PayXmlSign(key));
            }
            return Sellaro.Utility.XmlUtility.Sign(root, new WeixinSha256PayXmlSign(key));
        }
    }
}
