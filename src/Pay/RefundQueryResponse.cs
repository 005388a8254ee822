/*
 * Parses a refund-query reply into header fields plus one RefundItem per refund. The return code
 * and message are read first, and everything else, including the list, is filled only on SUCCESS.
 * Refund entries arrive as flat elements suffixed with an index, and refund_count says how many
 * indexes to read.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Sellaro.Utility;

namespace Sellaro.Weixin.Pay {
    public class RefundQueryResponse : Sellaro.Xml.IXmlDeserializableObject, ISingable {


        /// <summary>
        /// One refund from the reply, built from the elements that carry the same numeric suffix.
        /// </summary>
        public class RefundItem {
            public string OutRefundNo { get; set; }
            public string RefundId { get; set; }
            public string RefundChannel { get; set; }
            public RefundState RefundStatus { get; set; }
            public string RefundRecvAccout { get; set; }
            public DateTime? RefundSuccessTime { get; set; }
        }

        public void FromXml(XElement data) {
            // An absent or unmatched return_code becomes FAIL, which leaves every later property
            // at its default and Items empty.
            ReturnCode = data.Element("return_code", ReturnCode.FAIL.ToString()).ToEnum<ReturnCode>(true, ReturnCode.FAIL);
            ReturnMessage = (string)data.Element("return_msg");
            if (ReturnCode == ReturnCode.SUCCESS) {

                AppId = (string)data.Element("appid");

                MerchantId = (string)data.Element("mch_id");
                SubAppId = (string)data.Element("sub_appid");
                SubMerchantId = (string)data.Element("sub_mch_id");
                Nonce = (string)data.Element("nonce_str");
                // result_code falls back to FAIL when it is missing or unrecognised.
                ResultCode = data.Element("result_code", WeixinApiResult.FAIL.ToString()).ToEnum<WeixinApiResult>(true, WeixinApiResult.FAIL);
                // The code is matched as sent, so INVALID_TRANSACTIONID finds the member of that
                // name. A missing err_code falls back to Success.
                ErrCode = ((string)data.Element("err_code") ?? string.Empty).ToEnum<RefundQueryError>(true, RefundQueryError.Success);
                ErrCodeDes = (string)data.Element("err_code_des");
                // A missing element gives null here, the same as the string casts above.
                TransactionId = data.Element("transaction_id")?.Value;
                OutTradeNo = data.Element("out_trade_no")?.Value;
                // Rate defaults to 1 when absent and is not rescaled, unlike the exchange-rate
                // reply.
                Rate = data.Element("rate", 1m);
                RefundCount = data.Element("refund_count", 0);
                // With refund_count 2 this reads out_refund_no_0, refund_id_0 and so on, then the
                // same names ending in _1. An index with no matching elements yields an item with
                // null strings, and an unmatched status becomes Refundclose.
                for (int i = 0; i < RefundCount; i++) {
                    var item = new RefundItem()
                    {
                        OutRefundNo = (string)data.Element("out_refund_no_" + i),
                        RefundId = (string)data.Element("refund_id_" + i),

                        RefundChannel = (string)data.Element("refund_channel_" + i),
                        RefundStatus = data.Element("refund_status_" + i).ToEnum<RefundState>(true, RefundState.Refundclose),
                        RefundRecvAccout = (string)data.Element("refund_recv_accout_" + i),
                        RefundSuccessTime = data.Element("refund_success_time_" + i).ToDateTime(),
                    };

                    // Items is never cleared, so calling FromXml twice on one object appends the
                    // second reply's entries after the first.
                    Items.Add(item);
                }              
            }
        }

        /// <summary>
        /// 退款数量
        /// </summary>
        public int RefundCount {
            get; set;
        }
        public decimal Rate {
            get; set;
        }

        /// <summary>
        /// 返回消息
        /// </summary>
        public string ReturnMessage { get; set; }

        /// <summary>
        /// 业务返回码
        /// </summary>
        public ReturnCode ReturnCode { get; set; }
        /// <summary>
        /// 公众ID
        /// </summary>
        public string AppId { get; set; }
        /// <summary>
        /// 子公众ID
        /// </summary>
        public string SubAppId { get; set; }
        /// <summary>
        /// 商户ID
        /// </summary>

        public string MerchantId { get; set; }
        /// <summary>
        /// 子商户ID
        /// </summary>

        public string SubMerchantId { get; set; }
        /// <summary>
        /// 随机数
        /// </summary>
        public string Nonce { get; set; }


        /// <summary>
        /// 调用结果
        /// </summary>
        public WeixinApiResult ResultCode { get; set; }

        /// <summary>
        /// 错误代码
        /// </summary>
        public RefundQueryError ErrCode { get; set; }

        /// <summary>
        /// 错误代码描述
        /// </summary>
        public string ErrCodeDes { get; set; }


        /// <summary>
        /// 微信单号
        /// </summary>
        public string TransactionId { get; set; }

        /// <summary>
        /// 商户单号
        /// </summary>
        public string OutTradeNo { get; set; }

        /// <summary>
        /// Starts as an empty list, so it is never null, even when the reply failed.
        /// </summary>
        public List<RefundItem> Items { get; set; } = new List<RefundItem>();
    }
}
