/*
 * Leaf menu button of type view that pairs a display name with a url. Create reads both keys from
 * a JSON object.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sellaro.Weixin.Menu
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WeixinMenuView : WeixinMenuItemBase, ITypedWeixinMenuItem
    {
        [JsonProperty("type")]
        public string Type
        {
            get { return "view"; }
        }

        [JsonProperty("name")]
        public string Text { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        public WeixinMenuView(string url, string text)
        {
            Url = url;
            Text = text;
        }

        public static WeixinMenuView Create(JObject jo)
        {
            // Url comes first to match the constructor; a missing key throws on ToString.
            return new WeixinMenuView(jo["url"].ToString(),jo["name"].ToString());
        }
    }
}
