using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Sellaro.Weixin.Pay;
using Sellaro.Weixin.Submerchant;
using Sellaro.Weixin.Tenpay;
using Sellaro.Weixin.Tenpay.MmPayTransfer;
using Sellaro.Weixin.Tenpay.Pay;
using Xunit;
using TenpayClient = Sellaro.Weixin.Tenpay.TenpayClient;

namespace Sellaro.Weixin.Tests
{
    [Collection("stand-in")]
    public class MerchantTests
    {
        private const string AppId = StandInServer.AppId;
        private const string MchId = StandInServer.MchId;
        private readonly StandInServer _server;
        private readonly TenpayClient _tenpay;

        public MerchantTests(StandInServer server)
        {
            _server = server;
            // Tenpay() with no argument gives a client set up for this server; the sign-error test
            // asks for one with a different key instead.
            _tenpay = server.Tenpay();
        }

        /// <summary>
        /// Prefix plus the first 20 hex digits of a dash-free GUID, e.g. "U" and 20 characters, so
        /// numbers stay unique across tests and runs on the shared server.
        /// </summary>
        private static string NewNo(string prefix) => prefix + Guid.NewGuid().ToString("N")[..20];

        /// <summary>
        /// The integer TotalFee counts hundredths: 1234 here is read back by the query as 12.34.
        /// </summary>
        private static PayUnifiedOrderRequest UnifiedOrder(string outTradeNo) => new PayUnifiedOrderRequest
        {
            AppId = AppId, MerchantName = MchId, Body = "goods", OutTradeNo = outTradeNo, FeeType = Tenpay.FeeType.CNY, TotalFee = 1234,
            BillCreatedIp = "127.0.0.1", NotifyUrl = "https://example.com/notify", TradeType = Tenpay.TradeType.NATIVE
        };

        /// <summary>
        /// Unlike the unified order, this request takes the amount as a decimal, e.g. 5.00m, and
        /// the responses report the same value.
        /// </summary>
        private Task<MicroPayResponse> MicroPayAsync(string outTradeNo, decimal yuan) => _tenpay.MicroPayAsync(new MicroPay
        {
            AppId = AppId, MerchantId = MchId, Nonce = "n1", Body = "goods", Attach = "a1", OutTradeNo = outTradeNo, TotalFee = yuan,
            FeeType = Tenpay.FeeType.CNY, BillCreateIp = "127.0.0.1", AuthCode = "134567890123456789"
        });

        [Fact]
        public async Task Unified_order_returns_a_prepay_id_and_the_query_reads_it_back()
        {
            var outTradeNo = NewNo("U");
            var order = await _tenpay.ExecuteXml(UnifiedOrder(outTradeNo));
            Assert.True(order.IsResultCodeSuccess());
            Assert.StartsWith("wx", order.PrepayId);

            var query = await _tenpay.ExecuteXml(new PayOrderQueryRequest { AppId = AppId, MerchantId = MchId, Nonce = "n", OutTradeNo = outTradeNo });
            // A unified order only creates the order and nothing pays it, so the query sees
            // NotPay.
            Assert.Equal(Tenpay.TradeState.NotPay, query.TradeState);
            Assert.Equal(12.34m, query.TotalFee);
            Assert.Equal(outTradeNo, query.OutTradeNo);
        }

        [Fact]
        public async Task Order_query_for_an_unknown_order_fails_with_its_err_code()
        {
            // An unknown order doesn't throw: the call returns normally, with FAIL as result code
            // and the reason in ErrCode.
            var query = await _tenpay.ExecuteXml(new PayOrderQueryRequest { AppId = AppId, MerchantId = MchId, Nonce = "n", OutTradeNo = "missing" });
            Assert.Equal("FAIL", query.ResultCode);
            Assert.Equal("ORDERNOTEXIST", query.ErrCode);
        }

