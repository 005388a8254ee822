using System;

namespace Sellaro.Weixin
{
    /// <summary>
    /// The address setting: when WEIXIN_API_BASE is set, every request goes to that base with its
    /// own path and query, whatever host it names.
    /// </summary>
    internal static class WeixinApiBase
    {
        public static string Resolve(string url)
        {
            var apiBase = Environment.GetEnvironmentVariable("WEIXIN_API_BASE");
            return string.IsNullOrEmpty(apiBase) ? url : apiBase.TrimEnd('/') + new Uri(url).PathAndQuery;
        }
    }
}
