using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.Extensions.Logging;
using Sellaro.Security;
using Sellaro.Sson;
using Sellaro.Utility;
using Sellaro.Weixin.Submerchant;
using Sellaro.Weixin.Utility;
using Sellaro.Xml;
using Newtonsoft.Json.Linq;

namespace Sellaro.Weixin.Tenpay
{
    public class TenpayClient
    {
        private string _certPassword;
        private readonly byte[] _certKey;
        private readonly ITenpayProxy _proxy;
        private ILogger<TenpayClient> _logger;
        private readonly IWeixinHttpClient _weixinHttpClient;
        public string SubMerchantId { get; }

        public TenpayClient(string merchantId, string apiKey, byte[] certKey, string certPassword, ILoggerFactory loggerFactory, IWeixinHttpClient weixinHttpClient, ITenpayProxy proxy)
        {
            _certKey = certKey;
            _proxy = proxy;
            _logger = loggerFactory.CreateLogger<TenpayClient>();
            _weixinHttpClient = weixinHttpClient;
            MerchantId = merchantId;
            ApiKey = apiKey;
            _certPassword = certPassword;
        }
        
        public TenpayClient(string merchantId,string subMerchantId, string apiKey, byte[] certKey, string certPassword, ILoggerFactory loggerFactory, IWeixinHttpClient weixinHttpClient, ITenpayProxy proxy)
        {
            SubMerchantId = subMerchantId;
            _certKey = certKey;
            _proxy = proxy;
            _logger = loggerFactory.CreateLogger<TenpayClient>();
            _weixinHttpClient = weixinHttpClient;
            MerchantId = merchantId;
            ApiKey = apiKey;
            _certPassword = certPassword;
        }

        public string MerchantId { get; }
        public string ApiKey { get; }

        public string ToXml(PaymentObject obj)
        {
            return obj.ToXml(ApiKey);
        }

        public JObject ToJson(PaymentObject obj)
        {
            return obj.ToJson(ApiKey);
        }

        public async Task<AddInsititutionSubResponse> AddInsititutionSub(AddInsititutionSubRequest request)
        {
            request.MerchantId = MerchantId;
            var xml = request.ToXml().SignAsWeixinPay(ApiKey, SignType.HmacSha256).ToString(SaveOptions.DisableFormatting);
            
            using var cert = new X509Certificate2(_certKey, _certPassword,
#if NET462 || NET472
                        X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet
#else
                 X509KeyStorageFlags.MachineKeySet
#endif
            );

            return await _proxy.PostAsXmlAsync<AddInsititutionSubResponse>("secapi/mch/addInstitutionsub", xml, cert);
        }
        
        public async Task<QueryInsititutionsubResponse> QueryInsititutionsub(QueryInsititutionsubRequest request)
        {
            request.MerchantId = MerchantId;
            var xml = request.ToXml().SignAsWeixinPay(ApiKey, SignType.HmacSha256).ToString(SaveOptions.DisableFormatting);
            
            using var cert = new X509Certificate2(_certKey, _certPassword,
#if NET462 || NET472
                X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet
#else
                 X509KeyStorageFlags.MachineKeySet
#endif
            );

            return await _proxy.PostAsXmlAsync<QueryInsititutionsubResponse>("secapi/mch/queryInstitutionsub", xml, cert);
        }

        public async Task<RefundQueryResponse> RefundQueryAsync(RefundQuery orderQuery)
        {
            var xml = orderQuery.ToXml().SignAsWeixinPay(ApiKey, SignType.HmacSha256);
            var xmlString = xml.ToString(SaveOptions.DisableFormatting);
            return await _proxy.PostAsXmlAsync<RefundQueryResponse>("pay/refundquery", xmlString);
        }

        public async Task<MicroPayResponse> MicroPayAsync(MicroPay microPay)
        {
            var xml = microPay.ToXml().SignAsWeixinPay(ApiKey, SignType.HmacSha256);
            var xmlString = xml.ToString(SaveOptions.DisableFormatting);
            return await _proxy.PostAsXmlAsync<MicroPayResponse>("pay/micropay", xmlString);
        }

        public static BillSummary ParseBill(string text)
        {
            text = text.Replace("`", "");
            var lines = text.ToLines().ToArray();
            var details = new List<BillDetail>();
            for (var i = 1; i < lines.Length - 2; i++)
            {
                var line = lines[i];
                details.Add(SsonConvert.DeserializeObject<BillDetail>(line, ","));
            }

            var summary = SsonConvert.DeserializeObject<BillSummary>(lines.Last(), ",");
            summary.Details = details;
            return summary;
        }

