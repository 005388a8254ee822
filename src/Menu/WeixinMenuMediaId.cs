/*
 * Leaf menu button of type media_id that pairs a display name with a media id. Create reads both
 * from a JSON object, and a missing key makes it throw.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sellaro.Weixin.Menu
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WeixinMenuMediaId : WeixinMenuItemBase, ITypedWeixinMenuItem
    {
        [JsonProperty("type")]
        public string Type
        {
            get { return "media_id"; }
        }

        [JsonProperty("name")]
        public string Text { get; set; }

        [JsonProperty("media_id")]
        public string MediaId { get; set; }

        public WeixinMenuMediaId(string mediaId, string text)
        {
            MediaId = mediaId;

            Text = text;
        }

        public static WeixinMenuMediaId Create(JObject jo)
        {
            // The media id goes first because the constructor takes the id before the text.
            return new WeixinMenuMediaId(
                jo["media_id"].ToString(),
                jo["name"].ToString());
        }
    }
}
