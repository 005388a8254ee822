/*
 * A proxy whose relative paths are joined to the official account API host; when WEIXIN_API_BASE
 * is set, every request goes there instead.
 */
using Microsoft.Extensions.Logging;
using System.Net.Http;

namespace Sellaro.Weixin
{
    /// <summary>
    /// 公众号接口代理
    /// </summary>
    public class MPProxy : WebClientWeixinProxy, IMPProxy
    {
        public MPProxy(IHttpClientFactory httpClientFactory, ILoggerFactory loggerFactory) : base(@"https://api.weixin.qq.com", loggerFactory, httpClientFactory)
        {
        }
    }
}