        [Fact]
        public async Task Card_payment_refund_and_refund_query()
        {
            var outTradeNo = NewNo("M");
            // The one-second margin leaves room for a TimeEnd that carries only whole seconds.
            var before = DateTime.Now.AddSeconds(-1);
            var paid = await MicroPayAsync(outTradeNo, 5.00m);
            Assert.Equal(Tenpay.WeixinApiResult.SUCCESS, paid.ResultCode);
            Assert.Equal(5.00m, paid.TotalFee);
            Assert.StartsWith("4200", paid.TransactionId);
            Assert.InRange(paid.TimeEnd, before, DateTime.Now);
            // A MicroPay with no fee type set still writes CNY, so CNY is its default.
            Assert.Equal("CNY", (string)new MicroPay().ToXml().Element("fee_type"));

            // A partial refund, 2.00 of 5.00, found by the merchant's own order number.
            var refund = await _tenpay.RefundAsync(new Tenpay.RefundRequest
            {
                AppId = AppId, MerchantId = MchId, Nonce = "n", OutTradeNo = outTradeNo, OutRefundNo = "R" + outTradeNo, TotalFee = 5.00m, RefundFee = 2.00m
            });
            Assert.Equal(Tenpay.WeixinApiResult.SUCCESS, refund.ResultCode);
            Assert.StartsWith("5000", refund.RefundId);
            Assert.Equal(2.00m, refund.RefundFee);

            // Querying by order number lists refunds; the one just made must be the only item and
            // already succeeded.
            var refunds = await _tenpay.RefundQueryAsync(new Tenpay.RefundQuery { AppId = AppId, MerchantId = MchId, Nonce = "n", OutTradeNo = outTradeNo });
            var item = Assert.Single(refunds.Items);
            Assert.Equal(refund.RefundId, item.RefundId);
            Assert.Equal(Tenpay.RefundState.Success, item.RefundStatus);
            Assert.NotNull(item.RefundSuccessTime);

            // Parsed straight from XML with no server call, to check that the err_code text maps
            // onto the RefundQueryError value.
            var failed = new Tenpay.RefundQueryResponse();
            failed.FromXml(XElement.Parse("<xml><return_code>SUCCESS</return_code><result_code>FAIL</result_code><err_code>INVALID_TRANSACTIONID</err_code></xml>"));
            Assert.Equal(Tenpay.RefundQueryError.INVALID_TRANSACTIONID, failed.ErrCode);
        }

        [Fact]
        public async Task Bill_download_lists_the_days_payments_and_a_day_without_bill_is_null()
        {
            var outTradeNo = NewNo("B");
            await MicroPayAsync(outTradeNo, 1.00m);
            // The shared server's bill for today also holds payments from other tests, so this
            // payment is picked out by its order number; totals and counts must still agree across
            // all lines.
            var bill = await _tenpay.DownloadBill(new DownloadBillRequest { AppId = AppId, MerchantId = MchId, BillDate = DateTime.Now });
            Assert.Equal(1.00m, Assert.Single(bill.Details, x => x.OutTradeNo == outTradeNo).TotalAmount);
            Assert.Equal(bill.TradeCount, bill.Details.Count);
            Assert.Equal(bill.Details.Sum(x => x.TotalAmount), bill.TradeMoney);
            Assert.All(bill.Details, x => Assert.Equal(0.006m, x.FeeRate));

            // A day with no payments gives null rather than an empty bill.
            Assert.Null(await _tenpay.DownloadBill(new DownloadBillRequest { AppId = AppId, MerchantId = MchId, BillDate = new DateTime(2001, 1, 1) }));
        }

        [Fact]
        public async Task Exchange_rate_is_returned()
        {
            var rate = await _tenpay.QueryExchageRate(new Tenpay.QueryExchageRateRequest { AppId = AppId, MerchantId = MchId, FeeType = Tenpay.FeeType.USD, Date = DateTime.Today });
            Assert.Equal(Tenpay.ReturnCode.SUCCESS, rate.ReturnCode);
            Assert.Equal(7.1025m, rate.Rate);
        }

