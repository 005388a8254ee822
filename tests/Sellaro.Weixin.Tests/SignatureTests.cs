/*
 * Checks the pay signing rules against independent hand computations. It covers SignAsWeixinPay
 * and VerifySign on XML requests, the mini program pay sign from WxUtility, PaymentObject
 * serialization and reply checking, TenpayClient parsing of signed notices, and the CommonResponse
 * reply. StandInServer.HandSign leaves empty fields out of the signed text, while the local
 * PaymentObjectSign keeps them. Each test compares against the rule its code path is expected to
 * follow.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Microsoft.Extensions.Logging.Abstractions;
using Newtonsoft.Json.Linq;
using Sellaro.Weixin.Pay;
using Sellaro.Weixin.Tenpay;
using Sellaro.Weixin.Utility;
using Xunit;
using TenpayClient = Sellaro.Weixin.Tenpay.TenpayClient;

namespace Sellaro.Weixin.Tests
{
    public class SignatureTests
    {
        private const string Key = "192006250b4c09247ec02edce69f6a2d";

        private static XElement Request()
        {
            return new XElement("xml", new XElement("mch_id", "10000100"), new XElement("appid", "wxd930ea5d5a258f4f"),
                new XElement("device_info", ""), new XElement("body", "测试"), new XElement("nonce_str", "ibuaiVcKdpRxkhJA"));
        }

        [Fact]
        public void Pay_signs_agree_with_the_platform_rule_and_leave_the_request_unchanged()
        {
            var request = Request();
            // Capturing the text before signing lets the later check show that SignAsWeixinPay
            // returns a signed result and leaves its input element as it was.
            var before = request.ToString();

            var sha = request.SignAsWeixinPay(Key);
            var md5 = request.SignAsWeixinPay(Key, "md5");

            // The default algorithm is HMAC-SHA256, and its name is written into the signed
            // element as sign_type.
            Assert.Equal("HMAC-SHA256", (string)sha.Element("sign_type"));
            Assert.Equal(StandInServer.HandSign(sha, Key), sha.GetSign());
            Assert.Equal(StandInServer.HandSign(md5, Key, md5: true), md5.GetSign());
            Assert.Equal(before, request.ToString());

            // Ordinal order puts "B" (0x42) before "a" (0x61). For the HMAC result the text is
            // therefore B=2&a=1&sign_type=HMAC-SHA256&key=…, and a match shows the library also
            // sorts ordinally, not case-insensitively.
            var mixedCase = new XElement("xml", new XElement("a", "1"), new XElement("B", "2"));
            Assert.Equal(StandInServer.HandSign(mixedCase.SignAsWeixinPay(Key), Key), mixedCase.SignAsWeixinPay(Key).GetSign());
            Assert.Equal(StandInServer.HandSign(mixedCase, Key, md5: true), mixedCase.SignAsWeixinPay(Key, "md5").GetSign());
            // Signing an already signed element again keeps a single sign_type element.
            Assert.Single(sha.SignAsWeixinPay(Key).Elements("sign_type"));
        }

        [Fact]
        public void VerifySign_fails_once_a_field_changes()
        {
            var signed = Request().SignAsWeixinPay(Key);
            // VerifySign recomputes the sign with the named algorithm, so any changed field, here
            // body, makes it false.
            Assert.True(signed.VerifySign(Key, "HMAC-SHA256"));
            signed.SetElementValue("body", "changed");
            Assert.False(signed.VerifySign(Key, "HMAC-SHA256"));
        }

        [Fact]
        public void Mini_program_pay_sign_checks_out_against_its_fields()
        {
            var pay = JObject.FromObject(WxUtility.SignMiniProgPay("wxapp", "wx201410272009395522657a690389285100", Key));
            Assert.Equal("prepay_id=wx201410272009395522657a690389285100", (string)pay["package"]);
            // The signed text lists appId, nonceStr, package, signType and timeStamp in that fixed
            // order, then &key=. It is hashed with HMAC-SHA256 keyed by the API key, and
            // Convert.ToHexString gives upper-case hex.
            var text = $"appId={pay["appId"]}&nonceStr={pay["nonceStr"]}&package={pay["package"]}&signType={pay["signType"]}&timeStamp={pay["timeStamp"]}&key={Key}";
            Assert.Equal(Convert.ToHexString(HMACSHA256.HashData(Encoding.UTF8.GetBytes(Key), Encoding.UTF8.GetBytes(text))), (string)pay["paySign"]);
            // timeStamp is in Unix seconds and must fall within the last minute.
            Assert.InRange(long.Parse((string)pay["timeStamp"]), DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 60, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
        }

        private static TenpayClient Client()
        {
            // Only the merchant id and key are given; the certificate, password, logger-free
            // extras, HTTP client and proxy are null or no-op. The local signing and parsing these
            // tests use works with that.
            return new TenpayClient("10000100", Key, null, null, NullLoggerFactory.Instance, null, null);
        }

        /// <summary>
        /// PaymentObject's rule: every field but sign, empty ones too, sorted by name, then key.
        /// </summary>
        private static string PaymentObjectSign(XElement xml)
        {
            // Unlike HandSign, this keeps empty-valued elements in the text.
            var text = string.Join("&", xml.Elements().Where(x => x.Name != "sign").OrderBy(x => x.Name.LocalName, StringComparer.Ordinal).Select(x => $"{x.Name}={x.Value}")) + "&key=" + Key;
            return Convert.ToHexString(HMACSHA256.HashData(Encoding.UTF8.GetBytes(Key), Encoding.UTF8.GetBytes(text)));
        }

        [Fact]
        public void PaymentObject_xml_and_json_carry_a_sign_over_their_fields()
        {
            var order = new UnifiedOrderRequest { AppId = "wx1", OutTradeNo = "O1", TotalFee = 100, FeeType = Pay.FeeType.CNY, TradeType = Pay.TradeType.NATIVE };

            // ToXml names elements after the C# properties (AppId, TotalFee, TradeType) and
            // includes the order's Nonce.
            var xml = XElement.Parse(Client().ToXml(order));
            Assert.Equal(("wx1", "100", "NATIVE", order.Nonce), ((string)xml.Element("AppId"), (string)xml.Element("TotalFee"), (string)xml.Element("TradeType"), (string)xml.Element("Nonce")));
            Assert.Equal(PaymentObjectSign(xml), (string)xml.Element("sign"));

            var json = Client().ToJson(order);
            // Two separate clients produce the same sign for the same order, so the sign depends
            // only on the order's fields and the key.
            Assert.Equal((string)xml.Element("sign"), (string)json["sign"]);
            Assert.Equal("O1", (string)json["OutTradeNo"]);
        }

        /// <summary>
        /// A minimal reply type that only reads prepay_id out of the WeixinData it is given.
        /// </summary>
        private class PrepayReply : IDeseriableWeixinObject, ISingable
        {
            public string PrepayId { get; private set; }

            public void DeserializeObject(WeixinData data) => PrepayId = data["prepay_id"];
        }

        [Fact]
        public void PaymentObject_deserializes_a_well_signed_reply_and_refuses_a_bad_one()
        {
            var reply = new XElement("xml", new XElement("return_code", "SUCCESS"), new XElement("prepay_id", "wx42")).SignAsWeixinPay(Key);
            // Deserialize checks the reply's sign with the key before filling the object.
            Assert.Equal("wx42", PaymentObject.Deserialize<PrepayReply>(reply.ToString(), Key).PrepayId);
            reply.SetElementValue("prepay_id", "wx43");
            // A tampered field makes Deserialize return null rather than throw, unlike ParseXml
            // below.
            Assert.Null(PaymentObject.Deserialize<PrepayReply>(reply.ToString(), Key));
        }

        [Fact]
        public void Payment_notice_is_read_when_its_sign_is_good_and_refused_when_tampered()
        {
            var notice = new XElement("xml", new XElement("return_code", "SUCCESS"), new XElement("result_code", "SUCCESS"), new XElement("appid", "wx1"),
                new XElement("out_trade_no", "O1"), new XElement("transaction_id", "4200"), new XElement("total_fee", "1234"), new XElement("cash_fee", "1200"),
                new XElement("trade_type", "JSAPI"), new XElement("time_end", "20261201093005"), new XElement("sign_type", "HMAC-SHA256"));
            // The sign covers every non-empty field, including sign_type, and is appended only
            // after they are all present.
            notice.Add(new XElement("sign", StandInServer.HandSign(notice, Key)));

            var read = Client().ParseXml<Notify>(notice.ToString());
            // total_fee 1234 and cash_fee 1200 are divided by 100, giving 12.34 and 12.00.
            // time_end is read as yyyyMMddHHmmss.
            Assert.Equal((12.34m, 12.00m, "O1", new DateTime(2026, 12, 1, 9, 30, 5)), (read.TotalFee, read.CashFee, read.OutTradeNo, read.TimeEnd));

            notice.SetElementValue("total_fee", "1");
            // Changing total_fee breaks the sign, and ParseXml throws SellaroValidationException.
            Assert.Throws<SellaroValidationException>(() => Client().ParseXml<Notify>(notice.ToString()));
        }

        [Fact]
        public void Notice_reply_is_built_by_CommonResponse()
        {
            // Written without formatting, the success reply is exactly these two elements.
            Assert.Equal("<xml><return_code>SUCCESS</return_code><return_msg>OK</return_msg></xml>", CommonResponse.Ok().ToXml().ToString(SaveOptions.DisableFormatting));
            // A 200-character failure message comes back cut to 128 characters in return_msg.
            var fail = CommonResponse.Fail(new string('x', 200)).ToXml();
            Assert.Equal(("FAIL", 128), ((string)fail.Element("return_code"), ((string)fail.Element("return_msg")).Length));
        }
    }
}
