/*
 * Fills a transfer lookup result from response XML, reading each element with an empty-string
 * default when it is absent. Status, amount and the two times are converted from text, while the
 * other fields are copied as strings.
 */
using Sellaro.Utility;
using Sellaro.Weixin.Pay;
using System;
using System.Xml.Linq;

namespace Sellaro.Weixin.Pay.MmPayTransfer
{
	public class MMPayMktTransferGetTransferinfoResponse : TenpayResponse, ISingable
	{
		protected override void OnFromXml(XElement data)
		{
			this.AppId = XmlUtility.Element(data, "appid", "");
			this.MerchantId = XmlUtility.Element(data, "mch_id", "");
			this.DetailId = XmlUtility.Element(data, "detail_id", "");
			// FAILED is passed as the fallback when the status text does not convert to a member.
			this.Status = StringUtility.ToEnum<MMPayMktTransferGetTransferStatus>(XmlUtility.Element(data, "status", ""), true, MMPayMktTransferGetTransferStatus.FAILED);
			this.Reason = XmlUtility.Element(data, "reason", "");
			this.OpenId = XmlUtility.Element(data, "openid", "");
			this.TransferName = XmlUtility.Element(data, "transfer_name", "");
			// The wire amount is an integer in hundredths, so "1050" becomes 10.50m.
			// Convert.ToInt32 throws FormatException on the empty default, so the element must be
			// present.
			this.PaymentAmount = Convert.ToInt32(XmlUtility.Element(data, "payment_amount", "")) / 100.0m;
			this.NonceStr = XmlUtility.Element(data, "nonce_str", "");
			// Taking .Value makes a null conversion result throw, while PaymentTime below keeps
			// the nullable.
			this.TransferTime = StringUtility.ToDateTime(XmlUtility.Element(data, "transfer_time", ""), null).Value;
			this.PartnerTradeNo = XmlUtility.Element(data, "partner_trade_no", "");
			this.PaymentTime = StringUtility.ToDateTime(XmlUtility.Element(data, "payment_time", ""), null);
		}

		public DateTime TransferTime { get; set; }

		public decimal PaymentAmount { get; set; }

		public string TransferName { get; set; }

		public string OpenId { get; set; }

		public string Reason { get; set; }

		public MMPayMktTransferGetTransferStatus Status { get; set; }

		public string DetailId { get; set; }

		public DateTime? PaymentTime { get; set; }

		public string PartnerTradeNo { get; set; }

		public string NonceStr { get; set; }

		public string DeviceInfo { get; set; }

		public string MerchantId { get; set; }

		public string AppId { get; set; }
	}
}
