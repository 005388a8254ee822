/*
 * Builds the XML body of an exchange rate query from the merchant identifiers, a currency and a
 * day.
 */
using System;
using System.Xml.Linq;
using Sellaro.Xml;

namespace Sellaro.Weixin.Tenpay
{
    public class QueryExchageRateRequest : IXmlSerializableObject, ISingable
    {
        public QueryExchageRateRequest()
        {
        }

        public string AppId { get; set; }

        public string MerchantId { get; set; }

        public string SubMerchantId { get; set; }

        public FeeType FeeType { get; set; }

        public DateTime Date { get; set; }

        public XElement ToXml()
        {
            // fee_type is the enum name in upper case, and date is eight digits, year then month
            // then day, with no separators.
            return new XElement("xml",
                new XElement("appid", AppId),
                new XElement("mch_id", MerchantId),
                new XElement("sub_mch_id", SubMerchantId),
                new XElement("fee_type", FeeType.ToString().ToUpperInvariant()),
                new XElement("date", Date.ToString("yyyyMMdd")));
        }
    }
}
