/*
 * Contract exposing the dependency-injection service collection so components can be registered.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Sellaro.Weixin.Utility
{
    public interface IMpBuilder
    {
        IServiceCollection Services { get; }
    }
}
