/*
 * Carries a refund application and writes it as the xml body that TenpayClient.RefundAsync signs
 * and posts with the merchant certificate. Money is held as decimal amounts in whole currency
 * units and converted to integer cents on output. The refund-account enum is translated to its
 * wire string.
 */
using Sellaro.Xml;
using System;
using System.Xml.Linq;
namespace Sellaro.Weixin.Pay {
    /// <summary>
    /// Unlike the query classes, this class does not implement ISingable.
    /// </summary>
    public class RefundRequest : IXmlSerializableObject {

        /// <summary>
        /// 公众ID
        /// </summary>
        public string AppId { get; set; }

        /// <summary>
		/// 商户ID
		/// </summary>
		public string MerchantId { get; set; }


        /// <summary>
        /// 子公众ID
        /// </summary>
        public string SubAppId { get; set; }
        /// <summary>
        /// 子商户ID
        /// </summary>

        public string SubMerchantId { get; set; }
        /// <summary>
        /// 随机数
        /// </summary>
        public string Nonce { get; set; }


        /// <summary>
        /// 微信单号
        /// </summary>
        public string TransactionId { get; set; }

        /// <summary>
        /// 商户订单单号
        /// </summary>
        public string OutTradeNo { get; set; }

        /// <summary>
        /// 商户退款单号
        /// </summary>
        public string OutRefundNo { get; set; }

        /// <summary>
        /// 总金额
        /// </summary>
        public decimal TotalFee { get; set; }

        /// <summary>
        /// 退款的金额
        /// </summary>
        public decimal RefundFee { get; set; }

        /// <summary>
        /// 退款的货币类型
        /// </summary>
        public FeeType RefundFeeType { get; set; }

        /// <summary>
        /// 退款的描述
        /// </summary>
        public string RefundDesc { get; set; }

        /// <summary>
        /// 退款账号
        /// </summary>
        public WeixinRefundAccount RefundAccount { get; set; } = WeixinRefundAccount.RefundSourceRechargeFunds;

        public XElement ToXml() {
            // Fees are multiplied by 100 and cast to int, which truncates, so 12.345 gives 1234,
            // not 1235. An amount beyond the int range makes the cast throw OverflowException.
            // Null strings become empty elements.
            return new XElement("xml",
               new XElement("appid", AppId),
               new XElement("mch_id", MerchantId),

               new XElement("sub_appid", SubAppId),
               new XElement("sub_mch_id", SubMerchantId),
               new XElement("nonce_str", Nonce),

               new XElement("transaction_id", TransactionId),
               new XElement("out_trade_no", OutTradeNo),
               new XElement("out_refund_no", OutRefundNo),
               new XElement("total_fee", (int)(TotalFee * 100)),
               new XElement("refund_fee", (int)(RefundFee * 100)),
               new XElement("refund_fee_type", RefundFeeType.ToString().ToUpper()),
               new XElement("refund_desc", RefundDesc),
               new XElement("refund_account", Parse(RefundAccount))
               );
        }

        /// <summary>
        /// Only the two known refund-account values map to strings. Any other value throws
        /// ArgumentOutOfRangeException, so ToXml fails before anything is sent. When left unset,
        /// RefundAccount is the recharge-funds source.
        /// </summary>
        private string Parse(WeixinRefundAccount refundAccount) {
            switch (refundAccount) {
                case WeixinRefundAccount.RefundSourceUnsettledFunds:
                    return "REFUND_SOURCE_UNSETTLED_FUNDS";
                case WeixinRefundAccount.RefundSourceRechargeFunds:
                    return "REFUND_SOURCE_RECHARGE_FUNDS";
                default:
                    throw new ArgumentOutOfRangeException(nameof(refundAccount), refundAccount, null);
            }
        }
    }
}
