/*
 * Carries an exchange-rate query and writes it as the flat xml element that TenpayClient signs and
 * posts to the exchange-rate endpoint.
 */
using System;
using System.Xml.Linq;

namespace Sellaro.Weixin.Pay
{
    public class QueryExchageRateRequest : Sellaro.Xml.IXmlSerializableObject, ISingable
    {
        public string AppId { get; set; }
        public string MerchantId { get; set; }
        public string SubMerchantId { get; set; }
        public FeeType FeeType { get; set; }
        public DateTime Date { get; set; }

        public XElement ToXml()
        {
            // The currency is sent as its upper-case enum name and the date as eight digits in
            // year, month, day order.
            return new XElement("xml",
               new XElement("appid", AppId),
               new XElement("mch_id",MerchantId),
               new XElement("sub_mch_id",SubMerchantId),
               new XElement("fee_type",FeeType.ToString().ToUpperInvariant()),
               new XElement("date",Date.ToString("yyyyMMdd"))
                );
        }
    }
}
