/*
 * Builds the request that splits the amount of one transaction among several receivers, and reads
 * the reply. SetReceivers turns a list of ProfitSharingReceiver objects into one camel-cased JSON
 * array. ToXml places that array in the receivers element beside the transaction id and
 * out_order_no. The client signs and posts the body, and PayProfitSharingResponse picks out the
 * ids once TenpayResponse.FromXml has seen SUCCESS in both codes.
 */
using System;
using System.Xml.Linq;
using Sellaro.Utility;
using Sellaro.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Sellaro.Weixin.Tenpay.Pay
{
    public class PayProfitSharingRequest : XmlTenpayRequest<PayProfitSharingResponse>
    {
        public const string DeviceInfoWeb = "WEB";

        /// <summary>
        /// Uses the same per-request Guid nonce, in N format, as the add-receiver request.
        /// </summary>
        public PayProfitSharingRequest()
        {
            Nonce = Guid.NewGuid().ToString("N");
        }
        
        public static PayUnifiedOrderRequest CreateJsapi()
        {
            return new PayUnifiedOrderRequest()
            {
                TradeType = TradeType.JSAPI,
                DeviceInfo = DeviceInfoWeb
            };
        }
        
        public override string GetUri()
        {
            return "https://api.mch.weixin.qq.com/secapi/pay/profitsharing";
        }

        public string AppId { get; set; }
        public string BrandMchId { get; set; }
        public string MchId { get; set; }
        public string SubAppId { get; set; }
        public string SubMchId { get; set; }
        public string Nonce { get; set; }
        public string TransactionId { get; set; }
        public string OutOrderNo { get; set; }
        public string Receivers { get; set; }

        /// <summary>
        /// With params, callers can pass receivers inline. They are written as one JSON array in
        /// call order, and a call with no arguments gives an empty array, [].
        /// </summary>
        public void SetReceivers(params ProfitSharingReceiver[] receivers)
        {
            Receivers = JsonConvert.SerializeObject(receivers,
                new JsonSerializerSettings() { ContractResolver = new CamelCasePropertyNamesContractResolver() });
        }
        
        /// <summary>
        /// Every element is written even when empty; a Receivers value never set by SetReceivers
        /// yields an empty receivers element.
        /// </summary>
        public override XElement ToXml()
        {
            return new XElement("xml",
                new XElement("appid", AppId),
                new XElement("mch_id", MchId),
                new XElement("sub_appid", SubAppId),
                new XElement("sub_mch_id", SubMchId),
                new XElement("brand_mch_id", BrandMchId),
                new XElement("nonce_str", Nonce),
                new XElement("transaction_id", TransactionId),
                new XElement("out_order_no", OutOrderNo),
                new XElement("receivers", Receivers)
            );
        }
    }

    /// <summary>
    /// One entry of the receivers array; Amount is an int and is serialized as a JSON number under
    /// the key amount.
    /// </summary>
    public class ProfitSharingReceiver
    {
        public const string TYPE_MERCHANT_ID = "MERCHANT_ID";
        public const string TYPE_PERSONAL_OPENID = "PERSONAL_OPENID";
        public const string TYPE_PERSONAL_SUB_OPENID = "PERSONAL_SUB_OPENID";


        /// <summary>
        /// Only the OpenId factory accepts a Name; the other two leave it null, which still appears
        /// in the JSON as name: null.
        /// </summary>
        public static ProfitSharingReceiver Merchant(string merchantId, int amount, string description)
        {
            return new ProfitSharingReceiver()
            {
                Type = TYPE_MERCHANT_ID,
                Account = merchantId,
                Amount = amount,
                Description = description
            };
        }

        public static ProfitSharingReceiver OpenId(string openId, int amount, string description, string name = null)
        {
            return new ProfitSharingReceiver()
            {
                Type = TYPE_PERSONAL_OPENID,
                Account = openId,
                Amount = amount,
                Description = description,
                Name = name
            };
        }

        public static ProfitSharingReceiver SubOpenId(string subOpenId, int amount, string description)
        {
            return new ProfitSharingReceiver()
            {
                Type = TYPE_PERSONAL_SUB_OPENID,
                Account = subOpenId,
                Amount = amount,
                Description = description
            };
        }

        public string Type { get; set; }
        public string Account { get; set; }
        public int Amount { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Reply fields are kept as strings; OrderId is read from order_id, alongside the echoed
    /// transaction_id and out_order_no.
    /// </summary>
    public class PayProfitSharingResponse : TenpayResponse, ISingable
    {
        protected override void OnFromXml(XElement data)
        {
            MchId = data.Element("mch_id", "");
            BrandMchId = data.Element("sub_mch_id", "");
            BrandMchId = data.Element("brand_mch_id", "");
            AppId = data.Element("appid", "");
            SubAppId = data.Element("sub_appid", "");
            Nonce = data.Element("nonce_str", "");


            TransactionId = data.Element("transaction_id", "");
            OutOrderNo = data.Element("out_order_no", "");
            OrderId = data.Element("order_id", "");
        }

        public string AppId { get; set; }
        public string MchId { get; set; }
        public string SubAppId { get; set; }
        public string BrandMchId { get; set; }
        public string TransactionId { get; set; }
        public string Nonce { get; set; }
        public string OutOrderNo { get; set; }
        public string OrderId { get; set; }
    }
}
