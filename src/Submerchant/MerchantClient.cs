/*
 * Calls the sub-merchant institution endpoints. Every request gets AppId and MchId and is signed
 * with ApiKey. Each call also needs a client certificate, which is rebuilt from CertKey and
 * CertPassword on every call.
 */
using Microsoft.Extensions.Logging;
using Sellaro.Weixin.Utility;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace Sellaro.Weixin.Submerchant
{
    public class MerchantClient
    {
        public string AppId { get; }
        public string ApiKey { get; }
        public string MchId { get; }
        public byte[] CertKey { get; }
        public string CertPassword { get; }

        private IWeixinProxy _proxy;

        public MerchantClient(string appId, string apiKey, string mchId, byte[] certKey, string certPassword, ILogger<MerchantClient> logger)
        {
            this.AppId = appId;
            this.ApiKey = apiKey;
            this.MchId = mchId;
            this.CertKey = certKey;
            this.CertPassword = certPassword;

            // The base address already ends in /secapi, so the method paths below are relative to
            // it.
            this._proxy = new WebClientWeixinProxy("https://api.mch.weixin.qq.com/secapi", logger);
        }

        public async Task<AddInsititutionSubResponse> AddInsititutionSub(AddInsititutionSubRequest request)
        {
            request.AppId = this.AppId;
            // Both identifiers must be set before ToXml, because the signature covers the
            // serialized fields.
            request.MerchantId = this.MchId;

            var xml = request.ToXml().SignAsWeixinPay(this.ApiKey).ToString(System.Xml.Linq.SaveOptions.DisableFormatting);

            // The using declaration disposes the certificate only after the awaited post
            // completes.
            using var cer = new X509Certificate2(this.CertKey, this.CertPassword, X509KeyStorageFlags.MachineKeySet);
            return await _proxy.PostAsXmlAsync<AddInsititutionSubResponse>("mch/addInstitutionsub", xml, cer);
        }

        public async Task<QueryInsititutionsubResponse> QueryInsititutionsub(QueryInsititutionsubRequest request)
        {
            request.AppId = this.AppId;
            request.MerchantId = this.MchId;

            var xml = request.ToXml().SignAsWeixinPay(this.ApiKey).ToString(System.Xml.Linq.SaveOptions.DisableFormatting);

            using var cer = new X509Certificate2(this.CertKey, this.CertPassword, X509KeyStorageFlags.MachineKeySet);
            // Same flow as AddInsititutionSub, against the query endpoint.
            return await _proxy.PostAsXmlAsync<QueryInsititutionsubResponse>("mch/queryInstitutionsub", xml, cer);
        }
    }
}
