/*
 * Base for XML requests: ToXml gives the unsigned body, GetUri gives the endpoint, and T ties each
 * request to its reply type.
 */
using System.Xml.Linq;
using Sellaro.Utility;
using Sellaro.Weixin.Utility;
using Sellaro.Xml;

namespace Sellaro.Weixin.Tenpay
{
    public abstract class XmlTenpayRequest<T> : IXmlSerializableObject
    {
        public abstract XElement ToXml();
        public abstract string GetUri();
    }
}
