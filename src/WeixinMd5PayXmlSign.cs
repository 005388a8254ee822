/*
 * Signs an XML element in place with an MD5 signature built from its child elements and the key
 * given at construction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using Sellaro.Utility;
using Sellaro.Xml;

namespace Sellaro.Weixin
{
    /// <inheritdoc />
    /// <summary>
    /// 微信支付  MD5签名
    /// </summary>
    public class WeixinMd5PayXmlSign : IXmlSign
    {
        private readonly string _key;

        /// <inheritdoc />
        /// <summary>
        /// 初始化 <see cref="T:Sellaro.Weixin.WeixinMd5PayXmlSign" /> 类的新实例
        /// </summary>
        [DebuggerStepThrough]
        public WeixinMd5PayXmlSign(string key)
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
            // The old sign element is removed so that it neither enters the new hash nor appears
            // twice.
            if (root.Element("sign") != null)
            {
                root.Element("sign").Remove();
            }

            // The pairs go to WxSignByMd5, which drops whitespace values and sign, sorts names
            // ordinally and appends the key. For example, appid=wx1 and nonce=abc with key K hash
            // appid=wx1&nonce=abc&key=K into uppercase hex.
            var signArray = root.SortByElementNames().TrimEmpty().Where(x => !String.IsNullOrWhiteSpace(x.Value)).Elements().Select(x => new KeyValuePair<string, string>(x.Name.ToString(), x.Value));
            var sign = signArray.WxSignByMd5(_key);
            root.Add(new XElement("sign", sign));
        }
    }
}
