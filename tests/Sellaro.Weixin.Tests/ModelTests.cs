using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sellaro.Weixin.Tenpay;
using Xunit;

namespace Sellaro.Weixin.Tests
{
    public class ModelTests
    {
        [Fact]
        public void UserInfo_reads_subscribe_time_and_scene()
        {
            var user = JsonConvert.DeserializeObject<UserInfo>(@"{""subscribe"":1,""openid"":""o1"",""subscribe_time"":1700000000,""subscribe_scene"":""ADD_SCENE_QR_CODE"",""tagid_list"":[2,3]}");
            // 1700000000 seconds after the Unix epoch is 2023-11-14 22:13:20 UTC. ToUniversalTime
            // normalises the value before comparing, so a result given in local time still
            // matches.
            Assert.Equal(new DateTime(2023, 11, 14, 22, 13, 20, DateTimeKind.Utc), user.SubscribeTime.ToUniversalTime());
            Assert.Equal(SubscribeScene.ADD_SCENE_QR_CODE, user.SubscribeScene);
        }

        [Fact]
        public void QRCodeInfo_reads_expire_seconds_as_a_timespan()
        {
            var info = JsonConvert.DeserializeObject<QRCodeInfo>(@"{""ticket"":""t"",""expire_seconds"":604800,""url"":""http://weixin.qq.com/q/x""}");
            // 604800 seconds is 7 × 86400, so expire_seconds maps to exactly seven days.
            Assert.Equal(TimeSpan.FromDays(7), info.Expire);
        }

        [Fact]
        public void Template_message_serializes_with_its_mini_program_jump()
        {
            var request = new TemplateMessageRequest { OpenId = "o1", TemplateId = "tpl", MiniProgram = new MiniProgramJump { AppId = "wxapp", PagePath = "pages/a" } };
            request.Data["first"] = new TemplateMessageParam { Value = "Hi", Color = "#173177" };
            // Reparsing the serialized text as a JObject checks the wire names (touser,
            // template_id, miniprogram.appid, miniprogram.pagepath, data.first.value), not the C#
            // property names.
            var json = JObject.Parse(JsonConvert.SerializeObject(request));
            Assert.Equal(("o1", "tpl", "wxapp", "pages/a", "Hi"), ((string)json["touser"], (string)json["template_id"], (string)json["miniprogram"]["appid"], (string)json["miniprogram"]["pagepath"], (string)json["data"]["first"]["value"]));
        }

        [Fact]
        public void ParseBill_reads_rows_and_summary_of_a_backticked_bill()
        {
            // The bill has a header row, one line per trade with every cell prefixed by a
            // backtick, a summary header, and a summary row. The final empty string makes the text
            // end with CRLF.
            var bill = string.Join("\r\n",
                "交易时间,公众账号ID,商户号,子商户号,设备号,微信订单号,商户订单号,用户标识,交易类型,交易状态,付款银行,货币种类,总金额,代金券或立减优惠金额,微信退款单号,商户退款单号,退款金额,代金券或立减优惠退款金额,退款类型,退款状态,商品名称,商户数据包,手续费,费率",
                "`2026-12-01 09:30:05,`wx1,`1900000001,`0,`,`4200001,`OUT1,`o1,`MICROPAY,`SUCCESS,`CFT,`CNY,`12.34,`0.00,`0,`0,`0.00,`0.00,`,`,`goods,`a1,`0.07000,`0.60%",
                "`2026-12-01 10:00:00,`wx1,`1900000001,`0,`,`4200002,`OUT2,`o2,`NATIVE,`REFUND,`CFT,`CNY,`1.00,`0.00,`5001,`R2,`1.00,`0.00,`ORIGINAL,`SUCCESS,`goods,`,`0.00600,`0.60%",
                "总交易单数,总交易额,总退款金额,总代金券或立减优惠退款金额,手续费总金额",
                "`2,`13.34,`1.00,`0.00,`0.07600", "");

            var summary = TenpayClient.ParseBill(bill);

            // The summary is 2 trades, 12.34 + 1.00 = 13.34 traded, 1.00 refunded, and fees of
            // 0.07000 + 0.00600 = 0.07600.
            Assert.Equal((2, 13.34m, 1.00m, 0.07600m), (summary.TradeCount, summary.TradeMoney, summary.RefundMoney, summary.Fee));
            var first = summary.Details[0];
            // The rate cell "0.60%" is expected as 0.006, so the percent is divided by 100.
            // MICROPAY and SUCCESS map to enum members.
            Assert.Equal((new DateTime(2026, 12, 1, 9, 30, 5), TradeType.MicroPay, TradeState.Success, 12.34m, 0.006m), (first.BillTime, first.TradeType, first.TradeState, first.TotalAmount, first.FeeRate));
            // The first row's refund-status cell holds only a backtick and reads as null, not as a
            // default enum value.
            Assert.Null(first.RefundState);
            // The second row is a refund: REFUND and ORIGINAL map to enums, and the refund amount
            // cell 1.00 lands in RefoundAmount.
            Assert.Equal((TradeState.Refund, (WeixinRefundType?)WeixinRefundType.Original, 1.00m), (summary.Details[1].TradeState, summary.Details[1].RefundType, summary.Details[1].RefoundAmount));
        }
    }
}
