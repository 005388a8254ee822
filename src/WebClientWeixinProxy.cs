using Microsoft.Extensions.Logging;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace Sellaro.Weixin
{
    /// <summary>
    /// Sends requests to a base address: a relative path is joined to it, an absolute URL is used
    /// as it is. Text goes both ways as UTF-8.
    /// </summary>
    public class WebClientWeixinProxy : IWeixinProxy
    {
        private readonly string _baseUrl;
        private readonly ILogger _logger;
        private readonly IHttpClientFactory _httpClientFactory;

        public WebClientWeixinProxy(string baseUrl, ILogger logger)
        {
            _baseUrl = baseUrl;
            _logger = logger;
        }

        public WebClientWeixinProxy(string baseUrl, ILoggerFactory loggerFactory, IHttpClientFactory httpClientFactory)
            : this(baseUrl, loggerFactory.CreateLogger<WebClientWeixinProxy>())
        {
            _httpClientFactory = httpClientFactory;
        }

        public Task<byte[]> GetBytesAsync(string url)
        {
            return SendAsync(HttpMethod.Get, url, null, null);
        }

        public async Task<string> GetAsync(string url)
        {
            return Encoding.UTF8.GetString(await GetBytesAsync(url));
        }

        public async Task<string> PostAsync(string url, string data, X509Certificate cert = null)
        {
            return Encoding.UTF8.GetString(await PostBytesAsync(url, data, cert));
        }

        public Task<byte[]> PostBytesAsync(string url, string data, X509Certificate cert = null)
        {
            return SendAsync(HttpMethod.Post, url, data, cert);
        }

        private async Task<byte[]> SendAsync(HttpMethod method, string url, string data, X509Certificate cert)
        {
            var uri = WeixinApiBase.Resolve(url.Contains("://") ? url : _baseUrl.TrimEnd('/') + "/" + url.TrimStart('/'));
            // A client certificate needs its own handler, as in WeixinHttpClient.PostAsync.
            using var httpClient = cert != null
                ? new HttpClient(new HttpClientHandler
                {
                    ClientCertificateOptions = ClientCertificateOption.Manual,
                    SslProtocols = System.Security.Authentication.SslProtocols.Tls12,
                    ClientCertificates = { cert }
                })
                : _httpClientFactory?.CreateClient() ?? new HttpClient();
            var request = new HttpRequestMessage(method, uri);
            if (data != null)
            {
                request.Content = new StringContent(data, Encoding.UTF8);
            }
            var response = await httpClient.SendAsync(request);
            var result = await response.Content.ReadAsByteArrayAsync();
            // The query, which may carry a token or a secret, is kept out of the log.
            _logger.LogDebug($"{method} {url.Split('?')[0]}, statusCode: {response.StatusCode}, {result.Length} bytes");
            return result;
        }
    }
}
