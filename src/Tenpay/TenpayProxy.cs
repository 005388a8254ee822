using Microsoft.Extensions.Logging;
using System.Net.Http;

namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// 微信支付相关接口实现，包括下单、查询等功能
    /// </summary>
    public class TenpayProxy : WebClientWeixinProxy, ITenpayProxy
    {
        /// <summary>
        /// 初始化 <see cref="TenpayProxy"/> 类的新实例
        /// </summary>
        /// <param name="httpClientFactory"></param>
        /// <param name="loggerFactory"></param>
        public TenpayProxy(IHttpClientFactory httpClientFactory, ILoggerFactory loggerFactory) : base(@"https://api.mch.weixin.qq.com", loggerFactory, httpClientFactory)
        {
        }

    }
}
