using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Sellaro.Weixin.Utility;
using Xunit;

namespace Sellaro.Weixin.Tests
{
    /// <summary>
    /// Starts the stand-in in-process on a free loopback port and points WEIXIN_API_BASE at it.
    /// </summary>
    public sealed class StandInServer : IDisposable
    {
        public const string AppId = "wx0000000000000001";
        public const string Secret = "stub-app-secret";
        public const string MchId = "1900000001";
        public const string ApiKey = "stub-merchant-api-key-0000000001";
        public const string CertPassword = "test";

        private readonly WebApplication _app;

        public StandInServer()
        {
            // Port 0 lets the OS pick any free loopback port. _app.Urls reports the port actually
            // bound only after StartAsync, so the environment variable is set after starting.
            _app = WeixinServer.Program.Create(new[] { "--urls", "http://127.0.0.1:0" });
            // A constructor cannot await, so the start is waited on synchronously.
            _app.StartAsync().GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("WEIXIN_API_BASE", _app.Urls.First());
            Services = new ServiceCollection().AddMP().AddTenpay().BuildServiceProvider().CreateScope().ServiceProvider;
            // A 2048-bit RSA key and a self-signed certificate for CN equal to the merchant id,
            // valid one day either side of now. After the PKCS#12 export, both are disposed and
            // only the exported bytes are kept.
            using var rsa = RSA.Create(2048);
            using var cert = new CertificateRequest("CN=" + MchId, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
                .CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
            Cert = cert.Export(X509ContentType.Pkcs12, CertPassword);
        }

        public IServiceProvider Services { get; }

        public byte[] Cert { get; }

        /// <summary>
        /// Built as a caller does after AddTenpay().
        /// </summary>
        public Tenpay.TenpayClient Tenpay(string apiKey = ApiKey)
        {
            // The client draws its logger factory, HTTP client and ITenpayProxy from the shared
            // provider. apiKey can be overridden, so a test can sign with a different key.
            return new Tenpay.TenpayClient(MchId, apiKey, Cert, CertPassword, Services.GetRequiredService<ILoggerFactory>(),
                Services.GetRequiredService<IWeixinHttpClient>(), Services.GetRequiredService<Tenpay.ITenpayProxy>());
        }

        public void Dispose()
        {
            _app.StopAsync().GetAwaiter().GetResult();
        }

        /// <summary>
        /// The platform rule, by hand: sorted non-empty fields except sign, k=v&amp;…&amp;key=KEY,
        /// HMAC-SHA256 with the key or MD5, upper-case hex.
        /// </summary>
        public static string HandSign(XElement xml, string key, bool md5 = false)
        {
            // Elements named sign and elements with an empty value are excluded before the ordinal
            // sort.
            var text = string.Join("&", xml.Elements().Where(x => x.Name != "sign" && x.Value != "")
                .OrderBy(x => x.Name.LocalName, StringComparer.Ordinal).Select(x => $"{x.Name}={x.Value}")) + "&key=" + key;
            var bytes = Encoding.UTF8.GetBytes(text);
            // MD5 hashes only the text, while HMAC-SHA256 also takes the key as its HMAC key.
            // Convert.ToHexString yields upper-case hex.
            return Convert.ToHexString(md5 ? MD5.HashData(bytes) : HMACSHA256.HashData(Encoding.UTF8.GetBytes(key), bytes));
        }
    }

    [CollectionDefinition("stand-in")]
    public class StandInCollection : ICollectionFixture<StandInServer>
    {
    }
}
