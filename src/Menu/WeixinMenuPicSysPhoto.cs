/*
 * Leaf menu button of type pic_sysphoto with a display name and key. Create builds it from a JSON
 * object that must contain both keys.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sellaro.Weixin.Menu
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WeixinMenuPicSysPhoto : WeixinMenuItemBase, ITypedWeixinMenuItem
    {
        [JsonProperty("type")]
        public string Type
        {
            get { return "pic_sysphoto"; }
        }

        [JsonProperty("name")]
        public string Text { get; set; }

        [JsonProperty("key")]
        public string Key { get; set; }

        public WeixinMenuPicSysPhoto(string key, string text)
        {
            Key = key;
            Text = text;
        }

        public static WeixinMenuPicSysPhoto Create(JObject jo)
        {
            // Key is the first argument and name the second, as the constructor expects.
            return new WeixinMenuPicSysPhoto(
                jo["key"].ToString(),
                jo["name"].ToString());
        }
    }
}
