/*
 * Leaf menu button of type click, serialized with name and key. Create rebuilds it from a JSON
 * object that must hold both keys, or ToString on the missing value throws.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sellaro.Weixin.Menu
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WeixinMenuClicked : WeixinMenuItemBase, ITypedWeixinMenuItem
    {
        [JsonProperty("type")]
        public string Type
        {
            get { return "click"; }
        }

        [JsonProperty("name")]
        public string Text { get; set; }

        [JsonProperty("key")]
        public string Key { get; set; }

        public WeixinMenuClicked(string key, string text)
        {
            Key = key;
            Text = text;
        }

        public static WeixinMenuClicked Create(JObject jToken)
        {
            // Key comes first, name second, to match the constructor.
            return new WeixinMenuClicked(jToken["key"].ToString(),jToken["name"].ToString());
        }
    }
}
