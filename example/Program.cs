// Uses the library as a caller would: a token, a mini-program code, and a unified order queried
// back. Run it against the stand-in with WEIXIN_API_BASE set (see README.md).
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Sellaro.Weixin;
using Sellaro.Weixin.Tenpay;
using Sellaro.Weixin.Tenpay.Pay;
using Sellaro.Weixin.Utility;
using Sellaro.Weixin.Wxa;

/// <summary>
/// Runs the calls in a fixed order: fetch and store a token, request a mini-program code, create a
/// unified order, then query that order back.
/// </summary>
public static class Program
{
    /// <summary>
    /// Falls back to the default only when the variable is unset; a variable set to an empty string
    /// is returned as it is.
    /// </summary>
    private static string Setting(string name, string defaultValue)
    {
        return Environment.GetEnvironmentVariable(name) ?? defaultValue;
    }

    public static async Task Main()
    {
        var appId = Setting("WEIXIN_APPID", "wx0000000000000001");
        var mchId = Setting("WEIXIN_MCHID", "1900000001");
        var services = new ServiceCollection().AddMP().AddTenpay().BuildServiceProvider();
        using var scope = services.CreateScope();
        var provider = scope.ServiceProvider;

        var factory = provider.GetRequiredService<IMPClientFactory>();
        // MPTokenClient fetches the token but stores nothing, and
        // MPClient.RequiredAccessTokenAsync only reads the store and throws when it is empty, so
        // the token is put into the store by hand on the next line.
        var token = await factory.CreateMPTokenClient(appId, Setting("WEIXIN_SECRET", "stub-app-secret")).GetAccessTokenAsync();
        // The cast throws InvalidCastException if the registered IAccessTokenStore is any other
        // type than MemoryAccessTokenStore.
        await ((MemoryAccessTokenStore)provider.GetRequiredService<IAccessTokenStore>()).SetAccessTokenAsync(appId, token);
        Console.WriteLine("access token: " + token.Token);

        var png = await factory.CreateMPClient(appId).GetWxaCodeUnlimitAsync("scene=1", "pages/index/index", 280);
        // Writes to the working directory and replaces any earlier wxacode.png.
        File.WriteAllBytes("wxacode.png", png);
        Console.WriteLine($"mini-program code: wxacode.png, {png.Length} bytes");

        var tenpay = new TenpayClient(mchId, Setting("WEIXIN_APIKEY", "stub-merchant-api-key-0000000001"), null, null,
            provider.GetRequiredService<ILoggerFactory>(), provider.GetRequiredService<IWeixinHttpClient>(), provider.GetRequiredService<ITenpayProxy>());
        var outTradeNo = "EX" + DateTime.Now.ToString("yyyyMMddHHmmss");
        var order = await tenpay.ExecuteXml(new PayUnifiedOrderRequest
        {
            AppId = appId, MerchantName = mchId, Body = "example", OutTradeNo = outTradeNo, FeeType = FeeType.CNY, TotalFee = 1,
            BillCreatedIp = "127.0.0.1", NotifyUrl = "https://example.com/notify", TradeType = TradeType.NATIVE
        });
        Console.WriteLine("prepay_id: " + order.PrepayId);

        var query = await tenpay.ExecuteXml(new PayOrderQueryRequest { AppId = appId, MerchantId = mchId, Nonce = Guid.NewGuid().ToString("N"), OutTradeNo = outTradeNo });
        Console.WriteLine($"order {query.OutTradeNo}: {query.TradeState}, {query.TotalFee} yuan");
    }
}
