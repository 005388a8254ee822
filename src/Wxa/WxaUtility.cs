/*
 * Requests an unlimited mini program code image: it fetches an access token, posts the parameters
 * as JSON and returns the reply bytes. The reply may be an image or a JSON error, so the bytes are
 * decoded as UTF-8 and parsed, and anything that will not parse as JSON is taken to be the image.
 */
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace Sellaro.Weixin.Wxa
{
    /// <summary>
    /// 小程序接口
    /// <para><see href="https://developers.weixin.qq.com/miniprogram/dev/framework/open-ability/qrcode.html">生成小程序码</see></para>
    /// </summary>
	public static class WxaUtility
    {
        /// <summary>
        ///<para>获取小程序码，适用于需要的码数量极多的业务场景</para> 
        ///<para>https://developers.weixin.qq.com/miniprogram/dev/framework/open-ability/qrcode.html</para> 
        ///<para>通过该接口生成的小程序码，永久有效，有数量限制，详见<a href="#671">生成小程序码</a>。</para> 
        ///</summary>
        ///<param name="mpClient"> </param> 
        ///<param name="scene">最大32个可见字符，只支持数字，大小写英文以及部分特殊字符：!#$&'()*+,/:;=?@-._~，其它字符请自行编码为合法字符（因不支持%，中文无法使用 urlencode 处理，请使用其他编码方式）</param>
        ///<param name="page">必须是已经发布的小程序页面，例如 "pages/index/index" ,如果不填写这个字段，默认跳主页面</param>
        ///<param name="width">二维码的宽度</param>
        ///<param name="auto_color">自动配置线条颜色，如果颜色依然是黑色，则说明不建议配置主色调，默认 false</param>
        ///<param name="line_color">auto_color 为 false 时生效，使用 rgb 设置颜色 例如 {"r":"xxx","g":"xxx","b":"xxx"} ,十进制表示</param>
        ///<param name="is_hyaline">是否需要透明底色， is_hyaline 为true时，生成透明底色的小程序 </param>
        public static async Task<byte[]> GetWxaCodeUnlimitAsync(this MPClient mpClient, string scene,
            string page = null,
            int width = 430,
            bool auto_color = false,
            string line_color = null,
            bool is_hyaline = false)
        {
            var tokenResult = await mpClient.RequiredAccessTokenAsync();
            // Null values are left out of the body, so an omitted page or line_color is not sent
            // at all.
            var bytes = await mpClient._proxy.PostBytesAsync($"wxa/getwxacodeunlimit?access_token={tokenResult.Token}", JsonConvert.SerializeObject(new
            {
                scene,
                page,
                width,
                auto_color,
                line_color,
                is_hyaline
            }, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
            }), null);
            try
            {
                // 由于接口返回值有可能是字节数组，也可能是字符串，所以这里嗅探出错误信息以抛出异常
                var obj = JsonConvert.DeserializeObject(System.Text.Encoding.UTF8.GetString(bytes)) as Newtonsoft.Json.Linq.JObject;
                // An errcode other than the text 0 raises SellaroValidationException with errmsg
                // as its message.
                if (obj["errcode"]?.ToString() != "0")
                {
                    throw new SellaroValidationException(obj["errmsg"].ToString());
                }
                // 如果是字节数组则解析失败，说明是正常响应
            }
            catch (SellaroValidationException)
            {
                // Rethrown so the catch-all below does not swallow the error.
                throw;
            }
            catch
            {
                // A parse failure, as with image bytes, returns the bytes unchanged.
                return bytes;
            }
            // Reached when the JSON carries errcode 0; the JSON text itself is returned as bytes.
            return bytes;
        }
    }
}