        [Fact]
        public async Task Sub_merchants_are_added_and_listed_through_both_clients()
        {
            // Added through the Tenpay client with AppId set, then listed by the new
            // SubMerchantId, which must give exactly one entry.
            var added = await _tenpay.AddInsititutionSub(new AddInsititutionSubRequest
            {
                AppId = AppId, MerchantName = "Shop One", MerchantShortname = "One", BusinessCategory = SubmerchantBusinessCategory.Food
            });
            Assert.Equal(ServiceResult.Success, added.ServiceResult);
            var listed = await _tenpay.QueryInsititutionsub(new QueryInsititutionsubRequest { AppId = AppId, SubMerchantId = added.SubMerchantId });
            Assert.Equal(SubmerchantBusinessCategory.Food, Assert.Single(listed.Submerchants).BusinessCategory);

            // MerchantClient takes app id, key, merchant id and certificate in its constructor, so
            // its requests below set neither AppId nor a filter.
            var merchant = new MerchantClient(AppId, StandInServer.ApiKey, MchId, _server.Cert, StandInServer.CertPassword, NullLogger<MerchantClient>.Instance);
            var second = await merchant.AddInsititutionSub(new AddInsititutionSubRequest { MerchantName = "Shop Two", MerchantShortname = "Two" });
            // An unfiltered list returns every sub-merchant on the server, including earlier ones,
            // so only containment is checked.
            var all = await merchant.QueryInsititutionsub(new QueryInsititutionsubRequest());
            Assert.Contains(all.Submerchants, x => x.SubMerchantId == second.SubMerchantId && x.MerchantName == "Shop Two");
        }

        [Fact]
        public async Task Transfer_is_paid_and_its_info_read_back()
        {
            var partnerTradeNo = NewNo("T");
            // Transfers and their lookups are sent with withCert: true.
            var paid = await _tenpay.ExecuteXml(new MMPayMktTransfersPromotionTransfersRequest
            {
                AppId = AppId, MerchantId = MchId, Nonce = "n", PartnerTradeNo = partnerTradeNo, OpenId = "o1", CheckName = false, Amount = 3.21m, Desc = "bonus", SpbillCreateIp = "127.0.0.1"
            }, withCert: true);
            Assert.StartsWith("1000", paid.PaymentNo);

            var info = await _tenpay.ExecuteXml(new MMPayMktTransferGetTransferinfoRequest { AppId = AppId, MerchantId = MchId, Nonce = "n", PartnerTradeNo = partnerTradeNo }, withCert: true);
            Assert.Equal(MMPayMktTransferGetTransferStatus.SUCCESS, info.Status);
            Assert.Equal(3.21m, info.PaymentAmount);
        }

        [Fact]
        public async Task Profit_sharing_receiver_is_added_then_shared_to()
        {
            var paid = await MicroPayAsync(NewNo("P"), 10.00m);
            var add = new PayProfitSharingAddReceiverRequest { AppId = AppId, MchId = MchId };
            add.SetReceiver(AddProfitSharingReceiver.Merchant("1900000099", AddProfitSharingReceiver.relation_type_STORE, "Store"));
            // The receiver comes back as JSON text, so it is checked by substring.
            var added = await _tenpay.ExecuteXml(add);
            Assert.True(added.IsResultCodeSuccess());
            Assert.Contains("\"account\":\"1900000099\"", added.Receiver);

            // The share refers to the card payment by its TransactionId, and its order number is
            // fresh.
            var share = new PayProfitSharingRequest { AppId = AppId, MchId = MchId, TransactionId = paid.TransactionId, OutOrderNo = NewNo("S") };
            share.SetReceivers(ProfitSharingReceiver.Merchant("1900000099", 300, "share"));
            // Profit sharing is sent with the certificate, like the transfers.
            var shared = await _tenpay.ExecuteXml(share, withCert: true);
            Assert.True(shared.IsResultCodeSuccess());
            Assert.Equal(paid.TransactionId, shared.TransactionId);
            Assert.StartsWith("3000", shared.OrderId);
        }

        [Fact]
        public async Task A_wrong_api_key_gets_the_sign_error()
        {
            // With a wrong key the server rejects the signature, and the client throws
            // WeixinException carrying the server's message rather than returning a response.
            var error = await Assert.ThrowsAsync<WeixinException>(() => _server.Tenpay("wrong-key").ExecuteXml(UnifiedOrder(NewNo("K"))));
            Assert.Equal("签名错误", error.Message);
        }

