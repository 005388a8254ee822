/*
 * Hands out clients that share one proxy and one token store. Clients from CreateMPClient read
 * tokens from the store, and clients from CreateMPTokenClient fetch tokens with the secret.
 * Nothing here saves a fetched token into the store.
 */
namespace Sellaro.Weixin
{
    public class MPClientFactory : IMPClientFactory
    {
        private readonly IMPProxy _proxy;
        private readonly IAccessTokenStore _accessTokenStore;

        public MPClientFactory(IMPProxy proxy, IAccessTokenStore accessTokenStore)
        {
            _proxy = proxy;
            _accessTokenStore = accessTokenStore;
        }

        public MPClient CreateMPClient(string appId)
        {
            return new MPClient(appId, _proxy, _accessTokenStore);
        }

        public MPTokenClient CreateMPTokenClient(string appId, string secret)
        {
            return new MPTokenClient(appId, secret, _proxy);
        }
    }
}
