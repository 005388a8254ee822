/*
 * Builds the XML body for paying money out to one openid and supplies its fixed absolute endpoint.
 * ToXml turns the request's typed properties into the string values that go on the wire.
 */
using Sellaro.Weixin.Pay;
using System.Xml.Linq;

namespace Sellaro.Weixin.Pay.MmPayTransfer
{
	/// <summary>
	/// 企业付款
	/// </summary>
	public class MMPayMktTransfersPromotionTransfersRequest : XmlTenpayRequest<MMPayMktTransfersPromotionTransfersResponse>
	{
		public string AppId { get; set; }

		public string MerchantId { get; set; }

		public string DeviceInfo { get; set; }

		public string Nonce { get; set; }

		public string PartnerTradeNo { get; set; }

		public string OpenId { get; set; }

		public string ReUserName { get; set; }

		public bool CheckName { get; set; }

		public decimal Amount { get; set; }

		public string Desc { get; set; }

		public string SpbillCreateIp { get; set; }

		public override XElement ToXml()
		{
			// A null DeviceInfo is sent as an empty string. CheckName maps to FORCE_CHECK or
			// NO_CHECK. Amount is converted to hundredths and the cast truncates, so 12.345m gives
			// 1234.5 and then 1234.
			return new XElement("xml",
				new XElement("mch_appid", AppId),
				new XElement("mchid", MerchantId),
				new XElement("device_info", DeviceInfo ?? ""),
				new XElement("nonce_str", Nonce),
				new XElement("partner_trade_no", PartnerTradeNo),
				new XElement("openid", OpenId),
				new XElement("check_name", CheckName ? "FORCE_CHECK" : "NO_CHECK"),
				new XElement("re_user_name", ReUserName),
				new XElement("amount", (int)(Amount * 100)),
				new XElement("desc", Desc),
				new XElement("spbill_create_ip", SpbillCreateIp));
		}

		public override string GetUri()
		{
			return "https://api.mch.weixin.qq.com/mmpaymkttransfers/promotion/transfers";
		}
	}
}
