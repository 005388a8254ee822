// Stand-in for the platform's servers: the official account and mini program host (tokens,
// mini-program codes, login). Answers are computed from the request.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace WeixinServer
{
    public class OfficialAccount
    {
        private readonly string _appId;
        private readonly string _secret;
        private readonly HashSet<string> _tokens = new HashSet<string>();

        public OfficialAccount(string appId, string secret)
        {
            _appId = appId;
            _secret = secret;
        }

        public void Map(WebApplication app)
        {
            app.MapGet("/cgi-bin/token", (HttpRequest request) =>
            {
                if (!IsApp(request))
                {
                    return Error(40125, "invalid appsecret");
                }
                var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
                lock (_tokens)
                {
                    _tokens.Add(token);
                }
                return Results.Json(new { access_token = token, expires_in = 7200 });
            });
            app.MapPost("/wxa/getwxacodeunlimit", async (HttpRequest request) =>
            {
                lock (_tokens)
                {
                    if (!_tokens.Contains(request.Query["access_token"].ToString()))
                    {
                        return Error(40001, "invalid credential");
                    }
                }
                using var body = await JsonDocument.ParseAsync(request.Body);
                var width = body.RootElement.TryGetProperty("width", out var w) ? w.GetInt32() : 430;
                // Returns a blank white square of whatever width is asked, not a scannable
                // mini-program code.
                return Results.File(BlankPng(width), "image/png");
            });
            app.MapGet("/sns/jscode2session", (HttpRequest request) =>
            {
                var code = request.Query["js_code"].ToString();
                if (code == "")
                {
                    return Error(40029, "invalid code");
                }
                if (!IsApp(request))
                {
                    return Error(40125, "invalid appsecret");
                }
                // Any non-empty code is accepted again and again and always yields the same openid
                // and session key, unlike the platform, where a code works once.
                var hash = SHA256.HashData(Encoding.UTF8.GetBytes(_appId + ":" + code));
                return Results.Json(new
                {
                    openid = "o" + Convert.ToHexString(hash, 0, 14),
                    session_key = Convert.ToBase64String(HMACSHA256.HashData(Encoding.UTF8.GetBytes(_secret), hash), 0, 16)
                });
            });
        }

        private bool IsApp(HttpRequest request)
        {
            return request.Query["appid"] == _appId && request.Query["secret"] == _secret;
        }

        private static IResult Error(int code, string message)
        {
            return Results.Json(new { errcode = code, errmsg = message });
        }

        /// <summary>
        /// A white grayscale PNG, width pixels square.
        /// </summary>
        private static byte[] BlankPng(int width)
        {
            using var image = new Image<L8>(width, width, new L8(255));
            var png = new MemoryStream();
            image.SaveAsPng(png);
            return png.ToArray();
        }
    }
}
