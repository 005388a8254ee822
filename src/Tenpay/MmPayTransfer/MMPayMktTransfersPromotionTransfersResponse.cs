/*
 * Reads the reply to a user transfer into properties. The app and merchant ids come from mch_appid
 * and mchid, the same names the transfer request writes, and PaymentNo holds the reply's own
 * payment number.
 */
using System;
using System.Xml.Linq;
using Sellaro.Utility;

namespace Sellaro.Weixin.Tenpay.MmPayTransfer
{
    public class MMPayMktTransfersPromotionTransfersResponse : TenpayResponse
    {
        public DateTime? PaymentTime { get; set; }

        public string PaymentNo { get; set; }

        public string PartnerTradeNo { get; set; }

        public string NonceStr { get; set; }

        public string DeviceInfo { get; set; }

        public string MerchantId { get; set; }

        public string AppId { get; set; }

        protected override void OnFromXml(XElement data)
        {
            AppId = data.Element("mch_appid", "");
            MerchantId = data.Element("mchid", "");
            DeviceInfo = data.Element("device_info", "");
            NonceStr = data.Element("nonce_str", "");
            PartnerTradeNo = data.Element("partner_trade_no", "");
            PaymentNo = data.Element("payment_no", "");
            // PaymentTime is nullable and takes the ToDateTime result without a .Value check.
            PaymentTime = data.Element("payment_time", "").ToDateTime();
        }
    }
}
