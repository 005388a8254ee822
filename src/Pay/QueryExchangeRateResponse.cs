/*
 * Reads an exchange-rate reply. The return code and message are always read, but the merchant,
 * currency, rate and rate time are read only when the return code is SUCCESS; otherwise they keep
 * their defaults.
 */
using System;
using System.Xml.Linq;
using Sellaro.Utility;

namespace Sellaro.Weixin.Pay
{
    public class QueryExchangeRateResponse : Sellaro.Xml.IXmlDeserializableObject, ISingable
    {
        public void FromXml(XElement data)
        {
            // A missing or unmatched return_code becomes FAIL, which skips the whole business
            // block below.
            ReturnCode = data.Element("return_code", ReturnCode.FAIL.ToString()).ToEnum<ReturnCode>(true, ReturnCode.FAIL);
            ReturnMessage = (string)data.Element("return_msg");
            if (ReturnCode == ReturnCode.SUCCESS)
            {
                AppId = (string)data.Element("appid");
                MerchantId = (string)data.Element("mch_id");
                SubMerchantId = (string)data.Element("sub_mch_id");
                FeeType = data.Element("fee_type", FeeType.CNY.ToString()).ToEnum<FeeType>(true, FeeType.CNY);
                // The rate arrives as an integer scaled by 10^8, so 64200000 becomes 0.642.
                Rate = data.Element("rate").ToDecimal()/100000000;
                // rate_time is read with the ISO 8601 format, and the current clock time is passed
                // along as the fallback argument.
                RateTime = data.Element("rate_time").ToDate(SystemClock.Now,DateTimeFormat.Iso8601);
            }
        }

        /// <summary>
        /// 返回消息
        /// </summary>
        public string ReturnMessage { get; set; }

        /// <summary>
        /// 业务返回码
        /// </summary>
        public ReturnCode ReturnCode { get; set; }

        /// <summary>
        /// 公众ID
        /// </summary>
        public string AppId { get; set; }
        /// <summary>
        /// 商户ID
        /// </summary>
        public string MerchantId { get; set; }
        /// <summary>
        /// 子商户ID
        /// </summary>
        public string SubMerchantId { get; set; }
        /// <summary>
        /// 货币类型
        /// </summary>
        public FeeType FeeType { get; set; }
        /// <summary>
        /// 返回时间
        /// </summary>
        public DateTime RateTime { get; set; }
        /// <summary>
        /// 返回汇率
        /// </summary>
        public decimal Rate { get; set; }
    }
}