        public async Task<QueryExchangeRateResponse> QueryExchageRate(QueryExchageRateRequest request)
        {
            var xml = request.ToXml().SignAsWeixinPay(ApiKey, SignType.HmacSha256);
            var xmlString = xml.ToString(SaveOptions.DisableFormatting);
            return await _proxy.PostAsXmlAsync<QueryExchangeRateResponse>("pay/queryexchagerate", xmlString);
        }


        public async Task<BillSummary> DownloadBill(DownloadBillRequest request)
        {
            var xml = request.ToXml().SignAsWeixinPay(ApiKey, SignType.HmacSha256);
            var xmlString = xml.ToString(SaveOptions.DisableFormatting);
            try
            {
                var text = await _proxy.PostAsString("pay/downloadbill", xmlString);
                return ParseBill(text);
            }
            catch (WeixinException ex) when (ex.Message == "No Bill Exist")
            {
                return null;
            }
        }

        public async Task<TRsp> PostAsync<T, TRsp>(T req, X509Certificate cer = null)
            where T : IPostRequest<TRsp>, new() where TRsp : new()
        {
            var url = req.GetRequestUrl();
            if (req is IXmlSerializableObject xmlobj)
            {
                var xml = xmlobj.ToXml().SignAsWeixinPay(ApiKey, SignType.HmacSha256).ToString(SaveOptions.DisableFormatting);

                return await _proxy.PostAsXmlAsync<TRsp>(url, xml, cer);
            }

            throw new SellaroValidationException("类型必须实现 IXmlSerializableObject 接口");
        }

        public async Task<RefundResponse> RefundAsync(RefundRequest request)
        {
            var xml = request.ToXml().SignAsWeixinPay(ApiKey, SignType.HmacSha256);
            var xmlString = xml.ToString(SaveOptions.DisableFormatting);

            var cert = new X509Certificate2(_certKey, _certPassword,
#if NET462 || NET472
                        X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet
#else
                 X509KeyStorageFlags.MachineKeySet
#endif
            );

            return await _proxy.PostAsXmlAsync<RefundResponse>("secapi/pay/refund", xmlString, cert);
        }

        private static void CheckXmlResponseError(string value, bool ignoreNonXml = false)
        {
            if (ignoreNonXml && !value.StartsWith("<")) return;
            var doc = XElement.Parse(value);
            var returnCode = (string)doc.Element("return_code");
                
            var returnMsg = (string)doc.Element("return_msg");

            if (!returnCode.EqualsIgnoreCase("success")) 
                throw new WeixinException(0, returnMsg);
        }

        public async Task<T> ExecuteXml<T>(XmlTenpayRequest<T> request, bool throwIfFailure = true, bool withCert = false, string signType = SignType.HmacSha256)
            where T : TenpayResponse, new()
        {
            var xml = request.ToXml().SignAsWeixinPay(ApiKey, signType).ToString(SaveOptions.DisableFormatting);
            X509Certificate cert = null;
            if (withCert)
            {
                cert = new X509Certificate2(_certKey, _certPassword,
#if NET462 || NET472
                            X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet
#else
                     X509KeyStorageFlags.MachineKeySet
#endif
                );
            }

            var responseValue = await _weixinHttpClient.PostAsync(request.GetUri(), xml, cert);

            if (throwIfFailure)
                CheckXmlResponseError(responseValue);
            var doc = XElement.Parse(responseValue);
            var rsp = new T();
            rsp.FromXml(doc);
            return rsp;
        }

        public T ParseXml<T>(string text)
            where T : class, IXmlDeserializableObject, new()
        {
            _logger.LogDebug("GetNotify parse text: " + text);
            var doc = XElement.Parse(text);
            if (typeof(ISingable).IsAssignableFrom(typeof(T)))
            {
                var sign = doc.Element("sign").Value;
                var verify = doc.SignAsWeixinPay(ApiKey, SignType.HmacSha256).Element("sign").Value;
                if (!verify.EqualsIgnoreCase(sign))
                {
                    throw new SellaroValidationException("微信请求签名验证错误。");
                }
            }

            var obj = new T();
            obj.FromXml(doc);
            return obj;
        }
    }
}
