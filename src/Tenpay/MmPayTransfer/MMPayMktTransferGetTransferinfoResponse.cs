/*
 * Holds the details of a transfer query reply. OnFromXml overrides the TenpayResponse hook and
 * copies each reply element into a property. Along the way it converts the status to an enum, the
 * amount from cents, and the two times to DateTime values.
 */
using System;
using System.Xml.Linq;
using Sellaro.Utility;

namespace Sellaro.Weixin.Tenpay.MmPayTransfer
{
    public class MMPayMktTransferGetTransferinfoResponse : TenpayResponse, ISingable
    {
        /// <summary>
        /// 转账时间
        /// </summary>
        public DateTime TransferTime { get; set; }

        /// <summary>
        /// 付款金额
        /// </summary>
        public decimal PaymentAmount { get; set; }

        /// <summary>
        /// 转账名称
        /// </summary>
        public string TransferName { get; set; }

        /// <summary>
        /// 收款用户openid
        /// </summary>
        public string OpenId { get; set; }

        /// <summary>
        /// 失败原因
        /// </summary>
        public string Reason { get; set; }

        /// <summary>
        /// 转账状态
        /// </summary>
        public MMPayMktTransferGetTransferStatus Status { get; set; }

        /// <summary>
        /// 微信转账单号
        /// </summary>
        public string DetailId { get; set; }

        /// <summary>
        /// 支付成功的时间
        /// </summary>
        public DateTime? PaymentTime { get; set; }

        /// <summary>
        /// 商户单号
        /// </summary>
        public string PartnerTradeNo { get; set; }

        /// <summary>
        /// 随机字符串
        /// </summary>
        public string NonceStr { get; set; }

        /// <summary>
        /// 微信分配的终端设备号
        /// </summary>
        public string DeviceInfo { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string MerchantId { get; set; }

        /// <summary>
        /// 公众账号id
        /// </summary>
        public string AppId { get; set; }

        protected override void OnFromXml(XElement data)
        {
            AppId = data.Element("appid", "");
            MerchantId = data.Element("mch_id", "");
            DetailId = data.Element("detail_id", "");
            // FAILED is passed as the fallback for status text that does not convert.
            Status = data.Element("status", "").ToEnum(true, MMPayMktTransferGetTransferStatus.FAILED);
            Reason = data.Element("reason", "");
            OpenId = data.Element("openid", "");
            TransferName = data.Element("transfer_name", "");
            // payment_amount is an integer count of cents, so 1234 becomes 12.34; dividing by the
            // decimal 100.0m keeps the result exact. An empty or non-integer payment_amount makes
            // Convert.ToInt32 throw a FormatException.
            PaymentAmount = Convert.ToInt32(data.Element("payment_amount", "")) / 100.0m;
            NonceStr = data.Element("nonce_str", "");
            // transfer_time is required. If ToDateTime yields null, taking .Value throws
            // InvalidOperationException, and parsing stops before PartnerTradeNo and PaymentTime
            // are set.
            TransferTime = data.Element("transfer_time", "").ToDateTime().Value;
            PartnerTradeNo = data.Element("partner_trade_no", "");
            // PaymentTime takes whatever nullable result ToDateTime gives, with no .Value check.
            PaymentTime = data.Element("payment_time", "").ToDateTime();

        }
    }
}
