/*
 * Keeps one access token per app id in a dictionary under a lock, and drops a token on read once
 * it has expired. Both async methods contain no await and finish their work before returning.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sellaro.Weixin.Utility
{
    /// <summary>
    /// 缓存到内存里
    /// <para>require: services.AddSingleton &lt; IAccessTokenStore,MemoryAccessTokenStore&gt; ();</para>
    /// </summary>
    public class MemoryAccessTokenStore : IAccessTokenStore
    {
        private readonly Dictionary<string, AccessToken> _accessTokens = new Dictionary<string, AccessToken>();
        /// <summary>
        /// 获取
        /// </summary>
        /// <param name="appId">可以为空字符串</param>
        public async Task<AccessToken> GetAccessTokenAsync(string appId)
        {
            var key = CreateCacheKey(appId);
            
            lock (Locker)
            {
                if (!_accessTokens.TryGetValue(key, out var accessToken))
                {
                    return null;
                }
                // Expired entries are removed here, on the next read, so the caller sees null
                // exactly as if nothing had been cached.
                if (accessToken.IsExpired())
                {
                    _accessTokens.Remove(key);
                    return null;
                }
                return accessToken;
            }
        }

        /// <summary>
        /// Both methods take this lock, so reads and writes on the shared dictionary never overlap.
        /// </summary>
        private object Locker = new object();


        /// <summary>
        /// null and the empty string map to the same key, so both name one cached token.
        /// </summary>
        private static string CreateCacheKey(string appId) { return appId ?? ""; }


        /// <summary>
        /// 缓存
        /// </summary>
        /// <param name="appId">可以为空字符串</param>
        /// <param name="accessToken"></param>
        public async Task SetAccessTokenAsync(string appId, AccessToken accessToken)
        {
            var key = CreateCacheKey(appId);
            lock(Locker)
            {
                // Overwrites any token already stored for the key.
                _accessTokens[key] = accessToken;
            }
        }

    }
}
