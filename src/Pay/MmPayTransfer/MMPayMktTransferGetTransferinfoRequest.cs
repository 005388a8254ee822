/*
 * Builds the XML body for looking up one transfer by its partner trade number, with appid, mch_id,
 * nonce_str and partner_trade_no elements, and returns a fixed absolute endpoint. It also declares
 * the status values that the matching response parses.
 */
using Sellaro.Weixin.Pay;
using System.Xml.Linq;

namespace Sellaro.Weixin.Pay.MmPayTransfer
{
	public class MMPayMktTransferGetTransferinfoRequest : XmlTenpayRequest<MMPayMktTransferGetTransferinfoResponse>
	{
		public string AppId { get; set; }

		public string MerchantId { get; set; }

		public string PartnerTradeNo { get; set; }

		public string Nonce { get; set; }

		public override XElement ToXml()
		{
			return new XElement("xml",
				 new XElement("appid", AppId),
				new XElement("mch_id", MerchantId),
				new XElement("nonce_str", Nonce),
				new XElement("partner_trade_no", PartnerTradeNo));
		}

		public override string GetUri()
		{
			return "https://api.mch.weixin.qq.com/mmpaymkttransfers/gettransferinfo";
		}
	}

	/// <summary>
	/// Status values that the lookup response parses from its status element.
	/// </summary>
	public enum MMPayMktTransferGetTransferStatus
	{
		SUCCESS,

		FAILED,

		PROCESSING,
	}
}
