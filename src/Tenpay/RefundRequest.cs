/*
 * Builds the XML body of a refund request. Amounts are turned into whole numbers of the smallest
 * unit. The refund account enum becomes its wire string through Parse, which throws for values it
 * does not map.
 */
using System;
using System.Xml.Linq;
using Sellaro.Xml;

namespace Sellaro.Weixin.Tenpay
{
    public class RefundRequest :IXmlSerializableObject
    {
        public XElement ToXml()
        {
            return new XElement("xml",
                new XElement("appid", AppId),
                new XElement("mch_id", MerchantId),
                new XElement("sub_appid", SubAppId),
                new XElement("sub_mch_id", SubMerchantId),
                new XElement("nonce_str", Nonce),
                new XElement("transaction_id", TransactionId),
                new XElement("out_trade_no", OutTradeNo),
                new XElement("out_refund_no", OutRefundNo),
                new XElement("total_fee", (int) (TotalFee*100)),
                new XElement("refund_fee", (int) (RefundFee*100)),
                new XElement("refund_fee_type", RefundFeeType.ToString().ToUpper()),
                new XElement("refund_desc", RefundDesc),
                new XElement("refund_account", Parse(RefundAccount)));
        }

        /// <summary>
        /// Maps the two known refund account values to their wire strings. Any other value throws
        /// ArgumentOutOfRangeException, which ToXml lets through.
        /// </summary>
        private string Parse(WeixinRefundAccount refundAccount)
        {
            switch (refundAccount)
            {
                case WeixinRefundAccount.RefundSourceUnsettledFunds:
                    return "REFUND_SOURCE_UNSETTLED_FUNDS";
                case WeixinRefundAccount.RefundSourceRechargeFunds:
                    return "REFUND_SOURCE_RECHARGE_FUNDS";
                default:
                    throw new ArgumentOutOfRangeException(nameof(refundAccount), refundAccount, null);
            }
        }

        public string AppId { get; set; }
        public string MerchantId { get; set; }
        public string SubAppId { get; set; }
        public string SubMerchantId { get; set; }
        public string Nonce { get; set; }
        public string TransactionId { get; set; }
        public string OutTradeNo { get; set; }
        public string OutRefundNo { get; set; }

        /// <summary>
        /// Has a default, so refund_account is always written even when callers never set it.
        /// </summary>
        public WeixinRefundAccount RefundAccount { get; set; } = WeixinRefundAccount.RefundSourceRechargeFunds;

        public decimal TotalFee { get; set; }
        public decimal RefundFee { get; set; }

        public FeeType RefundFeeType { get; set; }

        public string RefundDesc { get; set; }
    }
}
