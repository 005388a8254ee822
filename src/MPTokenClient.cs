using System.Threading.Tasks;
using Sellaro.Weixin.Utility;

namespace Sellaro.Weixin
{
    /// <summary>
    /// Fetches the access token of one account.
    /// </summary>
    public class MPTokenClient
    {
        private readonly IMPProxy _proxy;

        public MPTokenClient(string appId, string secret, IMPProxy proxy)
        {
            AppId = appId;
            Secret = secret;
            _proxy = proxy;
        }

        public string AppId { get; }

        public string Secret { get; }

        /// <summary>
        /// An errcode reply throws WeixinException.
        /// </summary>
        public Task<AccessToken> GetAccessTokenAsync()
        {
            return _proxy.GetAsJsonAsync<AccessToken>($"cgi-bin/token?grant_type=client_credential&appid={AppId}&secret={Secret}");
        }
    }
}
