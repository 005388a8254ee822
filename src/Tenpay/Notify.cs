/*
 * Reads a payment notification from its XML form into typed properties. FromXml always sets
 * ReturnCode and ReturnMessage. It reads every other field only when ReturnCode is SUCCESS, so
 * after a failed return the rest keep their default values. Amounts arrive as whole numbers of the
 * smallest unit and are stored divided by 100. Codes, trade types and fee types become enums, with
 * a fallback when they are absent or unmatched.
 */
using System;
using System.Xml.Linq;
using Sellaro.Utility;
using Sellaro.Xml;

namespace Sellaro.Weixin.Tenpay
{
    public class Notify : IXmlDeserializableObject, ISingable
    {
        public void FromXml(XElement data)
        {
            // The string default is FAIL's name and the enum fallback is ReturnCode.FAIL, so a
            // missing or unmatched return_code never counts as SUCCESS.
            ReturnCode = XmlUtility.Element(data, "return_code", WeixinApiResult.FAIL.ToString()).ToEnum(true, ReturnCode.FAIL);
            ReturnMessage = XmlUtility.Element(data, "return_msg");
            if (ReturnCode == ReturnCode.SUCCESS)
            {
                AppId = XmlUtility.Element(data, "appid");
                MerchantId = XmlUtility.Element(data, "mch_id");
                SubAppId = XmlUtility.Element(data, "sub_appid");
                SubMerchantId = XmlUtility.Element(data, "sub_mch_id");
                DeviceInfo = XmlUtility.Element(data, "device_info");
                Nonce = XmlUtility.Element(data, "nonce_str");
                ResultCode = XmlUtility.Element(data, "result_code", WeixinApiResult.FAIL.ToString()).ToEnum(true, WeixinApiResult.FAIL);
                ErrCode = XmlUtility.Element(data, "err_code");
                ErrCodeDes = XmlUtility.Element(data, "err_code_des");
                OpenId = XmlUtility.Element(data, "openid");
                // Only the exact string "Y" gives true. A missing element falls back to "N", and
                // any other text, "y" included, gives false.
                IsSubscribe = XmlUtility.Element(data, "is_subscribe", "N") == "Y";
                SubOpenId = XmlUtility.Element(data, "sub_openid");
                SubIsSubscribe = XmlUtility.Element(data, "sub_is_subscribe", "N") == "Y";
                TradeType = XmlUtility.Element(data, "trade_type", TradeType.JSAPI.ToString()).ToEnum(true, TradeType.JSAPI);
                BankType = XmlUtility.Element(data, "bank_type");
                // Each amount is divided by 100m so the result is a decimal: total_fee 1234
                // becomes 12.34, and a missing element gives 0.
                TotalFee = XmlUtility.Element(data, "total_fee", 0) / 100m;
                SettlementTotalFee = XmlUtility.Element(data, "settlement_total_fee", 0) / 100m;
                FeeType = XmlUtility.Element(data, "fee_type", Tenpay.FeeType.CNY.ToString()).ToEnum(true, Tenpay.FeeType.CNY);
                CashFee = XmlUtility.Element(data, "cash_fee", 0) / 100m;
                CashFeeType = XmlUtility.Element(data, "cash_fee_type", Tenpay.FeeType.CNY.ToString()).ToEnum(true, Tenpay.FeeType.CNY);
                CouponFee = XmlUtility.Element(data, "coupon_fee", 0) / 100m;
                // coupon_count is read as a plain count, with 0 when it is absent.
                CouponCount = XmlUtility.Element(data, "coupon_count", 0);
                // These three use the element value directly, so an absent element leaves the
                // property null.
                TransactionId = data.Element("transaction_id")?.Value;
                OutTradeNo = data.Element("out_trade_no")?.Value;
                Attach = data.Element("attach")?.Value;
                // A missing time_end falls back to the local time at which the notification is
                // parsed, not to the payment time.
                TimeEnd = XmlUtility.Element(data, "time_end", DateTime.Now, format: DateTimeFormat.ShortDateTime);
            }
        }

        public bool SubIsSubscribe { get; set; }

        public string SubOpenId { get; set; }

        public string Nonce { get; set; }

        public string SubMerchantId { get; set; }

        public string SubAppId { get; set; }

        public DateTime TimeEnd { get; set; }

        public string Attach { get; set; }

        public string OutTradeNo { get; set; }

        public string TransactionId { get; set; }

        public Coupon[] Coupons { get; set; }

        public int CouponCount { get; set; }

        public decimal CouponFee { get; set; }

        public FeeType CashFeeType { get; set; }

        public decimal CashFee { get; set; }

        public FeeType FeeType { get; set; }

        public decimal SettlementTotalFee { get; set; }

        public decimal TotalFee { get; set; }

        public string BankType { get; set; }

        public TradeType TradeType { get; set; }

        public bool IsSubscribe { get; set; }

        public string OpenId { get; set; }

        public string ErrCodeDes { get; set; }

        public string ErrCode { get; set; }

        public WeixinApiResult ResultCode { get; set; }

        public string MerchantId { get; set; }

        public string DeviceInfo { get; set; }

        public string AppId { get; set; }

        public string ReturnMessage { get; set; }

        public ReturnCode ReturnCode { get; set; }
    }
}
