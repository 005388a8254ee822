using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Sellaro.Security;
using Sellaro.Weixin.Utility;

namespace Sellaro.Weixin
{
    /// <summary>
    /// The top-level fields of a payment reply, by element name.
    /// </summary>
    public class WeixinData : Dictionary<string, string>
    {
        public static WeixinData LoadFromXml(string text)
        {
            var data = new WeixinData();
            foreach (var element in XElement.Parse(text).Elements())
            {
                data[element.Name.LocalName] = element.Value;
            }
            return data;
        }

        /// <summary>
        /// True when the received sign matches the one computed with the key, as
        /// XmlUtility.VerifySign checks it.
        /// </summary>
        public bool VerifySign(string key)
        {
            return new XElement("xml", this.Select(x => new XElement(x.Key, x.Value))).VerifySign(key, SignType.HmacSha256);
        }
    }
}
