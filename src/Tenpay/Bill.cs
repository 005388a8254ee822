using Sellaro.Sson;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// 订单详情
    /// </summary>
    public class BillDetail
    {
        /// <summary>
        /// Each property pairs a bill column header text with a sequence number. The numbers run 1
        /// to 24 without gaps, and the header text must match the bill's own. RefundType and
        /// RefundState are nullable so that rows without a refund can leave them unset. FeeRate
        /// alone carries a Newtonsoft.Json converter, which applies only when the row goes through
        /// JSON. BillSummary's fields, by contrast, are bound by position 0 to 4 with no header
        /// text.
        /// </summary>
        [SsonProperty("交易时间", 1)]
        public DateTime BillTime { get; set; }
        /// <summary>
        /// 公众账号id
        /// </summary>
        [SsonProperty("公众账号ID", 2)]
        public string AppId { get; set; }
        /// <summary>
        /// 商户号
        /// </summary>
        [SsonProperty("商户号", 3)]
        public string MerchantId { get; set; }
        /// <summary>
        /// 子商户号（服务商模式）
        /// </summary>
        [SsonProperty("子商户号", 4)]
        public string SubMerchantId { get; set; }
        /// <summary>
        /// 设备号
        /// </summary>
        [SsonProperty("设备号", 5)]
        public string DeviceNo { get; set; }
        /// <summary>
        /// 微信订单号
        /// </summary>
        [SsonProperty("微信订单号", 6)]
        public string TradeNo { get; set; }
        /// <summary>
        /// 商户订单号
        /// </summary>
        [SsonProperty("商户订单号", 7)]
        public string OutTradeNo { get; set; }
        /// <summary>
        /// 用户标识
        /// </summary>
        [SsonProperty("用户标识", 8)]
        public string UserOpenId { get; set; }
        /// <summary>
        /// 交易类型
        /// </summary>
        [SsonProperty("交易类型", 9)]
        public TradeType TradeType { get; set; }
        /// <summary>
        /// 交易状态
        /// </summary>
        [SsonProperty("交易状态", 10)]
        public TradeState TradeState { get; set; }
        /// <summary>
        /// 付款银行
        /// </summary>
        [SsonProperty("付款银行", 11)]
        public string BankCode { get; set; }
        /// <summary>
        /// 货币种类
        /// </summary>
        [SsonProperty("货币种类", 12)]
        public FeeType FeeType { get; set; }
        /// <summary>
        /// 总金额 
        /// </summary>
        [SsonProperty("总金额", 13)]
        public decimal TotalAmount { get; set; }
        /// <summary>
        /// 代金券或立减优惠金额
        /// </summary>
        [SsonProperty("代金券或立减优惠金额", 14)]
        public string Reserve1 { get; set; }
        /// <summary>
        /// 微信退款单号
        /// </summary>
        [SsonProperty("微信退款单号", 15)]
        public string RefoundTradeNo { get; set; }
        /// <summary>
        /// 商户退款单号
        /// </summary>
        [SsonProperty("商户退款单号", 16)]
        public string RefoundOutTradeNo { get; set; }
        /// <summary>
        /// 退款金额
        /// </summary>
        [SsonProperty("退款金额", 17)]
        public decimal RefoundAmount { get; set; }
        /// <summary>
        /// 代金券或立减优惠退款金额
        /// </summary>
        [SsonProperty("代金券或立减优惠退款金额", 18)]
        public decimal Reserve2 { get; set; }
        /// <summary>
        /// 退款类型
        /// </summary>
        [SsonProperty("退款类型", 19)]
        public WeixinRefundType? RefundType { get; set; }
        /// <summary>
        /// 退款状态
        /// </summary>
        [SsonProperty("退款状态", 20)]
        public TradeState? RefundState { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        [SsonProperty("商品名称", 21)]
        public string Goods { get; set; }
        /// <summary>
        /// 商户数据包
        /// </summary>
        [SsonProperty("商户数据包", 22)]
        public string Nonce { get; set; }
        /// <summary>
        /// 手续费
        /// </summary>
        [SsonProperty("手续费", 23)]
        public decimal Fee { get; set; }
        /// <summary>
        /// 费率
        /// </summary>
        [SsonProperty("费率", 24)]
        [JsonConverter(typeof(PercentStringConverter))]
        public decimal FeeRate { get; set; }
    }
    /// <summary>
    /// 订单汇总
    /// </summary>
    public class BillSummary
    {
        /// <summary>
        /// 总交易单数
        /// </summary>
        [SsonProperty(0, null)]
        public int TradeCount { get; set; }
        /// <summary>
        /// 总交易额
        /// </summary>
        [SsonProperty(1, null )]
        public decimal TradeMoney { get; set; }
        /// <summary>
        /// 总退款金额
        /// </summary>
        [SsonProperty(2, null)]
        public decimal RefundMoney { get; set; }
        /// <summary>
        /// 总代金券或立减优惠退款金额
        /// </summary>
        [SsonProperty(3, null)]
        public decimal Coupon { get; set; }
        /// <summary>
        /// 手续费总金额
        /// </summary>
        [SsonProperty(4, null)]
        public decimal Fee { get; set; }

        /// <summary>
        /// Details starts as an empty list, so rows can be added without a null check.
        /// </summary>
        public BillSummary()
        {
            Details = new List<BillDetail>();
        }

        public IList<BillDetail> Details { get; set; }
    }
}
