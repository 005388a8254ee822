/*
 * Leaf menu button of type pic_weixin with a display name and key. Create builds it from a JSON
 * object that must contain both keys.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sellaro.Weixin.Menu
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WeixinMenuPicWeixin : WeixinMenuItemBase, ITypedWeixinMenuItem
    {
        [JsonProperty("type")]
        public string Type
        {
            get { return "pic_weixin"; }
        }

        [JsonProperty("name")]
        public string Text { get; set; }

        [JsonProperty("key")]
        public string Key { get; set; }

        public WeixinMenuPicWeixin(string key, string text)
        {
            Key = key;
            Text = text;
        }

        public static WeixinMenuPicWeixin Create(JObject jo)
        {
            // Key is passed first and name second, matching the constructor.
            return new WeixinMenuPicWeixin(
                jo["key"].ToString(),
                jo["name"].ToString());
        }
    }
}
