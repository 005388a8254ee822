/*
 * Leaf menu button of type view_limited that pairs a display name with a media id. Create reads
 * both from a JSON object and throws if either key is absent.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sellaro.Weixin.Menu
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WeixinMenuViewLimited : WeixinMenuItemBase, ITypedWeixinMenuItem
    {
        [JsonProperty("type")]
        public string Type
        {
            get { return "view_limited"; }
        }

        [JsonProperty("name")]
        public string Text { get; set; }

        [JsonProperty("media_id")]
        public string MediaId { get; set; }

        public WeixinMenuViewLimited(string mediaId, string text)
        {
            MediaId = mediaId;
            Text = text;
        }

        public static WeixinMenuViewLimited Create(JObject jo)
        {
            // The media id is passed before the name, following the constructor.
            return new WeixinMenuViewLimited(
                jo["media_id"].ToString(),
                jo["name"].ToString());
        }
    }
}
