using Sellaro.Utility;
using Sellaro.Xml;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;

namespace Sellaro.Weixin
{
    /// <inheritdoc />
    /// <summary>
    /// 微信支付 SHA256 签名
    /// </summary>
    public class WeixinSha256PayXmlSign : IXmlSign
    {
        private readonly string _key;

        /// <inheritdoc />
        /// <summary>
        /// 初始化 <see cref="T:Sellaro.Weixin.WeixinSha256PayXmlSign" /> 类的新实例
        /// </summary>
        [DebuggerStepThrough]
        public WeixinSha256PayXmlSign(string key)
        {
            _key = key;
        }

        /// <inheritdoc />
        /// <summary>
        /// 按微信规范为指定Xml元素签名
        /// </summary>
        /// <param name="root"></param>
        public void Sign(XElement root)
        {
            // Removing the old sign ensures exactly one sign element after re-signing.
            if (root.Element("sign") != null)
            {
                root.Element("sign").Remove();
            }

            // sign_type is set, replacing any earlier one, before the signature is computed, so it
            // is part of the signed fields.
            root.SetElementValue("sign_type", "HMAC-SHA256");
            // Whitespace-only values are excluded here and again inside WxSignByHmacSha256.
            var signArray = root.SortByElementNames().TrimEmpty().Where(x => !String.IsNullOrWhiteSpace(x.Value)).Elements().Select(x => new KeyValuePair<string, string>(x.Name.ToString(), x.Value));
            var sign = signArray.WxSignByHmacSha256(_key);
            // The sign is appended only after computing, so it is never part of its own input.
            root.Add(new XElement("sign", sign));
        }
    }
}
