// Stand-in for the platform's servers: the merchant payment host. It checks each request's sign
// with the merchant key, keeps orders, refunds, transfers and sub-merchants in memory, and answers
// in the platform's XML, signed with HMAC-SHA256.
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;

namespace WeixinServer
{
    public class Merchant
    {
        private const string BillHeader = "交易时间,公众账号ID,商户号,子商户号,设备号,微信订单号,商户订单号,用户标识,交易类型,交易状态,付款银行,货币种类,总金额,代金券或立减优惠金额,微信退款单号,商户退款单号,退款金额,代金券或立减优惠退款金额,退款类型,退款状态,商品名称,商户数据包,手续费,费率";
        private const decimal FeeRate = 0.006m;

        private readonly string _mchId;
        private readonly string _key;
        private readonly object _lock = new object();
        private readonly List<Dictionary<string, string>> _orders = new List<Dictionary<string, string>>();
        private readonly List<Dictionary<string, string>> _refunds = new List<Dictionary<string, string>>();
        private readonly List<Dictionary<string, string>> _transfers = new List<Dictionary<string, string>>();
        private readonly List<Dictionary<string, string>> _subMerchants = new List<Dictionary<string, string>>();
        private readonly List<string> _receivers = new List<string>();
        private long _sequence;

        public Merchant(string mchId, string key)
        {
            _mchId = mchId;
            _key = key;
        }

        public void Map(WebApplication app)
        {
            Post(app, "pay/unifiedorder", UnifiedOrder);
            Post(app, "pay/orderquery", OrderQuery);
            Post(app, "pay/micropay", MicroPay);
            // This stub serves the secapi paths without asking for a client certificate, whereas
            // the real platform requires the merchant's certificate for them.
            Post(app, "secapi/pay/refund", Refund);
            Post(app, "pay/refundquery", RefundQuery);
            Post(app, "pay/downloadbill", DownloadBill);
            Post(app, "pay/queryexchagerate", ExchangeRate);
            Post(app, "secapi/mch/addInstitutionsub", AddSubMerchant);
            Post(app, "secapi/mch/queryInstitutionsub", QuerySubMerchant);
            Post(app, "mmpaymkttransfers/promotion/transfers", Transfer);
            Post(app, "mmpaymkttransfers/gettransferinfo", TransferInfo);
            Post(app, "secapi/pay/profitsharing", ProfitSharing);
            Post(app, "pay/profitsharingaddreceiver", AddReceiver);
        }

        /// <summary>
        /// Checks the sign, then answers with what the handler returns: reply fields, which get
        /// return_code SUCCESS unless they carry their own, and a sign; or plain text.
        /// </summary>
        private void Post(WebApplication app, string path, Func<Dictionary<string, string>, object> handler)
        {
            app.MapPost("/" + path, async (HttpRequest request) =>
            {
                var body = await new StreamReader(request.Body).ReadToEndAsync();
                var fields = XElement.Parse(body).Elements().ToDictionary(x => x.Name.LocalName, x => x.Value);
                // This stub checks only the sign; mch_id and appid are never compared with this
                // merchant's, whereas the real platform rejects a request whose appid and mch_id
                // don't belong together.
                if (!fields.TryGetValue("sign", out var sign) || sign != Sign(fields, fields.GetValueOrDefault("sign_type") == "HMAC-SHA256"))
                {
                    return Results.Content("<xml><return_code>FAIL</return_code><return_msg>签名错误</return_msg></xml>", "text/xml");
                }
                object reply;
                lock (_lock)
                {
                    reply = handler(fields);
                }
                if (reply is string text)
                {
                    return Results.Text(text);
                }
                var replyFields = (Dictionary<string, string>)reply;
                replyFields.TryAdd("return_code", "SUCCESS");
                replyFields.TryAdd("return_msg", "OK");
                replyFields["nonce_str"] = Guid.NewGuid().ToString("N");
                replyFields["sign_type"] = "HMAC-SHA256";
                replyFields["sign"] = Sign(replyFields, true);
                return Results.Content(new XElement("xml", replyFields.Select(x => new XElement(x.Key, x.Value))).ToString(SaveOptions.DisableFormatting), "text/xml");
            });
        }

