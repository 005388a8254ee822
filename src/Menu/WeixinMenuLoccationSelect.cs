/*
 * Leaf menu button of type location_select holding a display name and key. Create reads both from
 * a JSON object and throws if either key is absent.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sellaro.Weixin.Menu
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WeixinMenuLoccationSelect : WeixinMenuItemBase, ITypedWeixinMenuItem
    {
        [JsonProperty("type")]
        public string Type
        {
            get { return "location_select"; }
        }

        [JsonProperty("name")]
        public string Text { get; set; }

        [JsonProperty("key")]
        public string Key { get; set; }

        public WeixinMenuLoccationSelect(string key, string text)
        {
            Key = key;
            Text = text;
        }

        public static WeixinMenuLoccationSelect Create(JObject jo)
        {
            // Key is passed before name to match the constructor's parameter order.
            return new WeixinMenuLoccationSelect(
                jo["key"].ToString(),
                jo["name"].ToString());
        }
    }
}
