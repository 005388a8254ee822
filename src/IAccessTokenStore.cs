/*
 * Contract for asynchronously fetching the stored access token for an application id.
 */
using System.Threading.Tasks;

namespace Sellaro.Weixin
{
    public interface IAccessTokenStore
    {
        Task<AccessToken> GetAccessTokenAsync(string appId);
    }
}