        [Fact]
        public async Task Pay_TenpayClient_orders_queries_and_refunds_through_its_own_requests()
        {
            var client = new Pay.TenpayClient(MchId, StandInServer.ApiKey, _server.Cert, StandInServer.CertPassword, _server.Services.GetRequiredService<ILoggerFactory>(),
                _server.Services.GetRequiredService<IWeixinHttpClient>(), _server.Services.GetRequiredService<ITenpayProxy>());
            var outTradeNo = NewNo("Q");
            // An integer fee of 100 comes back from the query as 1.00.
            var order = await client.UnifiedOrderAsync(new UnifiedOrderRequest
            {
                AppId = AppId, MerchantName = MchId, Body = "goods", OutTradeNo = outTradeNo, FeeType = Pay.FeeType.CNY, TotalFee = 100, TradeType = Pay.TradeType.NATIVE
            });
            Assert.StartsWith("wx", order.PrepayId);
            var query = await client.OrderQueryAsync(new PayOrderQueryRequest { AppId = AppId, MerchantId = MchId, Nonce = "n", OutTradeNo = outTradeNo });
            Assert.Equal(1.00m, query.TotalFee);

            var paid = await MicroPayAsync(NewNo("Q"), 2.00m);
            // This refund names the payment by TransactionId instead of OutTradeNo.
            var refund = await client.RefundAsync(new Pay.RefundRequest { AppId = AppId, MerchantId = MchId, Nonce = "n", TransactionId = paid.TransactionId, OutRefundNo = NewNo("R"), TotalFee = 2.00m, RefundFee = 0.50m });
            Assert.Equal(Pay.WeixinApiResult.SUCCESS, refund.ResultCode);
            Assert.Equal(0.50m, refund.RefundFee);

            var failed = new Pay.RefundQueryResponse();
            failed.FromXml(XElement.Parse("<xml><return_code>SUCCESS</return_code><result_code>FAIL</result_code><err_code>APPID_NOT_EXIST</err_code></xml>"));
            Assert.Equal(Pay.RefundQueryError.APPID_NOT_EXIST, failed.ErrCode);
        }

        /// <summary>
        /// Wraps a proxy and keeps the certificate from the last PostAsync; the other calls pass
        /// through and record nothing.
        /// </summary>
        private class CertRecorder : IWeixinProxy
        {
            public IWeixinProxy Inner { get; init; }
            public X509Certificate Cert { get; private set; }
            public Task<byte[]> GetBytesAsync(string url) => Inner.GetBytesAsync(url);
            public Task<string> GetAsync(string url) => Inner.GetAsync(url);
            public Task<byte[]> PostBytesAsync(string url, string data, X509Certificate cert = null) => Inner.PostBytesAsync(url, data, cert);

            public Task<string> PostAsync(string url, string data, X509Certificate cert = null)
            {
                Cert = cert;
                return Inner.PostAsync(url, data, cert);
            }
        }

        [Fact]
        public async Task PaymentClient_sets_its_app_id_and_returns_null_for_a_bad_notice_sign()
        {
            // No AppId is set on the request; the response's AppId matching shows that the client
            // fills it in.
            var client = new PaymentClient(AppId, StandInServer.ApiKey, _server.Cert, StandInServer.CertPassword, NullLogger<PaymentClient>.Instance, NullLogger<WebClientWeixinProxy>.Instance);
            var paid = await client.MicroPayAsync(new MicroPay { MerchantId = MchId, Nonce = "n", Body = "goods", OutTradeNo = NewNo("C"), TotalFee = 1.00m, AuthCode = "134567890123456789" });
            Assert.Equal(AppId, paid.AppId);

            // The recorder replaces the payment proxy so that the next post shows which
            // certificate the client passes down.
            var recorder = new CertRecorder { Inner = client.ProxyPayment };
            client.ProxyPayment = recorder;
            using var cert = X509CertificateLoader.LoadPkcs12(_server.Cert, StandInServer.CertPassword);
            var query = await client.PostAsync<PayOrderQueryRequest, PayOrderQueryResponse>(new PayOrderQueryRequest { MerchantId = MchId, Nonce = "n", OutTradeNo = paid.OutTradeNo }, cert);
            // The recorded certificate must be the same object that was handed to PostAsync.
            Assert.Equal((1.00m, cert), (query.TotalFee, recorder.Cert));

            // A notice whose sign doesn't verify yields null from ParseXml instead of an
            // exception.
            var notice = new XElement("xml", new XElement("return_code", "SUCCESS"), new XElement("out_trade_no", "x"), new XElement("sign", "BAD"));
            Assert.Null(client.ParseXml<Notify>(notice.ToString()));
        }
    }
}
