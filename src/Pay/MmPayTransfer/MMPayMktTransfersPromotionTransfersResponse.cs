/*
 * Parses the payout reply into plain string properties plus a nullable payment time, with absent
 * elements read as empty strings. The same file lists the result codes the payout reply can carry.
 */
using System;
using System.Xml.Linq;
using Sellaro.Utility;
using Sellaro.Weixin.Pay;

namespace Sellaro.Weixin.Pay.MmPayTransfer
{
	public class MMPayMktTransfersPromotionTransfersResponse : TenpayResponse
	{
		protected override void OnFromXml(XElement data)
		{
			AppId = XmlUtility.Element(data, "mch_appid", "");
			MerchantId = XmlUtility.Element(data, "mchid", "");
			DeviceInfo = XmlUtility.Element(data, "device_info", "");
			NonceStr = XmlUtility.Element(data, "nonce_str", "");
			PartnerTradeNo = XmlUtility.Element(data, "partner_trade_no", "");
			PaymentNo = XmlUtility.Element(data, "payment_no", "");
			// The parsed time stays nullable, so an absent or unparsed payment_time is not forced
			// into a value here.
			PaymentTime =StringUtility.ToDateTime(XmlUtility.Element(data, "payment_time", ""));
		}

		public System.DateTime? PaymentTime { get; set; }

		public string PaymentNo { get; set; }

		public string PartnerTradeNo { get; set; }

		public string NonceStr { get; set; }

		public string DeviceInfo { get; set; }

		public string MerchantId { get; set; }

		public string AppId { get; set; }

	}

	/// <summary>
	/// Result codes the payout reply can carry, with SUCCESS at zero.
	/// </summary>
	public enum MMPayMktTransfersPromotionTransfersResponseResultCode
	{
		SUCCESS,

		NO_AUTH,

		AMOUNT_LIMIT,

		PARAM_ERROR,

		OPENID_ERROR,

		SEND_FAILED,

		NOTENOUGH,

		SYSTEMERROR,

		NAME_MISMATCH,

		SIGN_ERROR,

		XML_ERROR,

		FATAL_ERROR,

		FREQ_LIMIT,

		MONEY_LIMIT,

		CA_ERROR,

		V2_ACCOUNT_SIMPLE_BAN,

		PARAM_IS_NOT_UTF8,

		SENDNUM_LIMIT,

		RECV_ACCOUNT_NOT_ALLOWED,

		PAY_CHANNEL_NOT_ALLOWED,
	}
}
