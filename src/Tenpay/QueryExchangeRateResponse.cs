/*
 * Parses an exchange rate reply. ReturnCode and ReturnMessage are always set, and the other fields
 * only when ReturnCode is SUCCESS.
 */
using System;
using System.Xml.Linq;
using Sellaro.Utility;
using Sellaro.Xml;

namespace Sellaro.Weixin.Tenpay
{
    public class QueryExchangeRateResponse : IXmlDeserializableObject, ISingable
    {
        public void FromXml(XElement data)
        {
            ReturnCode = XmlUtility.Element(data, "return_code", WeixinApiResult.FAIL.ToString()).ToEnum(true, ReturnCode.FAIL);
            ReturnMessage = XmlUtility.Element(data, "return_msg");
            if (ReturnCode == ReturnCode.SUCCESS)
            {
                AppId = XmlUtility.Element(data, "appid");
                MerchantId = XmlUtility.Element(data, "mch_id");
                SubMerchantId = XmlUtility.Element(data, "sub_mch_id");
                FeeType = XmlUtility.Element(data, "fee_type", Tenpay.FeeType.CNY.ToString()).ToEnum(true, Tenpay.FeeType.CNY);
                // The rate text is divided by 100000000, so "64000000" becomes 0.64. 0 is the
                // fallback passed to ToDecimal.
                Rate = StringUtility.ToDecimal(XmlUtility.Element(data, "rate"), 0)/100000000;
                // rate_time uses the same short date-time format as time_end in Notify and falls
                // back to SystemClock.Now.
                RateTime = StringUtility.ToDate(XmlUtility.Element(data, "rate_time"), SystemClock.Now, DateTimeFormat.ShortDateTime);
            }
        }

        public string ReturnMessage { get; set; }

        public ReturnCode ReturnCode { get; set; }

        public string AppId { get; set; }

        public string MerchantId { get; set; }

        public string SubMerchantId { get; set; }

        public FeeType FeeType { get; set; }

        public DateTime RateTime { get; set; }

        public decimal Rate { get; set; }
    }
}
