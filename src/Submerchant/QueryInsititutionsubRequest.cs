/*
 * Writes the request body for looking up submerchants: app id, merchant id and submerchant id as
 * three children of an xml element, in that order.
 */
using System.Xml.Linq;
using Sellaro.Xml;

namespace Sellaro.Weixin.Submerchant
{
    public class QueryInsititutionsubRequest : IXmlSerializableObject, ISingable
    {
        public string AppId { get; set; }
        public string MerchantId { get; set; }
        public string SubMerchantId { get; set; }

        public XElement ToXml()
        {
            return new XElement("xml",
                new XElement("appid", AppId),
                new XElement("mch_id", MerchantId),
                new XElement("sub_mch_id", SubMerchantId)
                );
        }
    }
}
