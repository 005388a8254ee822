/*
 * Contract exposing a menu item's type string, marked for JSON as type.
 */
using Newtonsoft.Json;

namespace Sellaro.Weixin
{
    public interface ITypedWeixinMenuItem
    {
        [JsonProperty("type")]
        string Type { get; }
    }
}
