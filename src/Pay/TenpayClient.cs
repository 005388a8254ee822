/*
 * Signs and sends merchant payment API calls and turns the replies into objects. Each call builds
 * the request's xml, signs it with the client's API key and posts it through the injected proxy.
 * Calls that refund money or manage submerchants also build a client certificate from the stored
 * bytes and password. ExecuteXmlWithCert posts through the HTTP client instead, while ParseXml and
 * ParseBill read inbound text without any network call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.Extensions.DependencyInjection;
using Sellaro.Sson;
using Sellaro.Utility;
using Sellaro.Weixin.Submerchant;
using Sellaro.Weixin.Utility;
using Sellaro.Xml;
using Sellaro.Weixin.Tenpay;
using Newtonsoft.Json.Linq;
using Microsoft.Extensions;
using Microsoft.Extensions.Logging;
using System.Net.Http;
using FeeType = Sellaro.Weixin.Pay.FeeType;
namespace Sellaro.Weixin.Pay {
    public class TenpayClient {
        /// <summary>
        /// Only the two submerchant calls copy this into the request's MerchantId; every other call
        /// relies on what the caller set.
        /// </summary>
        private readonly string _merchantId;
        private readonly string _apiKey;
        private readonly string _certPassword;
        /// <summary>
        /// Certificate bytes, opened with _certPassword on each call that needs a client
        /// certificate.
        /// </summary>
        private readonly byte[] _certKey;
        private readonly ITenpayProxy _proxy;
        private ILogger<TenpayClient> _logger;
        private IWeixinHttpClient _weixinHttpClient;

        public TenpayClient(string merchantId, string apiKey, byte[] certKey, string certPassword, ILoggerFactory loggerFactory, IWeixinHttpClient weixinHttpClient, ITenpayProxy proxy) {
            _certKey = certKey;
            _proxy = proxy;
            _logger = loggerFactory.CreateLogger<TenpayClient>();
            _weixinHttpClient = weixinHttpClient;
            _merchantId = merchantId;
            _apiKey = apiKey;
            _certPassword = certPassword;
        }

        /// <summary>
        /// Both conversions delegate to the payment object and hand it the client's API key.
        /// </summary>
        public string ToXml(PaymentObject obj) {
            return obj.ToXml(_apiKey);
        }

        public JObject ToJson(PaymentObject obj) {
            return obj.ToJson(_apiKey);
        }



        /// <summary>
        /// 增加子商户
        /// </summary>
        /// <returns></returns>
        public async Task<AddInsititutionSubResponse> AddInsititutionSub(AddInsititutionSubRequest request) {
            // MerchantId is set before ToXml so that the signed body carries this client's
            // merchant, overwriting whatever the caller put there.
            request.MerchantId = _merchantId;
            var xml = request.ToXml().SignAsWeixinPay(_apiKey).ToString(SaveOptions.DisableFormatting);
            // A fresh certificate is built per call with MachineKeySet and is disposed when the
            // method finishes, after the awaited post.
            using var cert = new X509Certificate2(_certKey, _certPassword, X509KeyStorageFlags.MachineKeySet);
            return await _proxy.PostAsXmlAsync<AddInsititutionSubResponse>("secapi/mch/addInstitutionsub", xml, cert);
        }
        /// <summary>
        /// 查询子商户
        /// </summary>
        /// <returns></returns>
        public async Task<QueryInsititutionsubResponse> QueryInsititutionsub(QueryInsititutionsubRequest request) {
            request.MerchantId = _merchantId;
            var xml = request.ToXml().SignAsWeixinPay(_apiKey).ToString(SaveOptions.DisableFormatting);
            using var cert = new X509Certificate2(_certKey, _certPassword, X509KeyStorageFlags.MachineKeySet);
            return await _proxy.PostAsXmlAsync<QueryInsititutionsubResponse>("secapi/mch/queryInstitutionsub", xml, cert);
        }


        /// <summary>
        /// Sends no certificate and fills in no fields, so the caller must set the app, merchant
        /// and nonce on the query.
        /// </summary>
        public async Task<RefundQueryResponse> RefundQueryAsync(RefundQuery orderQuery) {
            var xml = orderQuery.ToXml().SignAsWeixinPay(_apiKey).ToString(SaveOptions.DisableFormatting);

            return await _proxy.PostAsXmlAsync<RefundQueryResponse>("pay/refundquery", xml);
        }

        /// <summary>
        ///  体口扫,线下支付
        /// </summary>
        /// <param name="microPay"></param>
        /// <returns></returns>
        public async Task<MicroPayResponse> MicroPayAsync(MicroPay microPay) {
            var xml = microPay.ToXml().SignAsWeixinPay(_apiKey).ToString(SaveOptions.DisableFormatting);

            return await _proxy.PostAsXmlAsync<MicroPayResponse>("pay/micropay", xml);
        }


        /// <summary>
        /// 解析下载回来的账单
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static BillSummary ParseBill(string text) {
            // Backticks are stripped from the whole text before it is split into lines.
            text = text.Replace("`", "");
            var lines = text.ToLines().ToArray();

            var details = new List<BillDetail>();
            // Index 0 is the column header, and the last two entries are the summary header and
            // the summary values. With five lines, the details come from indexes 1 and 2 and the
            // summary from index 4.
            for (int i = 1; i < lines.Length - 2; i++) {
                var line = lines[i];
                // Each row is parsed as comma-separated values into the bill types.
                details.Add(SsonConvert.DeserializeObject<BillDetail>(line, ","));
            }

            var summary = SsonConvert.DeserializeObject<BillSummary>(lines.Last(), ",");
            summary.Details = details;

            return summary;
        }


        /// <summary>
        /// 查询汇率
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public async Task<QueryExchangeRateResponse> QueryExchageRate(QueryExchageRateRequest request) {
            var xml = request.ToXml().SignAsWeixinPay(_apiKey).ToString(SaveOptions.DisableFormatting);
            return await _proxy.PostAsXmlAsync<QueryExchangeRateResponse>("pay/queryexchagerate", xml);
        }


        /// <summary>
        /// 下载账单
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public async Task<BillSummary> DownloadBill(DownloadBillRequest request) {
            var xml = request.ToXml().SignAsWeixinPay(_apiKey).ToString(SaveOptions.DisableFormatting);

            try
            {
                // The bill is posted without a certificate. A WeixinException whose message is
                // exactly "No Bill Exist" turns into a null result, so callers must handle null.
                return ParseBill( await _proxy.PostAsString("pay/downloadbill", xml, null));
            }
            catch (WeixinException ex) when (ex.Message == "No Bill Exist")
            {
                return null;
            }
        }

 

        /// <summary>
        /// The URL comes from the request. A T that does not implement IXmlSerializableObject
        /// throws SellaroValidationException, and cer is passed on unchanged, null by default.
        /// </summary>
        public async Task<TRsp> PostAsync<T,TRsp>(T req,X509Certificate cer=null) where T:IPostRequest<TRsp>,new() where TRsp:new() {
            var uri = req.GetRequestUrl();
            // The request's own xml form is signed, and the proxy deserialises the response into
            // TRsp.
            if (req is IXmlSerializableObject r) {
                var xml = r.ToXml().SignAsWeixinPay(_apiKey).ToString(SaveOptions.DisableFormatting);
                return await _proxy.PostAsXmlAsync<TRsp>(uri, xml, cer);
            }
            throw new SellaroValidationException("类型必须实现 IXmlSerializableObject 接口");
        }


        /// <summary>
        /// 申请退款
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public async Task<RefundResponse> RefundAsync(RefundRequest request) {
            var xml = request.ToXml().SignAsWeixinPay(_apiKey).ToString(SaveOptions.DisableFormatting);

            using var cert = new X509Certificate2(_certKey, _certPassword, X509KeyStorageFlags.MachineKeySet);

            return await _proxy.PostAsXmlAsync<RefundResponse>("secapi/pay/refund", xml, cert);
        }

        private static void CheckXmlResponseError(string value, bool ignoreNonXml = false) {
            // With ignoreNonXml set, a reply that does not start with '<' is accepted unchecked;
            // otherwise malformed text makes XElement.Parse throw.
            if (ignoreNonXml && !value.StartsWith("<")) {
                return;
            }

            var xml = XElement.Parse(value);
            // Any return_code other than success, compared without regard to case, throws
            // WeixinException with code 0 and the reply's return_msg.
            if (!((string)xml.Element("return_code")).EqualsIgnoreCase("success")) {
                throw new WeixinException(0, (string)xml.Element("return_msg"));
            }
        }

        /// <summary>
        /// Posts through the HTTP client rather than the proxy and checks the return code. It then
        /// parses the same text again into T, whose FromXml fills subclass fields only when both
        /// codes succeed.
        /// </summary>
        public async Task<T> ExecuteXmlWithCert<T>(XmlTenpayRequest<T> request) where T : TenpayResponse, new() {
            var xml = request.ToXml().SignAsWeixinPay(_apiKey).ToString(SaveOptions.DisableFormatting);

            using var cert = new X509Certificate2(_certKey, _certPassword, X509KeyStorageFlags.MachineKeySet);

            var responseValue = await _weixinHttpClient.PostAsync(request.GetUri(), xml, cert);

            // Called without ignoreNonXml, so a non-XML reply throws from XElement.Parse rather
            // than reaching FromXml.
            CheckXmlResponseError(responseValue);
            var response = new T();
            response.FromXml(XElement.Parse(responseValue));
            return response;
        }

        public T ParseXml<T>(string text) where T : class, Sellaro.Xml.IXmlDeserializableObject, new() {
            // The raw text, including its sign, goes to the debug log.
            _logger.LogDebug("GetNotify parse text: " + text);
            var xml = XElement.Parse(text);

            // Only types implementing ISingable are checked. The xml is re-signed with the API
            // key, and the computed sign is compared, ignoring case, to the received one. A
            // mismatch throws SellaroValidationException, and a missing sign element throws
            // NullReferenceException.
            if (typeof(ISingable).IsAssignableFrom(typeof(T))) {
                var sign = xml.Element("sign").Value;
                if (xml.SignAsWeixinPay(_apiKey).Element("sign").Value.EqualsIgnoreCase(sign) == false) {
                    throw new SellaroValidationException("微信请求签名验证错误。");
                }
            }
            var obj = new T();
            obj.FromXml(xml);
            return obj;
        }
    }
}
