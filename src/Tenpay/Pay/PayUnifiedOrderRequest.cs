/*
 * Builds the body and endpoint for placing an order before payment. Each new instance gets a fresh
 * random nonce from its constructor, and CreateJsapi offers a preset for JSAPI orders. ToXml
 * writes every property as a child of an xml element in a fixed order, turning booleans, times and
 * enums into text along the way. PayUnifiedOrderResponse is the reply type.
 */
using System;
using System.Xml.Linq;
using Sellaro.Utility;

namespace Sellaro.Weixin.Tenpay.Pay
{
    public class PayUnifiedOrderRequest : XmlTenpayRequest<PayUnifiedOrderResponse>
    {

        /// <summary>
        /// Device info value that CreateJsapi assigns.
        /// </summary>
        public const String DeviceInfoWeb = "WEB";

        /// <summary>
        /// Guid format N gives 32 hex digits with no hyphens, so each request starts with its own
        /// nonce; a caller may still overwrite it.
        /// </summary>
        public PayUnifiedOrderRequest()
        {
            this.Nonce = Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Sets only the trade type and the device info. Ids, amount, order number, openid and the
        /// rest are left for the caller, and the nonce comes from the constructor.
        /// </summary>
        public static PayUnifiedOrderRequest CreateJsapi()
        {
            return new PayUnifiedOrderRequest { TradeType = TradeType.JSAPI, DeviceInfo = DeviceInfoWeb };
        }

        /// <summary>
        /// 公众账号ID
        /// </summary>
        public string AppId { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string MerchantName { get; set; }

        /// <summary>
        /// 子公众账号ID
        /// </summary>
        public string SubAppId { get; set; }

        /// <summary>
        /// 子商户号
        /// </summary>
        public string SubMerchantName { get; set; }

        /// <summary>
        /// 设备号
        /// </summary>
        public string DeviceInfo { get; set; }

        /// <summary>
        /// 随机字符串
        /// </summary>
        public string Nonce { get; set; }

        /// <summary>
        /// 商品描述
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// 商品详情
        /// </summary>
        public string Detail { get; set; }

        /// <summary>
        /// 附加数据
        /// </summary>
        public string Attach { get; set; }

        /// <summary>
        /// 商户订单号
        /// </summary>
        public string OutTradeNo { get; set; }

        /// <summary>
        /// 标价币种
        /// </summary>
        public FeeType FeeType { get; set; }

        /// <summary>
        /// 标价金额
        /// </summary>
        public int TotalFee { get; set; }

        /// <summary>
        /// 终端IP
        /// </summary>
        public string BillCreatedIp { get; set; }

        /// <summary>
        /// 交易起始时间
        /// </summary>
        public DateTime? TimeStart { get; set; }

        /// <summary>
        /// 交易结束时间
        /// </summary>
        public DateTime? TimeExpire { get; set; }

        /// <summary>
        /// 商品标记
        /// </summary>
        public string GoodsTag { get; set; }

        /// <summary>
        /// 通知地址
        /// </summary>
        public string NotifyUrl { get; set; }

        /// <summary>
        /// 交易类型
        /// </summary>
        public TradeType TradeType { get; set; }

        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// Written unchanged into limit_pay; a null value gives an empty element.
        /// </summary>
        public string LimitPay { get; set; }

        /// <summary>
        /// 用户标识
        /// </summary>
        public string OpenId { get; set; }

        /// <summary>
        /// 子用户标识
        /// </summary>
        public string SubOpenId { get; set; }

        /// <summary>
        /// 是否需要分账
        /// </summary>
        public bool ProfitSharing { get; set; }

        /// <summary>
        /// Null strings and unset times produce empty elements rather than being left out. TotalFee
        /// is an int sent unchanged, unlike the transfer request, which scales a decimal amount by
        /// 100. Times use yyyyMMddHHmmss, fourteen digits from year to second, with no time-zone
        /// conversion. FeeType and TradeType are written by enum name, and ProfitSharing as Y or N.
        /// MerchantName and SubMerchantName fill mch_id and sub_mch_id.
        /// </summary>
        public override XElement ToXml()
        {
            return new XElement("xml",
                new XElement("appid", AppId),
                new XElement("mch_id", MerchantName),
                new XElement("sub_appid", SubAppId),
                new XElement("sub_mch_id", SubMerchantName),
                new XElement("device_info", DeviceInfo),
                new XElement("nonce_str", Nonce),
                new XElement("body", Body),
                new XElement("detail", Detail),
                new XElement("attach", Attach),
                new XElement("out_trade_no", OutTradeNo),
                new XElement("fee_type", FeeType),
                new XElement("total_fee", TotalFee),
                new XElement("spbill_create_ip", BillCreatedIp),
                new XElement("time_start", TimeStart?.ToString("yyyyMMddHHmmss")),
                new XElement("time_expire", TimeExpire?.ToString("yyyyMMddHHmmss")),
                new XElement("profit_sharing", ProfitSharing?"Y":"N"),
                new XElement("goods_tag", GoodsTag),
                new XElement("notify_url", NotifyUrl),
                new XElement("trade_type", TradeType),
                new XElement("product_id", ProductId),
                new XElement("limit_pay", LimitPay),
                new XElement("openid", OpenId),
                new XElement("sub_openid", SubOpenId)
            );
        }

        /// <summary>
        /// The endpoint is the same for every trade type; the trade type itself travels in the
        /// body.
        /// </summary>
        public override string GetUri()
        {
            return "https://api.mch.weixin.qq.com/pay/unifiedorder";
        }
    }
}
