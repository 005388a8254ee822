/*
 * Wraps the WeChat Pay merchant API: each instance method stamps the request with AppId,
 * serializes it to XML, signs it with ApiKey and posts the compact XML through ProxyPayment. The
 * response comes back typed from the proxy. Two static or local parsers handle what comes back as
 * text: ParseBill turns a downloaded comma-separated bill into a summary with detail rows.
 * ParseXml checks the signature of an incoming XML notification before it builds an object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.Extensions.Logging;
using Sellaro.Sson;
using Sellaro.Utility;
using Sellaro.Weixin.Utility;
using Sellaro.Xml;
using Sellaro.Weixin.Tenpay;

namespace Sellaro.Weixin.Pay
{
    /// <summary>
    /// Client for payment calls; RefundAsync sends the certificate, and PostAsync the one it is
    /// given; every other request is signed with ApiKey alone.
    /// </summary>
    public class PaymentClient
    {
        /// <summary>
        /// Raw certificate bytes, decoded with CertPassword on every RefundAsync call.
        /// </summary>
        private readonly byte[] _certKey;
        private ILogger<PaymentClient> _logger;

        public string AppId { get; }
        public string ApiKey { get; }
        public string CertPassword { get; }

        /// <summary>
        /// Settable, so the transport can be swapped after construction; the constructor points it
        /// at the merchant API host.
        /// </summary>
        public IWeixinProxy ProxyPayment { get; set; }

        public PaymentClient(string appId, string paymentApiKey, byte[] certKey, string certPassword, ILogger<PaymentClient> logger, ILogger<WebClientWeixinProxy> proxyLogger)
        {
            this._certKey = certKey;
            this._logger = logger;
            this._logger.LogDebug("PaymentClient created: #" + appId);

            this.AppId = appId;
            this.ApiKey = paymentApiKey;
            this.CertPassword = certPassword;

            this.ProxyPayment = new WebClientWeixinProxy("https://api.mch.weixin.qq.com", proxyLogger);
        }

        public async Task<RefundQueryResponse> RefundQueryAsync(RefundQuery orderQuery)
        {
            orderQuery.AppId = this.AppId;
            // Disabling formatting sends the signed XML on one line with no extra whitespace.
            var xml = orderQuery.ToXml().SignAsWeixinPay(this.ApiKey).ToString(System.Xml.Linq.SaveOptions.DisableFormatting);

            return await ProxyPayment.PostAsXmlAsync<RefundQueryResponse>("pay/refundquery", xml);
        }

        public async Task<MicroPayResponse> MicroPayAsync(MicroPay microPay)
        {
            microPay.AppId = this.AppId;
            var xml = microPay.ToXml().SignAsWeixinPay(this.ApiKey).ToString(System.Xml.Linq.SaveOptions.DisableFormatting);

            return await ProxyPayment.PostAsXmlAsync<MicroPayResponse>("pay/micropay", xml);
        }

        public static BillSummary ParseBill(string text)
        {
            // Backticks are removed from the whole text before it is split, so no field keeps
            // them.
            text = text.Replace("`", "");

            var list = text.ToLines().ToArray();

            var details = new List<BillDetail>();
            for (var i = 1; i < list.Length - 2; i++)
            {
                var line = list[i];

                details.Add(SsonConvert.DeserializeObject<BillDetail>(line, ","));
            }

            // Only the final line is read as the summary, so an empty line array makes Last()
            // throw.
            var summary = SsonConvert.DeserializeObject<BillSummary>(list.Last(), ",");
            summary.Details = details;

            return summary;
        }

        public async Task<QueryExchangeRateResponse> QueryExchageRate(QueryExchageRateRequest request)
        {
            request.AppId = this.AppId;
            var xml = request.ToXml().SignAsWeixinPay(this.ApiKey).ToString(System.Xml.Linq.SaveOptions.DisableFormatting);

            return await ProxyPayment.PostAsXmlAsync<QueryExchangeRateResponse>("pay/queryexchagerate", xml);
        }

        public async Task<BillSummary> DownloadBill(DownloadBillRequest request)
        {
            request.AppId = this.AppId;
            var xml = request.ToXml().SignAsWeixinPay(this.ApiKey).ToString(System.Xml.Linq.SaveOptions.DisableFormatting);

            try
            {
                // The proxy returns the bill as raw text rather than XML, which is why ParseBill
                // is used here.
                return ParseBill(await ProxyPayment.PostAsString("pay/downloadbill", xml));
            }
            catch (WeixinException ex) when (ex.Message == "No Bill Exist")
            {
                return null;
            }
        }

        public async Task<TRsp> PostAsync<T, TRsp>(T req, X509Certificate cer = null)
            where T : IPostRequest<TRsp>, new()
            where TRsp : new()
        {
            // The endpoint path comes from the request type itself, not from a literal in this
            // method.
            var url = req.GetRequestUrl();
            req.AppId = this.AppId;

            // Requests that cannot produce XML are rejected with a validation exception before
            // anything is sent.
            if (req is IXmlSerializableObject xmlObject)
            {
                var xml = xmlObject.ToXml().SignAsWeixinPay(this.ApiKey).ToString(System.Xml.Linq.SaveOptions.DisableFormatting);

                return await ProxyPayment.PostAsXmlAsync<TRsp>(url, xml, cer);
            }

            throw new SellaroValidationException("类型必须实现 IXmlSerializableObject 接口");
        }

        /// <summary>
        /// 普通退款（需要证书）
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public async Task<RefundResponse> RefundAsync(RefundRequest request)
        {
            request.AppId = this.AppId;
            var xml = request.ToXml().SignAsWeixinPay(this.ApiKey).ToString(System.Xml.Linq.SaveOptions.DisableFormatting);

            // A certificate is built fresh on each call and stored in the machine key set.
            var cer = new X509Certificate2(_certKey, this.CertPassword, X509KeyStorageFlags.MachineKeySet);
            return await ProxyPayment.PostAsXmlAsync<RefundResponse>("secapi/pay/refund", xml, cer);
        }

        public T ParseXml<T>(string text)
            where T : class, IXmlDeserializableObject, new()
        {
            this._logger.LogDebug("GetNotify parse text: " + text);

            var doc = XElement.Parse(text);
            // The signature is checked only for types that implement ISingable; other types are
            // parsed without a check.
            if (typeof(ISingable).IsAssignableFrom(typeof(T)))
            {
                // The element is signed again with ApiKey and that sign is compared with the
                // received one through EqualsIgnoreCase; on mismatch, null is returned instead of
                // an object.
                if (!doc.SignAsWeixinPay(this.ApiKey).Element("sign").Value.EqualsIgnoreCase(doc.Element("sign").Value, true))
                {
                    return null;
                }
            }

            var o = new T();
            o.FromXml(doc);

            return o;
        }
    }
}
