using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Sellaro.Weixin.Miniprgram;
using Sellaro.Weixin.Utility;
using Sellaro.Weixin.Wxa;
using Xunit;

namespace Sellaro.Weixin.Tests
{
    /// <summary>
    /// Joining the collection defined by StandInCollection makes xUnit inject the shared
    /// StandInServer and run these tests one after another with the rest of the collection.
    /// </summary>
    [Collection("stand-in")]
    public class OfficialAccountTests
    {
        private readonly StandInServer _server;

        public OfficialAccountTests(StandInServer server)
        {
            _server = server;
        }

        /// <summary>
        /// A store that never holds a token. It is used only to check that AddAccessTokenStore
        /// replaces the default store registration.
        /// </summary>
        private class MyStore : IAccessTokenStore
        {
            public Task<AccessToken> GetAccessTokenAsync(string appId) => Task.FromResult<AccessToken>(null);
        }

        [Fact]
        public async Task AddMP_registers_the_services_and_takes_a_custom_store()
        {
            var provider = new ServiceCollection().AddMP().BuildServiceProvider();
            var services = provider.CreateScope().ServiceProvider;
            Assert.NotNull(services.GetRequiredService<IWeixinHttpClient>());
            Assert.NotNull(services.GetRequiredService<IMPProxy>());
            Assert.IsType<MemoryAccessTokenStore>(services.GetRequiredService<IAccessTokenStore>());
            Assert.Equal("wx1", services.GetRequiredService<IMPClientFactory>().CreateMPClient("wx1").AppId);
            var token = new AccessToken { Token = "t", ExpiresIn = TimeSpan.FromHours(2) };
            // A token set through the store from one scope is returned from a new scope on the
            // next line, so stored tokens outlive a single scope.
            await ((MemoryAccessTokenStore)services.GetRequiredService<IAccessTokenStore>()).SetAccessTokenAsync("wx1", token);
            Assert.Same(token, await provider.CreateScope().ServiceProvider.GetRequiredService<IAccessTokenStore>().GetAccessTokenAsync("wx1"));

            // Passing a builder callback to AddMP that calls AddAccessTokenStore<MyStore> changes
            // the store type the container resolves.
            var custom = new ServiceCollection().AddMP(b => b.AddAccessTokenStore<MyStore>()).BuildServiceProvider().CreateScope().ServiceProvider;
            Assert.IsType<MyStore>(custom.GetRequiredService<IAccessTokenStore>());
        }

        private async Task<MPClient> ClientWithTokenAsync(AccessToken token)
        {
            var store = (MemoryAccessTokenStore)_server.Services.GetRequiredService<IAccessTokenStore>();
            await store.SetAccessTokenAsync(StandInServer.AppId, token);
            return _server.Services.GetRequiredService<IMPClientFactory>().CreateMPClient(StandInServer.AppId);
        }

        [Fact]
        public async Task Access_token_is_fetched_stored_and_required()
        {
            var factory = _server.Services.GetRequiredService<IMPClientFactory>();
            var token = await factory.CreateMPTokenClient(StandInServer.AppId, StandInServer.Secret).GetAccessTokenAsync();
            Assert.Equal(64, token.Token.Length);
            Assert.Equal(TimeSpan.FromSeconds(7200), token.ExpiresIn);
            Assert.False(token.IsExpired());

            var client = await ClientWithTokenAsync(token);
            // Assert.Same shows the client hands back the stored object itself, not a newly
            // fetched token.
            Assert.Same(token, await client.RequiredAccessTokenAsync());
        }

        [Fact]
        public async Task Token_errors_wrong_secret_no_token_and_expired_token()
        {
            var factory = _server.Services.GetRequiredService<IMPClientFactory>();
            // A wrong secret comes back as errcode 40125, surfaced as WeixinException.Code.
            var error = await Assert.ThrowsAsync<WeixinException>(() => factory.CreateMPTokenClient(StandInServer.AppId, "wrong").GetAccessTokenAsync());
            Assert.Equal(40125, error.Code);

            // An app id with nothing stored makes RequiredAccessTokenAsync throw a validation
            // error instead of returning null.
            await Assert.ThrowsAsync<SellaroValidationException>(() => factory.CreateMPClient("wx-without-token").RequiredAccessTokenAsync());

            var store = new MemoryAccessTokenStore();
            // The token was created three hours ago but lives 7200 seconds (two hours), so it is
            // expired and GetAccessTokenAsync returns null for it.
            await store.SetAccessTokenAsync("wx1", new AccessToken { Token = "old", ExpiresIn = TimeSpan.FromSeconds(7200), CreateTime = DateTime.Now.AddHours(-3) });
            Assert.Null(await store.GetAccessTokenAsync("wx1"));
        }

        [Fact]
        public async Task Mini_program_code_is_a_png_of_the_asked_width()
        {
            var token = await _server.Services.GetRequiredService<IMPClientFactory>().CreateMPTokenClient(StandInServer.AppId, StandInServer.Secret).GetAccessTokenAsync();
            var client = await ClientWithTokenAsync(token);

            var png = await client.GetWxaCodeUnlimitAsync("a=1", "pages/index/index", 300);

            // The first four bytes are the PNG signature: 0x89 followed by "PNG".
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png[..4]);
            // In a PNG, the IHDR width is a big-endian 32-bit integer at byte 16, after the 8-byte
            // signature, 4-byte chunk length and 4-byte "IHDR" tag. Reading 300 there shows the
            // image has the requested width.
            Assert.Equal(300, System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
        }

        [Fact]
        public async Task Mini_program_code_with_a_refused_token_throws_the_errmsg()
        {
            var client = await ClientWithTokenAsync(new AccessToken { Token = "not-issued", ExpiresIn = TimeSpan.FromHours(2) });
            var error = await Assert.ThrowsAsync<SellaroValidationException>(() => client.GetWxaCodeUnlimitAsync("a=1"));
            Assert.Equal("invalid credential", error.Message);
        }

        [Fact]
        public async Task Mini_program_login_returns_the_session_and_an_empty_code_throws()
        {
            var http = _server.Services.GetRequiredService<IWeixinHttpClient>();
            var request = new AuthCode2SessionRequest { AppId = StandInServer.AppId, AppSecret = StandInServer.Secret, AppJscode = "code-1" };

            // The request builds its own URI, GetAsJsonAsync fetches it, and Validate is then run
            // on the parsed session.
            var session = await http.GetAsJsonAsync<AuthCode2SessionResponse>(request.GetUri());
            session.Validate();
            Assert.StartsWith("o", session.OpenId);
            Assert.NotEmpty(session.SessionKey);

            request.AppJscode = "";
            // An empty js code gives errcode 40029, and GetAsJsonAsync itself throws
            // WeixinException before any Validate call.
            var error = await Assert.ThrowsAsync<WeixinException>(() => http.GetAsJsonAsync<AuthCode2SessionResponse>(request.GetUri()));
            Assert.Equal(40029, error.Code);
        }
    }
}
