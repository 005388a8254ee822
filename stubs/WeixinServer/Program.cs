// Stand-in for the platform's servers: start it with --urls http://127.0.0.1:PORT and point
// WEIXIN_API_BASE at it.

namespace WeixinServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Create(args).Run();
        }

        /// <summary>
        /// The app with both hosts' paths mapped; it refuses to listen anywhere but on loopback.
        /// </summary>
        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var urls = (builder.Configuration["urls"] ?? "http://127.0.0.1:5080").Split(';');
            if (!urls.All(x => new Uri(x).IsLoopback))
            {
                throw new ArgumentException("the stand-in listens on loopback only: " + string.Join(";", urls));
            }
            builder.WebHost.UseUrls(urls);
            var app = builder.Build();
            var config = app.Configuration;
            new OfficialAccount(config["App:AppId"] ?? "wx0000000000000001", config["App:Secret"] ?? "stub-app-secret").Map(app);
            new Merchant(config["Merchant:MchId"] ?? "1900000001", config["Merchant:ApiKey"] ?? "stub-merchant-api-key-0000000001").Map(app);
            return app;
        }
    }
}