        /// <summary>
        /// The platform's rule: the sorted non-empty fields except sign, k=v joined with &amp;, then
        /// &amp;key=KEY; HMAC-SHA256 with the key or MD5, in upper-case hex.
        /// </summary>
        private string Sign(Dictionary<string, string> fields, bool hmac)
        {
            var text = string.Join("&", fields.Where(x => x.Key != "sign" && x.Value != "").OrderBy(x => x.Key, StringComparer.Ordinal).Select(x => $"{x.Key}={x.Value}")) + "&key=" + _key;
            var bytes = Encoding.UTF8.GetBytes(text);
            return Convert.ToHexString(hmac ? HMACSHA256.HashData(Encoding.UTF8.GetBytes(_key), bytes) : MD5.HashData(bytes));
        }

        private string NextId(string prefix)
        {
            return prefix + DateTime.Now.ToString("yyyyMMdd") + (++_sequence).ToString("D10");
        }

        private static Dictionary<string, string> Fail(string errCode, string description)
        {
            return new Dictionary<string, string> { ["result_code"] = "FAIL", ["err_code"] = errCode, ["err_code_des"] = description };
        }

        private static Dictionary<string, string> Success(params (string Key, string Value)[] fields)
        {
            var reply = fields.ToDictionary(x => x.Key, x => x.Value);
            reply["result_code"] = "SUCCESS";
            return reply;
        }

        private Dictionary<string, string> FindOrder(Dictionary<string, string> fields)
        {
            return _orders.FirstOrDefault(x => x["out_trade_no"] == fields.GetValueOrDefault("out_trade_no") || x["transaction_id"] == fields.GetValueOrDefault("transaction_id"));
        }

        private Dictionary<string, string> NewOrder(Dictionary<string, string> fields, string tradeType)
        {
            var order = new Dictionary<string, string>
            {
                ["appid"] = fields.GetValueOrDefault("appid", ""),
                ["out_trade_no"] = fields["out_trade_no"],
                ["transaction_id"] = NextId("4200"),
                ["total_fee"] = fields["total_fee"],
                ["fee_type"] = fields.GetValueOrDefault("fee_type") is "CNY" or "USD" or "HKD" ? fields["fee_type"] : "CNY",
                ["trade_type"] = tradeType,
                ["trade_state"] = "NOTPAY",
                ["body"] = fields.GetValueOrDefault("body", ""),
                ["attach"] = fields.GetValueOrDefault("attach", ""),
                ["openid"] = fields.GetValueOrDefault("openid", ""),
            };
            _orders.Add(order);
            return order;
        }

        private object UnifiedOrder(Dictionary<string, string> fields)
        {
            if (_orders.Any(x => x["out_trade_no"] == fields["out_trade_no"]))
            {
                return Fail("OUT_TRADE_NO_USED", "商户订单号重复");
            }
            // Orders made here stay NOTPAY because this stub has no step in which a user pays. On
            // the real platform the order turns SUCCESS once the user pays, and only then do order
            // query, refund and profit sharing see it as paid.
            var order = NewOrder(fields, fields["trade_type"]);
            order["prepay_id"] = "wx" + Guid.NewGuid().ToString("N");
            return Success(("appid", order["appid"]), ("mch_id", _mchId), ("trade_type", order["trade_type"]), ("prepay_id", order["prepay_id"]));
        }

        private object OrderQuery(Dictionary<string, string> fields)
        {
            var order = FindOrder(fields);
            if (order == null)
            {
                return Fail("ORDERNOTEXIST", "订单不存在");
            }
            var reply = Success(("appid", order["appid"]), ("mch_id", _mchId), ("out_trade_no", order["out_trade_no"]), ("transaction_id", order["transaction_id"]),
                ("trade_state", order["trade_state"]), ("trade_type", order["trade_type"]), ("total_fee", order["total_fee"]), ("fee_type", order["fee_type"]),
                ("openid", order["openid"]), ("attach", order["attach"]));
            if (order.TryGetValue("time_end", out var timeEnd))
            {
                reply["time_end"] = timeEnd;
                reply["cash_fee"] = order["total_fee"];
            }
            return reply;
        }

