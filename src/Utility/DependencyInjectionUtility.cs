using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Sellaro.Weixin.Utility
{
    /// <summary>
    /// 依赖注入工具
    /// </summary>
    public static class DependencyInjectionUtility
    {
        /// <summary>
        /// 添加公众号services
        /// </summary>
        public static IServiceCollection AddMP(this IServiceCollection services, Action<IMpBuilder> mpbuilderConfigure = null)
        {
            var mpbuilder = new MpBuilder
            {
                Services = services,
            };
            // The callback runs before the defaults below. A store it registers stays, because
            // TryAdd skips service types that are already registered.
            if (mpbuilderConfigure!=null)
            {
                mpbuilderConfigure(mpbuilder);
            }
            services.AddHttpClient();
            // AddTenpay registers the same client. TryAdd means calling both registers it only
            // once.
            services.TryAddScoped<IWeixinHttpClient, WeixinHttpClient>();
            services.TryAddScoped<IMPProxy, MPProxy>();
            // One store for the whole provider, so a cached token is shared by every scope.
            services.TryAddSingleton<IAccessTokenStore, MemoryAccessTokenStore>();
            services.TryAddScoped<IMPClientFactory, MPClientFactory>();
            return services;
        }

        /// <summary>
        /// 添加微信支付Services
        /// </summary>
        public static IServiceCollection AddTenpay(this IServiceCollection services)
        {
            services.AddHttpClient();
            services.TryAddScoped<IWeixinHttpClient, WeixinHttpClient>();
            services.TryAddScoped<Tenpay.ITenpayProxy, Tenpay.TenpayProxy>();
            return services;
        }

    }
}
