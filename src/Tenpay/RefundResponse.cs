/*
 * Parses a refund reply. ReturnCode and ReturnMessage are always read, and the rest only on
 * SUCCESS. Amounts are divided by 100 and fee types fall back to CNY. Unlike RefundQueryResponse,
 * an unmatched err_code gives ERROR rather than Success, so read ResultCode before ErrCode.
 */
using System.Xml.Linq;
using Sellaro.Utility;
using Sellaro.Xml;

namespace Sellaro.Weixin.Tenpay
{
    public class RefundResponse : ISingable, IXmlDeserializableObject
    {
        public FeeType CashRefundFeeType { get; set; }

        public decimal CashRefundFee { get; set; }

        public FeeType RefundFeeType { get; set; }

        public decimal RefundFee { get; set; }

        public string RefundId { get; set; }
        public string OutRefundNo { get; set; }
        public string Nonce { get; set; }
        public string SubMerchantId { get; set; }
        public string SubAppId { get; set; }
        public string OutTradeNo { get; set; }
        public string TransactionId { get; set; }
        public FeeType CashFeeType { get; set; }
        public decimal CashFee { get; set; }

        public FeeType FeeType { get; set; }

        public decimal TotalFee { get; set; }

        public string ErrCodeDes { get; set; }

        /// <summary>
        /// 错误代码
        /// </summary>
        public RefundErrorCode ErrCode { get; set; }

        public WeixinApiResult ResultCode { get; set; }

        public string MerchantId { get; set; }

        public string AppId { get; set; }

        public void FromXml(XElement data)
        {
            // The string default and the enum fallback are both FAIL, so a missing return_code
            // never reads as SUCCESS.
            ReturnCode = XmlUtility.Element(data, "return_code", WeixinApiResult.FAIL.ToString()).ToEnum(true, Tenpay.ReturnCode.FAIL);
            ReturnMessage = XmlUtility.Element(data, "return_msg");
            if (ReturnCode == Tenpay.ReturnCode.SUCCESS)
            {
                ResultCode = XmlUtility.Element(data, "result_code", WeixinApiResult.FAIL.ToString()).ToEnum(true, WeixinApiResult.FAIL);
                // When err_code does not match a RefundErrorCode name, ErrCode becomes ERROR, so
                // check ResultCode first.
                ErrCode = XmlUtility.Element(data, "err_code").ToEnum(true, RefundErrorCode.ERROR);
                ErrCodeDes = XmlUtility.Element(data, "err_code_des");
                AppId = XmlUtility.Element(data, "appid");
                MerchantId = XmlUtility.Element(data, "mch_id");
                SubAppId = XmlUtility.Element(data, "sub_appid");
                SubMerchantId = XmlUtility.Element(data, "sub_mch_id");
                Nonce = XmlUtility.Element(data, "nonce_str");
                // These four read element values directly, so an absent element leaves the
                // property null.
                TransactionId = data.Element("transaction_id")?.Value;
                OutTradeNo = data.Element("out_trade_no")?.Value;
                OutRefundNo = data.Element("out_refund_no")?.Value;
                RefundId = data.Element("refund_id")?.Value;
                // refund_fee 550 becomes 5.50, and a missing element gives 0.
                RefundFee = XmlUtility.Element(data, "refund_fee", 0) / 100m;
                // No string default is given here, unlike fee_type below, so the CNY fallback
                // comes only from ToEnum.
                RefundFeeType = XmlUtility.Element(data, "refund_fee_type").ToEnum(true, Tenpay.FeeType.CNY);
                TotalFee = XmlUtility.Element(data, "total_fee", 0) / 100m;
                FeeType = XmlUtility.Element(data, "fee_type", Tenpay.FeeType.CNY.ToString()).ToEnum(true, Tenpay.FeeType.CNY);
                CashFee = XmlUtility.Element(data, "cash_fee", 0) / 100m;
                CashFeeType = XmlUtility.Element(data, "cash_fee_type", Tenpay.FeeType.CNY.ToString()).ToEnum(true, Tenpay.FeeType.CNY);
                // The cash refund pair follows the same rule: the amount is divided by 100 and the
                // currency falls back to CNY.
                CashRefundFee = XmlUtility.Element(data, "cash_refund_fee", 0) / 100m;
                CashRefundFeeType = XmlUtility.Element(data, "cash_refund_fee_type", Tenpay.FeeType.CNY.ToString()).ToEnum(true, Tenpay.FeeType.CNY);
            }
        }

        /// <summary>
        /// 返回消息
        /// </summary>
        public string ReturnMessage { get; set; }

        public ReturnCode ReturnCode { get; set; }
    }
}
