/*
 * Wraps the service collection so IMpBuilder extensions can register services on it.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Sellaro.Weixin.Utility
{
    /// <summary>
    /// 公众号Builder模式
    /// </summary>
    internal class MpBuilder : IMpBuilder
    {
        public IServiceCollection Services { get; set; }
    }
}