        private object MicroPay(Dictionary<string, string> fields)
        {
            if (_orders.Any(x => x["out_trade_no"] == fields["out_trade_no"]))
            {
                return Fail("ORDERPAID", "订单已支付");
            }
            var order = NewOrder(fields, "MICROPAY");
            order["trade_state"] = "SUCCESS";
            order["time_end"] = DateTime.Now.ToString("yyyyMMddHHmmss");
            order["openid"] = "o" + Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(fields["auth_code"])), 0, 14);
            return Success(("appid", order["appid"]), ("mch_id", _mchId), ("openid", order["openid"]), ("trade_type", "MICROPAY"), ("bank_type", "CFT"),
                ("total_fee", order["total_fee"]), ("fee_type", order["fee_type"]), ("cash_fee", order["total_fee"]), ("transaction_id", order["transaction_id"]),
                ("out_trade_no", order["out_trade_no"]), ("attach", order["attach"]), ("time_end", order["time_end"]));
        }

        private object Refund(Dictionary<string, string> fields)
        {
            var order = FindOrder(fields);
            if (order == null)
            {
                return Fail("ORDERNOTEXIST", "订单不存在");
            }
            var refunded = _refunds.Where(x => x["transaction_id"] == order["transaction_id"]).Sum(x => long.Parse(x["refund_fee"]));
            // This stub accepts a refund for an order that was never paid, as long as the amount
            // fits, and records it as finished at once; the real platform refunds only paid orders
            // and reports PROCESSING until the refund settles.
            if (long.Parse(fields["refund_fee"]) > long.Parse(order["total_fee"]) - refunded)
            {
                return Fail("NOTENOUGH", "退款金额超过订单可退金额");
            }
            var refund = new Dictionary<string, string>
            {
                ["transaction_id"] = order["transaction_id"],
                ["out_trade_no"] = order["out_trade_no"],
                ["out_refund_no"] = fields["out_refund_no"],
                ["refund_id"] = NextId("5000"),
                ["refund_fee"] = fields["refund_fee"],
                ["refund_success_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
            };
            _refunds.Add(refund);
            order["trade_state"] = "REFUND";
            return Success(("appid", order["appid"]), ("mch_id", _mchId), ("transaction_id", refund["transaction_id"]), ("out_trade_no", refund["out_trade_no"]),
                ("out_refund_no", refund["out_refund_no"]), ("refund_id", refund["refund_id"]), ("refund_fee", refund["refund_fee"]),
                ("total_fee", order["total_fee"]), ("fee_type", order["fee_type"]), ("cash_fee", order["total_fee"]), ("cash_refund_fee", refund["refund_fee"]));
        }

        private object RefundQuery(Dictionary<string, string> fields)
        {
            var refunds = _refunds.Where(x => fields.Any(f => f.Value != "" && f.Key is "transaction_id" or "out_trade_no" or "out_refund_no" or "refund_id" && x[f.Key] == f.Value)).ToList();
            if (refunds.Count == 0)
            {
                return Fail("REFUNDNOTEXIST", "退款订单查询失败");
            }
            var reply = Success(("appid", fields.GetValueOrDefault("appid", "")), ("mch_id", _mchId), ("transaction_id", refunds[0]["transaction_id"]),
                ("out_trade_no", refunds[0]["out_trade_no"]), ("refund_count", refunds.Count.ToString()));
            for (var i = 0; i < refunds.Count; i++)
            {
                reply["out_refund_no_" + i] = refunds[i]["out_refund_no"];
                reply["refund_id_" + i] = refunds[i]["refund_id"];
                reply["refund_fee_" + i] = refunds[i]["refund_fee"];
                reply["refund_channel_" + i] = "ORIGINAL";
                reply["refund_status_" + i] = "SUCCESS";
                // The channel, status and receiving account are fixed in this stub, whatever the
                // order.
                reply["refund_recv_accout_" + i] = "支付用户的零钱";
                reply["refund_success_time_" + i] = refunds[i]["refund_success_time"];
            }
            return reply;
        }

        /// <summary>
        /// The day's payments in the platform's CSV form, each field behind a backtick.
        /// </summary>
        private object DownloadBill(Dictionary<string, string> fields)
        {
            var paid = _orders.Where(x => x.TryGetValue("time_end", out var timeEnd) && timeEnd.StartsWith(fields["bill_date"])).ToList();
            if (paid.Count == 0)
            {
                return new Dictionary<string, string> { ["return_code"] = "FAIL", ["return_msg"] = "No Bill Exist" };
            }
            static string Yuan(decimal fen) => (fen / 100m).ToString("0.00", CultureInfo.InvariantCulture);
            static string Row(params string[] values) => string.Join(",", values.Select(x => "`" + x));
            var bill = new StringBuilder(BillHeader + "\r\n");
            decimal total = 0, refunds = 0, fees = 0;
            foreach (var order in paid)
            {
                var fen = decimal.Parse(order["total_fee"]);
                var fee = Math.Round(fen / 100m * FeeRate, 5);
                total += fen;
                fees += fee;
                refunds += _refunds.Where(x => x["transaction_id"] == order["transaction_id"]).Sum(x => decimal.Parse(x["refund_fee"]));
                var time = DateTime.ParseExact(order["time_end"], "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                bill.Append(Row(time.ToString("yyyy-MM-dd HH:mm:ss"), order["appid"], _mchId, "0", "", order["transaction_id"], order["out_trade_no"], order["openid"],
                    order["trade_type"], "SUCCESS", "CFT", order["fee_type"], Yuan(fen), "0.00", "0", "0", "0.00", "0.00", "", "", order["body"], order["attach"],
                    fee.ToString("0.00000", CultureInfo.InvariantCulture), (FeeRate * 100).ToString("0.00", CultureInfo.InvariantCulture) + "%") + "\r\n");
            }
            bill.Append("总交易单数,总交易额,总退款金额,总代金券或立减优惠退款金额,手续费总金额\r\n");
            bill.Append(Row(paid.Count.ToString(), Yuan(total), Yuan(refunds), "0.00", fees.ToString("0.00000", CultureInfo.InvariantCulture)) + "\r\n");
            return bill.ToString();
        }

        /// <summary>
        /// The rate, to CNY, scaled by 10^8.
        /// </summary>
        private object ExchangeRate(Dictionary<string, string> fields)
        {
            // This stub uses a fixed table instead of the platform's daily rates, so every date
            // gives the same rate.
            var rates = new Dictionary<string, long> { ["CNY"] = 100000000, ["USD"] = 710250000, ["HKD"] = 91230000 };
            if (!rates.TryGetValue(fields["fee_type"], out var rate))
            {
                return Fail("PARAM_ERROR", "fee_type");
            }
            return Success(("appid", fields.GetValueOrDefault("appid", "")), ("mch_id", _mchId), ("sub_mch_id", fields.GetValueOrDefault("sub_mch_id", "")),
                ("fee_type", fields["fee_type"]), ("rate", rate.ToString()), ("rate_time", fields["date"] + "000000"));
        }

        private static readonly string[] SubMerchantFields = { "merchant_name", "merchant_shortname", "office_phone", "contact_name", "contact_phone", "contact_email", "business_category", "merchant_remark", "website", "merchant_introduction" };

        private object AddSubMerchant(Dictionary<string, string> fields)
        {
            if (fields.GetValueOrDefault("merchant_name", "") == "" || fields.GetValueOrDefault("merchant_shortname", "") == "")
            {
                return Fail("PARAM_ERROR", "merchant_name");
            }
            var subMerchant = SubMerchantFields.ToDictionary(x => x, x => fields.GetValueOrDefault(x, ""));
            subMerchant["sub_mch_id"] = (1900000000 + ++_sequence).ToString();
            _subMerchants.Add(subMerchant);
            return Success(("mch_id", _mchId), ("sub_mch_id", subMerchant["sub_mch_id"]));
        }

        private object QuerySubMerchant(Dictionary<string, string> fields)
        {
            var id = fields.GetValueOrDefault("sub_mch_id", "");
            var found = _subMerchants.Where(x => id == "" || x["sub_mch_id"] == id).ToList();
            if (found.Count == 0)
            {
                return Fail("NOT_FOUND", "子商户不存在");
            }
            var reply = Success(("mch_id", _mchId), ("total", found.Count.ToString()));
            for (var i = 1; i <= found.Count; i++)
            {
                foreach (var field in found[i - 1])
                {
                    reply[field.Key + "_" + i] = field.Value;
                }
            }
            return reply;
        }

        private object Transfer(Dictionary<string, string> fields)
        {
            if (_transfers.Any(x => x["partner_trade_no"] == fields["partner_trade_no"]))
            {
                return Fail("PARAM_ERROR", "商户订单号重复");
            }
            var transfer = new Dictionary<string, string>
            {
                ["appid"] = fields["mch_appid"],
                ["partner_trade_no"] = fields["partner_trade_no"],
                ["payment_no"] = NextId("1000"),
                ["openid"] = fields["openid"],
                ["transfer_name"] = fields.GetValueOrDefault("re_user_name", ""),
                ["payment_amount"] = fields["amount"],
                ["desc"] = fields.GetValueOrDefault("desc", ""),
                ["transfer_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
            };
            _transfers.Add(transfer);
            return Success(("mch_appid", transfer["appid"]), ("mchid", _mchId), ("device_info", fields.GetValueOrDefault("device_info", "")),
                ("partner_trade_no", transfer["partner_trade_no"]), ("payment_no", transfer["payment_no"]), ("payment_time", transfer["transfer_time"]));
        }

        private object TransferInfo(Dictionary<string, string> fields)
        {
            var transfer = _transfers.FirstOrDefault(x => x["partner_trade_no"] == fields["partner_trade_no"]);
            if (transfer == null)
            {
                return Fail("NOT_FOUND", "指定单号数据不存在");
            }
            return Success(("appid", transfer["appid"]), ("mch_id", _mchId), ("partner_trade_no", transfer["partner_trade_no"]), ("detail_id", transfer["payment_no"]),
                ("status", "SUCCESS"), ("openid", transfer["openid"]), ("transfer_name", transfer["transfer_name"]), ("payment_amount", transfer["payment_amount"]),
                ("transfer_time", transfer["transfer_time"]), ("payment_time", transfer["transfer_time"]), ("desc", transfer["desc"]));
        }

        /// <summary>
        /// Splits a paid order among receivers that were added before; the shares may not pass
        /// the order's amount.
        /// </summary>
        private object ProfitSharing(Dictionary<string, string> fields)
        {
            var order = _orders.FirstOrDefault(x => x["transaction_id"] == fields["transaction_id"] && x.ContainsKey("time_end"));
            if (order == null)
            {
                return Fail("ORDERNOTEXIST", "订单不存在");
            }
            var receivers = JsonDocument.Parse(fields["receivers"]).RootElement.EnumerateArray().ToList();
            if (receivers.Any(x => !_receivers.Contains(x.GetProperty("type").GetString() + ":" + x.GetProperty("account").GetString())))
            {
                return Fail("RECEIVER_INVALID", "分账接收方不存在");
            }
            if (receivers.Sum(x => x.GetProperty("amount").GetInt64()) > long.Parse(order["total_fee"]))
            {
                return Fail("NOT_ENOUGH", "分账金额超过订单金额");
            }
            return Success(("appid", fields.GetValueOrDefault("appid", "")), ("mch_id", _mchId), ("transaction_id", order["transaction_id"]),
                ("out_order_no", fields["out_order_no"]), ("order_id", NextId("3000")));
        }

        private object AddReceiver(Dictionary<string, string> fields)
        {
            var receiver = JsonDocument.Parse(fields["receiver"]).RootElement;
            var account = receiver.GetProperty("type").GetString() + ":" + receiver.GetProperty("account").GetString();
            if (!_receivers.Contains(account))
            {
                _receivers.Add(account);
            }
            return Success(("appid", fields.GetValueOrDefault("appid", "")), ("mch_id", _mchId), ("receiver", fields["receiver"]));
        }
    }
}
