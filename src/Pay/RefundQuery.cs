/*
 * Builds the xml body of a refund query. TenpayClient.RefundQueryAsync signs this body and posts
 * it without a certificate, and it fills in nothing itself, so the caller must set the app,
 * merchant and nonce here.
 */
using Sellaro.Xml;
using System.Xml.Linq;

namespace Sellaro.Weixin.Pay {
    /// <summary>
    /// Implements ISingable as well as the xml interface, but the signature is added by
    /// TenpayClient, not by this class.
    /// </summary>
    public class RefundQuery : IXmlSerializableObject, ISingable {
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
        /// 商户单号
        /// </summary>
        public string OutTradeNo { get; set; }

        /// <summary>
        /// 微信单号
        /// </summary>
        public string TransactionId { get; set; }

        /// <summary>
        /// 商户退款单号
        /// </summary>
        public string OutRefundNo { get; set; }

        /// <summary>
        /// 微信退款单号
        /// </summary>
        public string RefundId { get; set; }

        /// <summary>
        /// 偏移量, 当部分退款次数超过10次时可使用, 表示返回的查询结果从这个偏移量开始取记录;可为空
        /// </summary>
        public int? Offset { get; set; }




        /// <summary>
        /// Emits all ten elements every time. A null property becomes an empty element such as
        /// &lt;refund_id /&gt;, and Offset writes its number only when set, so 10 gives
        /// &lt;offset&gt;10&lt;/offset&gt;.
        /// </summary>
        public XElement ToXml() {
            return new XElement("xml",
                new XElement("appid", AppId),
                new XElement("sub_appid", SubAppId),
                new XElement("mch_id", MerchantId),
                new XElement("sub_mch_id", SubMerchantId),
                new XElement("nonce_str", Nonce),
                new XElement("out_trade_no", OutTradeNo),
                 new XElement("transaction_id",TransactionId),
                 new XElement("out_refund_no", OutRefundNo),
                new XElement("refund_id", RefundId),
                new XElement("offset", Offset)
                );
        }
    }
}
