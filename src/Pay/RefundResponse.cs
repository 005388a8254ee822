/*
 * Reads a refund reply into typed properties. The return code and message are read first, and only
 * on SUCCESS are the result code, error fields, identifiers and the four amount and currency pairs
 * filled, so on failure they keep their defaults. Amounts come as integer cents and are turned
 * into decimals, and each currency falls back to CNY.
 */
using Sellaro.Utility;
using Sellaro.Xml;
using System.Xml.Linq;

namespace Sellaro.Weixin.Pay {
    /// <summary>
    /// Because it is ISingable, its signature is verified when it is parsed through
    /// TenpayClient.ParseXml.
    /// </summary>
    public class RefundResponse : ISingable, IXmlDeserializableObject {

        /// <summary>
        /// 返回消息
        /// </summary>
        public string ReturnMessage { get; set; }

        /// <summary>
        /// 业务返回码
        /// </summary>
        public ReturnCode ReturnCode { get; set; }

        /// <summary>
        /// 错误代码
        /// </summary>
        public RefundErrorCode ErrCode { get; set; }
        /// <summary>
        /// 调用结果
        /// </summary>
        public WeixinApiResult ResultCode { get; set; }




        /// <summary>
        /// 退款资金类型
        /// </summary>
        public FeeType CashRefundFeeType { get; set; }
        /// <summary>
        /// 退款金额
        /// </summary>
        public decimal CashRefundFee { get; set; }
        /// <summary>
        /// 退款金额
        /// </summary>
        public FeeType RefundFeeType { get; set; }
        /// <summary>
        /// 退款金额
        /// </summary>
        public decimal RefundFee { get; set; }
        /// <summary>
        /// 微信退款单号
        /// </summary>
        public string RefundId { get; set; }
        /// <summary>
        /// 商户退款单号
        /// </summary>
        public string OutRefundNo { get; set; }
        /// <summary>
        /// 随机数
        /// </summary>
        public string Nonce { get; set; }
        /// <summary>
        /// 子商户ID
        /// </summary>
        public string SubMerchantId { get; set; }
        /// <summary>
        /// 子公众
        /// </summary>
        public string SubAppId { get; set; }
        /// <summary>
        /// 商户订单单号
        /// </summary>
        public string OutTradeNo { get; set; }
        /// <summary>
        ///微信订单号
        /// </summary>
        public string TransactionId { get; set; }

        /// <summary>
        /// 现金类型
        /// </summary>
        public FeeType CashFeeType { get; set; }
        /// <summary>
        /// 现金金额
        /// </summary>
        public decimal CashFee { get; set; }

        /// <summary>
        /// 订单类型
        /// </summary>
        public FeeType FeeType { get; set; }
        /// <summary>
        /// 订单总额
        /// </summary>
        public decimal TotalFee { get; set; }
        /// <summary>
        /// 错误代码描述
        /// </summary>
        public string ErrCodeDes { get; set; }
        /// <summary>
        /// 商户ID
        /// </summary>
        public string MerchantId { get; set; }
        /// <summary>
        /// 公众ID
        /// </summary>
        public string AppId { get; set; }

        /// <summary>
        /// Overwrites every property it reads. On a non-SUCCESS reply, only ReturnCode and
        /// ReturnMessage change.
        /// </summary>
        public void FromXml(XElement data) {
            // An absent or unmatched return_code becomes FAIL, and the rest of the method is
            // skipped.
            ReturnCode = data.Element("return_code", ReturnCode.FAIL.ToString()).ToEnum<ReturnCode>(true, ReturnCode.FAIL);
            ReturnMessage = (string)data.Element("return_msg");
            if (ReturnCode == ReturnCode.SUCCESS) {
                ResultCode = data.Element("result_code", WeixinApiResult.FAIL.ToString()).ToEnum<WeixinApiResult>(true, WeixinApiResult.FAIL);
                // ErrCode falls back to ERROR when err_code matches no member, so test ResultCode,
                // not ErrCode, for success.
                ErrCode = data.Element("err_code").ToEnum<RefundErrorCode>(true, RefundErrorCode.ERROR);
                ErrCodeDes = (string)data.Element("err_code_des");
                AppId = (string)data.Element("appid");
                MerchantId = (string)data.Element("mch_id");

                SubAppId = (string)data.Element("sub_appid");
                SubMerchantId = (string)data.Element("sub_mch_id");
                Nonce = (string)data.Element("nonce_str");
                // These use ?.Value, which gives null for a missing element, like the string casts
                // above.
                TransactionId = data.Element("transaction_id")?.Value;
                OutTradeNo = data.Element("out_trade_no")?.Value;
                OutRefundNo = data.Element("out_refund_no")?.Value;
                RefundId = data.Element("refund_id")?.Value;


                // Cents become decimals, so a refund_fee of 1050 gives 10.50, and a missing
                // element gives 0.
                RefundFee = data.Element("refund_fee", 0) / 100m;
                // Unlike the other currency fields, no default string is passed here, and the CNY
                // fallback is given only to ToEnum.
                RefundFeeType = data.Element("refund_fee_type").ToEnum<FeeType>(true, FeeType.CNY);

                // total_fee is the order total in cents, so 2000 gives 20.00.
                TotalFee = data.Element("total_fee", 0) / 100m;
                FeeType = data.Element("fee_type", FeeType.CNY.ToString()).ToEnum<FeeType>(true, FeeType.CNY);


                // cash_fee and cash_refund_fee follow the same cents rule, each with its own
                // currency defaulting to CNY.
                CashFee = data.Element("cash_fee", 0) / 100m;
                CashFeeType = data.Element("cash_fee_type", FeeType.CNY.ToString()).ToEnum<FeeType>(true, FeeType.CNY);


                CashRefundFee = data.Element("cash_refund_fee", 0) / 100m;
                CashRefundFeeType = data.Element("cash_refund_fee_type", FeeType.CNY.ToString()).ToEnum<FeeType>(true, FeeType.CNY);
            }
        }
    }
}
