using Sellaro.Utility;
using Sellaro.Xml;
using System;
using System.Xml.Linq;

namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// 下载对账单请求
    /// </summary>
    public class DownloadBillRequest : IXmlSerializableObject, ISingable
    {
        /// <summary>
        /// Each request gets a fresh 32-character nonce, within the 32-character limit.
        /// </summary>
        public DownloadBillRequest()
        {
            Nonce =Guid.NewGuid().ToString("N");
        }
        /// <summary>
        /// 公众账号ID
        /// </summary>
        public string AppId { get; set; }
        /// <summary>
        /// 商户ID
        /// </summary>
        public string MerchantId { get; set; }

        /// <summary>
        /// 设备号
        /// </summary>        
        public string DeviceInfo { get; set; }
        /// <summary>
        /// 随机字符串
        /// 不长于32位
        /// </summary>
        public string Nonce { get; set; }

        /// <summary>
        /// 对账单日期
        /// 指定获取微信支付交易账单的日期
        /// </summary>
        public DateTime BillDate { get; set; }
        /// <summary>
        /// 账单类型
        /// 非必传参数，枚举值
        /// All ：返回当日所有订单信息(默认值)
        /// Success：返回当日成功支付的订单
        /// Refund：返回当日退款订单
        /// RechargeRefund：返回当日充值退款订单
        /// </summary>
        public ExternalBillType BillType { get; set; }
        /// <summary>
        /// 压缩账单
        /// GZIP：返回格式为.gzip的压缩包账单。不传则默认为数据流形式
        /// </summary>
        public TarType? TarType { get; set; }
        /// <summary>
        /// Null DeviceInfo or TarType still produce elements, but empty ones. bill_date is written
        /// as eight digits, year then month then day. bill_type is the upper-case enum name, but
        /// RechargeRefund becomes RECHARGE_REFUND.
        /// </summary>
        public XElement ToXml()
        {
            return new XElement("xml",new XElement("appid",AppId),
                new XElement("mch_id",MerchantId),
                new XElement("device_info",DeviceInfo),
                new XElement("nonce_str",Nonce),
                new XElement("bill_date",this.BillDate.ToString("yyyyMMdd")),
                new XElement("bill_type",BillType == ExternalBillType.RechargeRefund ? "RECHARGE_REFUND" : BillType.ToString().ToUpper()),
                new XElement("tar_type",this.TarType?.ToString()?.ToUpper()));
        }
    }
    /// <summary>
    /// 下载对账单响应
    /// </summary>
    public class DownloadBillResponse : IXmlDeserializableObject,ISingable
    {
        /// <summary>
        /// Only the return fields are read. A missing or unknown return_code becomes FAIL.
        /// </summary>
        public void FromXml(XElement data)
        {
            ReturnCode = StringUtility.ToEnum(XmlUtility.Element(data, "return_code", ReturnCode.FAIL.ToString()), true, ReturnCode.FAIL);
            ReturnMessage = XmlUtility.Element(data, "return_msg", "");
        }

        public string ReturnMessage { get; set; }
        public ReturnCode ReturnCode { get; set; }
    }
}
