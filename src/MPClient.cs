using System.Threading.Tasks;

namespace Sellaro.Weixin
{
    /// <summary>
    /// Client of one account, calling with the token that the store holds for it.
    /// </summary>
    public class MPClient
    {
        internal readonly IMPProxy _proxy;
        private readonly IAccessTokenStore _accessTokenStore;

        public MPClient(string appId, IMPProxy proxy, IAccessTokenStore accessTokenStore)
        {
            AppId = appId;
            _proxy = proxy;
            _accessTokenStore = accessTokenStore;
        }

        public string AppId { get; }

        /// <summary>
        /// Throws when the store has no token for AppId.
        /// </summary>
        public async Task<AccessToken> RequiredAccessTokenAsync()
        {
            return await _accessTokenStore.GetAccessTokenAsync(AppId)
                ?? throw new SellaroValidationException("no access token for " + AppId);
        }
    }
}
