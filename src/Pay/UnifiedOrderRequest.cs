/*
 * Holds the fields of a unified order request and turns them into an XML body whose elements
 * follow the order of its properties. The constructor gives each instance a fresh nonce, and
 * CreateJsapi presets the trade type and device info for the JSAPI case. GetRequestUrl returns a
 * relative path rather than a full URI.
 */
using System;
using System.Xml.Linq;
using Sellaro.Xml;

namespace Sellaro.Weixin.Pay
{
	[Serializable]
	public class UnifiedOrderRequest : PaymentObject, IXmlSerializableObject, IPostRequest<Tenpay.Pay.PayUnifiedOrderResponse>
	{
		public const string DeviceInfoWeb = "WEB";

		public UnifiedOrderRequest()
		{
			// The "N" format gives 32 hex digits with no hyphens, so every new instance gets a
			// distinct nonce_str.
			Nonce = Guid.NewGuid().ToString("N");
		}


		/// <summary>
		/// Sets TradeType to JSAPI and DeviceInfo to "WEB"; the caller fills in the remaining
		/// fields.
		/// </summary>
		public static UnifiedOrderRequest CreateJsapi()
		{
			return new UnifiedOrderRequest() { TradeType = TradeType.JSAPI, DeviceInfo = DeviceInfoWeb };
		}

		protected override void Serialize(XElement xelement)
		{
		}

		public string AppId { get; set; }

		public string MerchantName { get; set; }

		public string SubAppId { get; set; }

		public string SubMerchantName { get; set; }

		public string DeviceInfo { get; set; }

		public string Nonce { get; set; }


		public string Body { get; set; }

		public string Detail { get; set; }

		public string Attach { get; set; }

		public string OutTradeNo { get; set; }
		public FeeType FeeType { get; set; }
		public int TotalFee { get; set; }

		public string BillCreatedIp { get; set; }

		public DateTime? TimeStart { get; set; }

		public DateTime? TimeExpire { get; set; }
		public string GoodsTag { get; set; }

		public string NotifyUrl { get; set; }

		public TradeType TradeType { get; set; }

		public string ProductId { get; set; }

		public string LimitPay { get; set; }

		public string OpenId { get; set; }
		public string SubOpenId { get; set; }

		public XElement ToXml()
		{
			// XElement ignores null content, so unset properties still appear as empty elements
			// such as <sub_appid />. FeeType and TradeType are written by member name, for example
			// CNY and JSAPI. TotalFee is written as given, with no unit conversion. Each set time
			// is written as 14 digits in year, month, day, hour, minute, second order.
			return new XElement("xml",
					new XElement("appid", AppId),
					new XElement("mch_id", MerchantName),
					new XElement("sub_appid", SubAppId),
					new XElement("sub_mch_id", SubMerchantName),
					new XElement("device_info", DeviceInfo),
					new XElement("nonce_str", Nonce),
					new XElement("body", Body),
					new XElement("detail", Detail),
					new XElement("attach", Attach),
					new XElement("out_trade_no", OutTradeNo),
					new XElement("fee_type", FeeType),
					new XElement("total_fee", TotalFee),
					new XElement("spbill_create_ip", BillCreatedIp),
					new XElement("time_start", TimeStart?.ToString("yyyyMMddHHmmss")),
					new XElement("time_expire", TimeExpire?.ToString("yyyyMMddHHmmss")),
					new XElement("goods_tag", GoodsTag),
					new XElement("notify_url", NotifyUrl),
					new XElement("trade_type", TradeType),
					new XElement("product_id", ProductId),
					new XElement("limit_pay", LimitPay),
					new XElement("openid", OpenId),
					new XElement("sub_openid", SubOpenId));
		}

		/// <summary>
		/// The path is relative, unlike the absolute URIs that the transfer requests return.
		/// </summary>
		public string GetRequestUrl()
		{
			return "pay/unifiedorder";
		}
	}
}
