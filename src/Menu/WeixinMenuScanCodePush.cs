/*
 * Leaf menu button of type scancode_push holding a display name and key. Create reads both from a
 * JSON object and throws if one is missing.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sellaro.Weixin.Menu
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WeixinMenuScanCodePush : WeixinMenuItemBase, ITypedWeixinMenuItem
    {
        [JsonProperty("type")]
        public string Type
        {
            get { return "scancode_push"; }
        }

        [JsonProperty("name")]
        public string Text { get; set; }

        [JsonProperty("key")]
        public string Key { get; set; }

        public WeixinMenuScanCodePush(string key, string text)
        {
            Key = key;
            Text = text;
        }

        public static WeixinMenuScanCodePush Create(JObject jToken)
        {
            // Order is key, then name, as the constructor takes them.
            return new WeixinMenuScanCodePush(jToken["key"].ToString(),jToken["name"].ToString());
        }
    }
}
