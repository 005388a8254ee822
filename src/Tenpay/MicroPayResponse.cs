/*
 * Fills a code-scan payment reply from its xml. The return_code and return_msg pair is always
 * read, but every other field is read only when return_code is SUCCESS, so after a failed exchange
 * they keep their defaults: null strings, false flags, zero amounts and default enum values.
 * Amounts arrive as integer fen and are stored in yuan. Most text fields fall back to empty
 * strings, but the three id fields near the end stay null when absent.
 */
using System;
using System.Xml.Linq;
using Sellaro.Xml;
using Sellaro.Utility;
using Sellaro.Weixin;

namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// 刷卡支付响应
    /// </summary>
	public class MicroPayResponse : IXmlDeserializableObject, ISingable
    {
        public void FromXml(XElement data)
        {
            // A missing or unknown return_code falls back to FAIL, the same rule CommonResponse
            // applies.
            ReturnCode = StringUtility.ToEnum(XmlUtility.Element(data, "return_code", Sellaro.Weixin.ReturnCode.FAIL.ToString()), true, ReturnCode.FAIL);
            ReturnMessage = XmlUtility.Element(data, "return_msg", "");
            // ReturnCode only tells whether the exchange itself succeeded; whether the payment
            // went through is carried by ResultCode below.
            if (ReturnCode == ReturnCode.SUCCESS)
            {
                AppId = XmlUtility.Element(data, "appid", "");
                MerchantId = XmlUtility.Element(data, "mch_id", "");
                SubAppId = XmlUtility.Element(data, "sub_appid", "");
                SubMerchantId = XmlUtility.Element(data, "sub_mch_id", "");
                DeviceInfo = XmlUtility.Element(data, "device_info", "");
                Nonce = XmlUtility.Element(data, "nonce_str", "");
                // An absent result_code is treated as FAIL.
                ResultCode = StringUtility.ToEnum(XmlUtility.Element(data, "result_code", WeixinApiResult.FAIL.ToString()), true, WeixinApiResult.FAIL);
                // Underscores are stripped before matching, so a wire code like SYSTEM_ERROR can
                // meet a member named without them. An absent err_code becomes an empty string,
                // which leaves the SystemError fallback, so check ResultCode before trusting
                // ErrCode.
                ErrCode = StringUtility.ToEnum(XmlUtility.Element(data, "err_code", "").Replace("_", ""), true, MicroPayErrorCode.SystemError);
                ErrCodeDes = XmlUtility.Element(data, "err_code_des", "");
                OpenId = XmlUtility.Element(data, "openid", "");
                // Only the exact text Y counts as subscribed; N, lower-case y or a missing element
                // all give false.
                IsSubscribe = XmlUtility.Element(data, "is_subscribe", "N") == "Y";
                SubIsSubscribe = XmlUtility.Element(data, "sub_is_subscribe", "N") == "Y";
                SubOpenId = XmlUtility.Element(data, "sub_openid", "");
                // Without trade_type the reply is taken to be a MicroPay trade.
                TradeType = StringUtility.ToEnum(XmlUtility.Element(data, "trade_type", Tenpay.TradeType.MicroPay.ToString()), true, Tenpay.TradeType.MicroPay);
                BankType = XmlUtility.Element(data, "bank_type", "");
                // total_fee arrives in fen and is divided by 100m into yuan: 1234 becomes 12.34,
                // and a missing element gives 0.
                TotalFee = XmlUtility.Element(data, "total_fee", 0) / 100m;
                FeeType = StringUtility.ToEnum(XmlUtility.Element(data, "fee_type", Tenpay.FeeType.CNY.ToString()), true, Tenpay.FeeType.CNY);
                // Converted from fen the same way as total_fee.
                CashFee = XmlUtility.Element(data, "cash_fee", 0) / 100m;
                CashFeeType = StringUtility.ToEnum(XmlUtility.Element(data, "cash_fee_type", Tenpay.FeeType.CNY.ToString()), true, Tenpay.FeeType.CNY);
                // These three ids are read without a default, so they are null rather than empty
                // when the element is absent.
                TransactionId = data.Element("transaction_id")?.Value;
                OutTradeNo = data.Element("out_trade_no")?.Value;
                Attach = data.Element("attach")?.Value;
                // time_end is parsed in compact form; when it is absent the local time of parsing
                // is used instead, which is not the payment time.
                TimeEnd = XmlUtility.Element(data, "time_end", DateTime.Now, DateTimeFormat.Compact);   
            }
        }
        /// <summary>
        /// 返回信息
        /// </summary>
        public string ReturnMessage { get; set; }
        public ReturnCode ReturnCode { get; set; }
        /// <summary>
        /// 公众账号
        /// </summary>
        public string AppId { get; set; }
        /// <summary>
        /// 子公众账户
        /// </summary>
        public string SubAppId { get; set; }
        /// <summary>
        /// 微信侧的商户ID
        /// </summary>
        public string MerchantId { get; set; }
        /// <summary>
        /// 微信侧的子商户
        /// </summary>
        public string SubMerchantId { get; set; }
        /// <summary>
        /// 微信侧的终端设备ID
        /// </summary>
        public string DeviceInfo { get; set; }
        /// <summary>
        /// 商户生成的随机字符串
        /// </summary>
        public string Nonce { get; set; }
        /// <summary>
        /// 微信返回的业务结果
        /// </summary>
        public WeixinApiResult ResultCode { get; set; }
        /// <summary>
        /// 支付的错误码
        /// </summary>
        public MicroPayErrorCode ErrCode { get; set; }
        /// <summary>
        /// 支付错误码的描述
        /// </summary>
        public string ErrCodeDes { get; set; }
        /// <summary>
        /// 微信的账户ID
        /// </summary>
        public string OpenId { get; set; }
        /// <summary>
        /// 是否关注了微信公众号
        /// </summary>
        public bool IsSubscribe { get; set; }
        /// <summary>
        /// 子账户
        /// </summary>
        public string SubOpenId { get; set; }
        /// <summary>
        /// 是否关注了子账户
        /// </summary>
        public bool SubIsSubscribe { get; set; }
        /// <summary>
        /// 微信的交易类型
        /// </summary>
        public TradeType TradeType { get; set; }
        /// <summary>
        /// 微信支付的银行类型
        /// </summary>
        public string BankType { get; set; }
        /// <summary>
        /// 本次交易的金额
        /// </summary>
        public decimal TotalFee { get; set; }
        /// <summary>
        /// 交易金额的单位
        /// </summary>
        public FeeType FeeType { get; set; }
        /// <summary>
        /// 用户使用现金的币种
        /// </summary>
        public FeeType CashFeeType { get; set; }
        /// <summary>
        /// 用户现金支付的数额
        /// </summary>
        public decimal CashFee { get; set; }
        /// <summary>
        /// 本次交易在微信侧的流水号
        /// </summary>
        public string TransactionId { get; set; }
        /// <summary>
        /// 商户自行维护的订单号
        /// </summary>
        public string OutTradeNo { get; set; }
        /// <summary>
        /// 微信支付回调时附带的附加数据
        /// </summary>
        public string Attach { get; set; }
        /// <summary>
        /// 交易的完成时间
        /// </summary>
        public DateTime TimeEnd { get; set; }
    }
}
