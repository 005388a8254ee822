/*
 * Builds the XML body of a refund query from order and refund identifiers and an optional offset.
 * ToXml writes all ten elements in a fixed order, whether or not they are set.
 */
using System.Xml.Linq;
using Sellaro.Xml;

namespace Sellaro.Weixin.Tenpay
{
    public class RefundQuery : IXmlSerializableObject, ISingable
    {
        public string AppId { get; set; }
       
        public string SubAppId { get; set; }
      
        public string MerchantId { get; set; }
       
        public string SubMerchantId { get; set; }
        
        public string Nonce { get; set; }

        public string OutTradeNo { get; set; }

        public string TransactionId { get; set; }

        public string OutRefundNo { get; set; }

        public string RefundId { get; set; }

        public int? Offset { get; set; }

        public XElement ToXml()
        {
            // LINQ to XML treats null content as no content, so a null string or a null Offset
            // yields an empty tag such as <offset /> rather than dropping the element.
            return new XElement("xml",
                new XElement("appid", AppId),
                new XElement("sub_appid", SubAppId),
                new XElement("mch_id", MerchantId),
                new XElement("sub_mch_id", SubMerchantId),
                new XElement("nonce_str", Nonce),
                new XElement("out_trade_no", OutTradeNo),
                new XElement("transaction_id", TransactionId),
                new XElement("out_refund_no", OutRefundNo),
                new XElement("refund_id", RefundId),
                new XElement("offset", Offset));
        }
    }
}
