/*
 * Sends POST and GET requests and returns each response body as a string, logging every call at
 * Debug level. A POST with a client certificate uses its own HttpClient, set for TLS 1.2, and
 * disposes it afterwards. Other calls use clients from the injected factory. Request URIs pass
 * through WeixinApiBase.Resolve, and logged URIs have their query string cut off by StripQuery.
 */
using Microsoft.Extensions.Logging;
using Sellaro.Weixin;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace Sellaro.Weixin
{
    public class WeixinHttpClient : IWeixinHttpClient
    {
        private readonly ILogger<WeixinHttpClient> _logger;
        private readonly IHttpClientFactory _httpClientFactory;
        public WeixinHttpClient(ILoggerFactory loggerFactory, IHttpClientFactory httpClientFactory)
        {
            this._logger = loggerFactory.CreateLogger<WeixinHttpClient>();
            this._httpClientFactory = httpClientFactory;
        }

        public async Task<string> PostAsync(string requestUri, string data, X509Certificate cert)
        {
            // ownedClient is set only for a client created here. The using below then disposes it,
            // while factory-made clients are left alone; using on null is allowed.
            HttpClient httpClient = null;
            HttpClient ownedClient = null;
            if (cert != null)
            {
                // The certificate is attached to a handler made here, so each such call gets a new
                // client and connection.
                httpClient = new HttpClient(new HttpClientHandler
                {
                    ClientCertificateOptions = ClientCertificateOption.Manual,
                    SslProtocols = System.Security.Authentication.SslProtocols.Tls12,
                    ClientCertificates = { cert }
                });
                ownedClient = httpClient;
            }
            else
            {
                httpClient = _httpClientFactory.CreateClient();
            }

            using (ownedClient)
            {
                // StringContent defaults to text/plain in UTF-8, and no XML or JSON content type
                // is set.
                HttpContent content = new StringContent(data);
                _logger.LogDebug("Posting " + StripQuery(requestUri) + " :" + data);
                // The status code is not checked. An error response's body is returned like any
                // other, and only the log shows the code.
                var response = await httpClient.PostAsync(WeixinApiBase.Resolve(requestUri), content);
                var result = await response.Content.ReadAsStringAsync();
                _logger.LogDebug($"Posted {StripQuery(requestUri)}, statusCode: {response.StatusCode}, response: {result}");

                return result;
            }
        }

        public async Task<string> GetAsync(string requestUri)
        {
            var httpClient = _httpClientFactory.CreateClient();
            var response = await httpClient.GetAsync(WeixinApiBase.Resolve(requestUri));
            string result = await response.Content.ReadAsStringAsync();
            _logger.LogDebug($"get {StripQuery(requestUri)}, statusCode: {response.StatusCode}, response: {result}");
            return result;
        }

        /// <summary>
        /// Cuts everything from the first '?', so a/b?x=1 logs as a/b, and null gives null.
        /// </summary>
        private static string StripQuery(string uri)
        {
            if (uri == null)
            {
                return null;
            }
            var index = uri.IndexOf('?');
            return index < 0 ? uri : uri.Substring(0, index);
        }
    }
}
