using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Sellaro.Weixin.Utility
{
    /// <summary>
    /// 公众号支付MpBuilder扩展
    /// </summary>
    public static class MpBuilderExtensions
    {
        /// <summary>
        /// 添加AccessTokenStore
        /// <para>以AppId为键缓存</para>
        /// </summary>
        public static IMpBuilder AddAccessTokenStore<T>(this IMpBuilder mpBuilder) where T : class,IAccessTokenStore
        {
            // Replace removes any earlier IAccessTokenStore registration. AddMP's TryAddSingleton
            // then keeps this one, because the callback runs first.
            mpBuilder.Services.Replace(ServiceDescriptor.Scoped<IAccessTokenStore, T>());
            return mpBuilder;
        }
    }
}
