/*
 * Parses a refund query reply. ReturnCode and ReturnMessage are always read. On SUCCESS the order
 * fields are read, and then refund_count decides how many numbered refund entries become
 * RefundItem objects in Items. Unmatched enum codes fall back to fixed values, such as Success for
 * ErrCode and Refundclose for a refund status.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Sellaro.Utility;
using Sellaro.Xml;

namespace Sellaro.Weixin.Tenpay
{
    public class RefundQueryResponse : IXmlDeserializableObject, ISingable
    {
        public void FromXml(XElement data)
        {
            ReturnCode = XmlUtility.Element(data, "return_code", WeixinApiResult.FAIL.ToString()).ToEnum(true, ReturnCode.FAIL);
            ReturnMessage = XmlUtility.Element(data, "return_msg");
            if (ReturnCode == ReturnCode.SUCCESS)
            {
                AppId = XmlUtility.Element(data, "appid");
                MerchantId = XmlUtility.Element(data, "mch_id");
                SubAppId = XmlUtility.Element(data, "sub_appid");
                SubMerchantId = XmlUtility.Element(data, "sub_mch_id");
                Nonce = XmlUtility.Element(data, "nonce_str");
                ResultCode = XmlUtility.Element(data, "result_code", WeixinApiResult.FAIL.ToString()).ToEnum(true, WeixinApiResult.FAIL);
                // The code is matched as sent, underscores kept. Success is the fallback value.
                ErrCode = XmlUtility.Element(data, "err_code").ToEnum(true, RefundQueryError.Success);
                ErrCodeDes = XmlUtility.Element(data, "err_code_des");
                TransactionId = data.Element("transaction_id")?.Value;
                OutTradeNo = data.Element("out_trade_no")?.Value;
                // A missing rate gives 1, not 0, unlike the exchange rate reply.
                Rate = XmlUtility.Element(data, "rate", 1M);
                // A missing refund_count gives 0, so no items are read. A negative count also
                // skips the loop.
                RefundCount = XmlUtility.Element(data, "refund_count", 0);
                // Entry fields carry a zero-based suffix: with refund_count 2, out_refund_no_0 and
                // out_refund_no_1 are read.
                for (var x = 0; x < RefundCount; x++)
                {
                    // Items is only appended to, so calling FromXml twice on the same object keeps
                    // the entries from the earlier call.
                    Items.Add(new RefundItem
                    {
                        OutRefundNo = XmlUtility.Element(data, "out_refund_no_" + x, ""),
                        RefundId = XmlUtility.Element(data, "refund_id_" + x),
                        RefundChannel = XmlUtility.Element(data, "refund_channel_" + x),
                        RefundStatus = XmlUtility.Element(data, "refund_status_" + x, "").ToEnum(true, RefundState.Refundclose),
                        RefundRecvAccout = XmlUtility.Element(data, "refund_recv_accout_" + x),
                        RefundSuccessTime= XmlUtility.Element(data, "refund_success_time_" + x,"").ToDateTime()

                    });
                }
            }
        }

        public int RefundCount { get; set; }
        public decimal Rate { get; set; }
        public string ReturnMessage { get; set; }

        public ReturnCode ReturnCode { get; set; }

        public string AppId { get; set; }
        public string SubAppId { get; set; } public string MerchantId { get; set; }
        public string SubMerchantId { get; set; }
        public string Nonce { get; set; }
        public WeixinApiResult ResultCode { get; set; }
        public RefundQueryError ErrCode { get; set; }
        public string ErrCodeDes { get; set; }
        
        public string TransactionId { get; set; }

        /// <summary>
        /// 商户订单号
        /// </summary>
        public string OutTradeNo { get; set; }

        /// <summary>
        /// Created with the object, so Items is not null after construction, even when ReturnCode
        /// is not SUCCESS.
        /// </summary>
        public List<RefundItem> Items { get; set; } = new List<RefundItem>();

        /// <summary>
        /// One refund entry, filled from the suffixed elements of a single index.
        /// </summary>
        public class RefundItem
        {
            public string OutRefundNo { get; set; }
            public string RefundId { get; set; }
            public string RefundChannel { get; set; }
            public RefundState RefundStatus { get; set; }
            public string RefundRecvAccout { get; set; }
            public DateTime? RefundSuccessTime { get; set; }
        }
    }
}
