/*
 * Tests the JSON extension methods on IWeixinProxy with a proxy that returns a fixed body, so
 * parsing and errcode handling are checked without any network. Only GetAsync and PostAsync
 * answer; the byte methods throw NotSupportedException.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Sellaro.Weixin.Utility;
using Xunit;

namespace Sellaro.Weixin.Tests
{
    public class ProxyUtilityTests
    {
        /// <summary>
        /// Answers every call with the same body.
        /// </summary>
        private class FixedProxy : IWeixinProxy
        {
            private readonly string _body;

            public FixedProxy(string body) => _body = body;

            public Task<byte[]> GetBytesAsync(string url) => throw new NotSupportedException();

            public Task<string> GetAsync(string url) => Task.FromResult(_body);

            public Task<string> PostAsync(string url, string data, X509Certificate cert = null) => Task.FromResult(_body);

            public Task<byte[]> PostBytesAsync(string url, string data, X509Certificate cert = null) => throw new NotSupportedException();
        }

        [Fact]
        public async Task Json_calls_return_the_typed_body()
        {
            // errcode 0 counts as success, and msgid lands in MsgId.
            var sent = await new FixedProxy("{\"errcode\":0,\"errmsg\":\"ok\",\"msgid\":42}").PostAsJsonAsync<TemplateMessageSendRespose>("cgi-bin/message/template/send", new TemplateMessageRequest());
            Assert.Equal(42, sent.MsgId);
            // A body with no errcode field at all still deserializes into the typed result.
            var info = await new FixedProxy("{\"ticket\":\"t\",\"expire_seconds\":60}").GetAsJsonAsync<QRCodeInfo>("x");
            Assert.Equal("t", info.Ticket);
        }

        [Fact]
        public async Task Json_calls_throw_on_errcode_and_on_an_empty_body()
        {
            // A nonzero errcode raises WeixinException, with errcode as Code and errmsg as
            // Message.
            var error = await Assert.ThrowsAsync<WeixinException>(() => new FixedProxy("{\"errcode\":45009,\"errmsg\":\"api freq out of limit\"}").PostAsJsonAsync<TemplateMessageSendRespose>("x", new object()));
            Assert.Equal(45009, error.Code);
            Assert.Equal("api freq out of limit", error.Message);
            // Assert.ThrowsAsync<Exception> matches only the exact type Exception, so a
            // whitespace-only body must raise a plain Exception, not a subclass.
            await Assert.ThrowsAsync<Exception>(() => new FixedProxy(" ").GetAsJsonAsync<QRCodeInfo>("x"));
        }
    }
}
