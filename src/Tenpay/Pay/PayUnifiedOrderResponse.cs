/*
 * Copies the order reply into string properties. The echoed ids use the same property names as
 * PayUnifiedOrderRequest, so mch_id lands in MerchantName and sub_mch_id in SubMerchantName.
 */
using System.Xml.Linq;
using Sellaro.Utility;

namespace Sellaro.Weixin.Tenpay.Pay
{
    public class PayUnifiedOrderResponse : TenpayResponse, ISingable
    {
        public string AppId { get; set; }

        public string MerchantName { get; set; }

        public string SubAppId { get; set; }

        public string SubMerchantName { get; set; }

        public string DeviceInfo { get; set; }

        public string Nonce { get; set; }

        public string TradeType { get; set; }

        public string PrepayId { get; set; }

        public string CodeUrl { get; set; }

        public string MwebUrl { get; set; }

        protected override void OnFromXml(XElement data)
        {
            this.AppId = data.Element("appid", "");
            this.MerchantName = data.Element("mch_id", "");
            this.SubAppId = data.Element("sub_appid", "");
            this.SubMerchantName = data.Element("sub_mch_id", "");
            this.DeviceInfo = data.Element("device_info", "");
            this.Nonce = data.Element("nonce_str", "");
            // TradeType is kept as plain text here and is not parsed into the TradeType enum that
            // the request uses.
            this.TradeType = data.Element("trade_type", "");
            // Each of these three values is read with an empty-string fallback.
            this.PrepayId = data.Element("prepay_id", "");
            this.CodeUrl = data.Element("code_url", "");
            this.MwebUrl = data.Element("mweb_url", "");
        }
    }
}
