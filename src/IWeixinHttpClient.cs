/*
 * Contract for text-based HTTP GET and POST calls, with POST also taking an X509 certificate.
 */
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace Sellaro.Weixin
{
    public interface IWeixinHttpClient
    {
        Task<string> PostAsync(string requestUri, string text, X509Certificate cer);

        Task<string> GetAsync(string requestUri);
    }
}
