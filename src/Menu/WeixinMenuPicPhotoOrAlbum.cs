/*
 * Leaf menu button of type pic_photo_or_album holding a display name and key. Create reads both
 * from a JSON object and throws if either key is missing.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sellaro.Weixin.Menu
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WeixinMenuPicPhotoOrAlbum : WeixinMenuItemBase, ITypedWeixinMenuItem
    {
        [JsonProperty("type")]
        public string Type
        {
            get { return "pic_photo_or_album"; }
        }

        [JsonProperty("name")]
        public string Text { get; set; }

        [JsonProperty("key")]
        public string Key { get; set; }

        public WeixinMenuPicPhotoOrAlbum(string key, string text)
        {
            Key = key;
            Text = text;
        }

        public static WeixinMenuPicPhotoOrAlbum Create(JObject jo)
        {
            // Key then name, matching the constructor's parameter order.
            return new WeixinMenuPicPhotoOrAlbum(
                jo["key"].ToString(),
                jo["name"].ToString());
        }
    }
}
