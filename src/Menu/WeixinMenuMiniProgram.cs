/*
 * Leaf menu button of type miniprogram carrying a display name, app id, page path and url, each
 * serialized under its own JSON key.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sellaro.Weixin.Menu
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WeixinMenuMiniProgram : WeixinMenuItemBase, ITypedWeixinMenuItem
    {
        [JsonProperty("type")]
        public string Type
        {
            get { return "miniprogram"; }
        }

        [JsonProperty("name")]
        public string Text { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("appid")]
        public string AppId { get; set; }

        [JsonProperty("pagepath")]
        public string PagePath { get; set; }

        public WeixinMenuMiniProgram(string appId, string pagePath, string url, string text)
        {
            Url = url;

            PagePath = pagePath;

            AppId = appId;

            Text = text;
        }

        public static WeixinMenuMiniProgram Create(JObject jo)
        {
            // All four keys must be present, since each value is read with ToString and a missing
            // one throws. The order appid, pagepath, url, name follows the constructor's
            // parameters, not the property order.
            return new WeixinMenuMiniProgram(
                jo["appid"].ToString(),
                jo["pagepath"].ToString(),
                jo["url"].ToString(),
                jo["name"].ToString());
        }
    }
}
