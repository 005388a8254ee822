/*
 * Describes the GET call that exchanges a mini-program login code for the user's openid and
 * session key, and the JSON reply to it. Validate turns the reply's error fields into an
 * exception.
 */
using Sellaro.Weixin.Pay;
using Newtonsoft.Json;

namespace Sellaro.Weixin.Miniprgram
{
    /// <summary>
    /// 获取openid
    /// </summary>
    public class AuthCode2SessionRequest : HttpGetRequest<AuthCode2SessionResponse>
    {
        public string AppId { get; set; }

        public string AppSecret { get; set; }

        public string AppJscode { get; set; }

        public override string GetUri()
        {
            // The app id, secret and login code go into the query string together with a fixed
            // grant_type.
            return $"https://api.weixin.qq.com/sns/jscode2session?appid={AppId}&secret={AppSecret}&js_code={AppJscode}&grant_type=authorization_code";
        }
    }
    public class AuthCode2SessionResponse
    {
        [JsonProperty("openid")]
        public string OpenId { get; set; }

        [JsonProperty("session_key")]
        public string SessionKey { get; set; }

        [JsonProperty("unionid")]
        public string UnionId { get; set; }


        [JsonProperty("errmsg")]
        public string ErrorMessage { get; set; }

        [JsonProperty("errcode")]
        public int? ErrorCode { get; set; }

        public void Validate()
        {
            // A reply without errcode, or with errcode 0, passes; errcode 1 throws, with errmsg as
            // the message.
            if (ErrorCode != null && ErrorCode != 0)
            {
                throw new SellaroValidationException(ErrorMessage);
            }
        }
    }
}
