/*
 * Contract for HTTP calls that return either text or raw bytes; both POST methods take a
 * certificate that defaults to null.
 */
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace Sellaro.Weixin
{
    public interface IWeixinProxy
    {
        Task<byte[]> GetBytesAsync(string url);

        Task<string> GetAsync(string url);

        Task<string> PostAsync(string url, string data, X509Certificate cert = null);

        Task<byte[]> PostBytesAsync(string url, string data, X509Certificate cert = null);
    }
}
