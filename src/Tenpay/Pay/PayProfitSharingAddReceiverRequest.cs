/*
 * Builds the request that registers a profit-sharing receiver and reads back the echoed reply. A
 * caller creates an AddProfitSharingReceiver through one of its factories and passes it to
 * SetReceiver, which stores it as a JSON string. ToXml then embeds that string in the receiver
 * element, and the client signs and posts the result. The response copies the identifiers and the
 * receiver JSON back as plain strings, and only on success, because TenpayResponse.FromXml calls
 * OnFromXml only then.
 */
using System;
using System.Xml.Linq;
using Sellaro.Utility;
using Sellaro.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Sellaro.Weixin.Tenpay.Pay
{
    public class PayProfitSharingAddReceiverRequest : XmlTenpayRequest<PayProfitSharingAddReceiverResponse>
    {
        /// <summary>
        /// Each request gets a fresh nonce of 32 hex digits from a new Guid in N format, with no
        /// hyphens; callers may overwrite it before ToXml.
        /// </summary>
        public PayProfitSharingAddReceiverRequest()
        {
            Nonce = Guid.NewGuid().ToString("N");
        }

        public override string GetUri()
        {
            return "https://api.mch.weixin.qq.com/pay/profitsharingaddreceiver";
        }

        public string AppId { get; set; }
        public string BrandMchId { get; set; }
        public string MchId { get; set; }
        public string SubAppId { get; set; }
        public string SubMchId { get; set; }
        public string Nonce { get; set; }
        public string Receiver { get; set; }

        /// <summary>
        /// Serializes with camel-case property names, so Type, Account and Name become type,
        /// account and name, while relation_type and custom_relation keep their names. A null Name
        /// or custom_relation is still written as null under Json.NET's default settings.
        /// </summary>
        public void SetReceiver(AddProfitSharingReceiver receiver)
        {
            Receiver = JsonConvert.SerializeObject(receiver,
                new JsonSerializerSettings() { ContractResolver = new CamelCasePropertyNamesContractResolver() });
        }

        /// <summary>
        /// All seven elements are always written, even when empty; Receiver stays null and gives an
        /// empty receiver element if SetReceiver was never called.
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
                new XElement("receiver", Receiver)
            );
        }
    }

    /// <summary>
    /// Shape of the single receiver sent as JSON; its property names become the wire names after
    /// camel casing.
    /// </summary>
    public class AddProfitSharingReceiver
    {
        /// <summary>
        /// Values for Type, one for each factory below.
        /// </summary>
        public const string TYPE_MERCHANT_ID = "MERCHANT_ID";
        public const string TYPE_PERSONAL_OPENID = "PERSONAL_OPENID";
        public const string TYPE_PERSONAL_SUB_OPENID = "PERSONAL_SUB_OPENID";
        
        /// <summary>
        /// Values for relation_type; the factories take it as a plain string and do not check it
        /// against this list.
        /// </summary>
        public const string relation_type_SERVICE_PROVIDER = "SERVICE_PROVIDER";
        public const string relation_type_STORE = "STORE";
        public const string relation_type_STAFF = "STAFF";
        public const string relation_type_STORE_OWNER = "STORE_OWNER";
        public const string relation_type_PARTNER = "PARTNER";
        public const string relation_type_HEADQUARTER = "HEADQUARTER";
        public const string relation_type_BRAND = "BRAND";
        public const string relation_type_DISTRIBUTOR = "DISTRIBUTOR";
        public const string relation_type_USER = "USER";
        public const string relation_type_SUPPLIER = "SUPPLIER";
        public const string relation_type_CUSTOM = "CUSTOM";


        /// <summary>
        /// The three factories differ only in the Type they fix; Account holds whatever id is
        /// passed. For example, Merchant("x", relation_type_STORE) yields type MERCHANT_ID, account
        /// x and relation_type STORE.
        /// </summary>
        public static AddProfitSharingReceiver Merchant(string merchantId, string relation_type,string name = null,string custom_relation = null)
        {
            return new AddProfitSharingReceiver()
            {
                Type = TYPE_MERCHANT_ID,
                Account = merchantId,
                relation_type = relation_type,
                Name = name,
                custom_relation = custom_relation,
            };
        }

        public static AddProfitSharingReceiver OpenId(string openId,string relation_type, string name = null, string custom_relation = null)
        {
            return new AddProfitSharingReceiver()
            {
                Type = TYPE_PERSONAL_OPENID,
                Account = openId,
                relation_type = relation_type,
                Name = name,
                custom_relation = custom_relation,
            };
        }

        public static AddProfitSharingReceiver SubOpenId(string subOpenId, string relation_type, string name = null, string custom_relation = null)
        {
            return new AddProfitSharingReceiver()
            {
                Type = TYPE_PERSONAL_SUB_OPENID,
                Account = subOpenId,
                relation_type = relation_type,
                Name = name,
                custom_relation = custom_relation,
            };
        }

        public string Type { get; set; }
        public string Account { get; set; }
        public string Name{ get; set; }
        public string relation_type { get; set; }
        public string custom_relation { get; set; }
    }

    /// <summary>
    /// Signed reply; Receiver is kept as the raw JSON text of the receiver element and is not
    /// parsed back into AddProfitSharingReceiver.
    /// </summary>
    public class PayProfitSharingAddReceiverResponse : TenpayResponse, ISingable
    {
        protected override void OnFromXml(XElement data)
        {
            MchId = data.Element("mch_id", "");
            SubMchId = data.Element("sub_mch_id", "");
            AppId = data.Element("appid", "");
            SubAppId = data.Element("sub_appid", "");
            Nonce = data.Element("nonce_str", "");
            Receiver = data.Element("receiver", ""); 
        }

        public string AppId { get; set; }
        public string MchId { get; set; }
        public string SubAppId { get; set; }
        public string SubMchId { get; set; }
        public string Receiver { get; set; }
        
        public string Nonce { get; set; }
    }
}
