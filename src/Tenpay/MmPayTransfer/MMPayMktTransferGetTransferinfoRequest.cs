/*
 * Request that looks up a transfer by the merchant's own trade number. ToXml writes the body,
 * GetUri gives the fixed endpoint, and MMPayMktTransferGetTransferinfoResponse is the reply type.
 */
using System.Xml.Linq;

namespace Sellaro.Weixin.Tenpay.MmPayTransfer
{
    public class MMPayMktTransferGetTransferinfoRequest : XmlTenpayRequest<MMPayMktTransferGetTransferinfoResponse>
    {
        public string AppId { get; set; }

        public string MerchantId { get; set; }

        public string PartnerTradeNo { get; set; }

        public string Nonce { get; set; }

        /// <summary>
        /// Nonce is not generated here, unlike in PayUnifiedOrderRequest; an unset Nonce gives an
        /// empty nonce_str.
        /// </summary>
        public override XElement ToXml()
        {
            return new XElement("xml",
                new XElement("appid", AppId),
                new XElement("mch_id", MerchantId),
                new XElement("nonce_str", Nonce),
                new XElement("partner_trade_no", PartnerTradeNo)
                );
        }

        public override string GetUri()
        {
            return "https://api.mch.weixin.qq.com/mmpaymkttransfers/gettransferinfo";
        }
    }
}
