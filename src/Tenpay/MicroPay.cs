/*
 * Describes a code-scan payment request and turns it into the flat xml body sent to the payment
 * API. Each property becomes one child element in a fixed order, and a null property still yields
 * an empty element. No sign element is written here.
 */
using Sellaro.Utility;
using Sellaro.Xml;
using System;
using System.Xml.Linq;

namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// 刷卡支付请求
    /// </summary>
	public class MicroPay : IXmlSerializableObject, ISingable
    {
        /// <summary>
        /// Sent as appid, with SubAppId and SubMerchantId filling the sub_appid and sub_mch_id
        /// elements beside it.
        /// </summary>
        public string AppId { get; set; }
        /// <summary>
        /// 子公众账号ID
        /// </summary>
        public string SubAppId { get; set; }
        public string MerchantId { get; set; }
        /// <summary>
        /// 子商户号
        /// </summary>
        public string SubMerchantId { get; set; }
        public string DeviceInfo { get; set; }
        /// <summary>
        /// Written as nonce_str; nothing in this class generates it, so the caller must set it.
        /// </summary>
        public string Nonce { get; set; }

        /// <summary>
        /// 商品描述
        /// </summary>
        public string Body { get; set; }
        /// <summary>
        /// 微信支付回调时附带的附加数据
        /// </summary>
        public string Attach { get; set; }
        /// <summary>
        /// 商户订单号
        /// </summary>
        public string OutTradeNo { get; set; }
        /// <summary>
        /// 订单金额
        /// </summary>
        public decimal TotalFee { get; set; }
        /// <summary>
        /// 符合ISO 4217标准的三位字母代码，默认CNY
        /// </summary>
        public FeeType FeeType { get; set; } = FeeType.CNY;
        /// <summary>
        /// 订单生成的机器IP
        /// </summary>
        public string BillCreateIp { get; set; }
        /// <summary>
        /// 订单优惠标记
        /// </summary>
        public string GoodsTag { get; set; }
        /// <summary>
        /// 扫码支付授权码，设备读取用户微信中的条码或者二维码信息（注：用户刷卡条形码规则：18位纯数字，以10、11、12、13、14、15开头）
        /// </summary>
        public string AuthCode { get; set; }
        /// <summary>
        /// 门店信息
        /// {"store_id": "", "store_name":""}
        /// </summary>            
        public string SceneInfo { get; set; }

        /// <summary>
        /// TotalFee is held in yuan but sent as whole fen: 12.34 becomes 1234. Convert.ToInt32
        /// rounds half to even, so 0.125 gives 12.5 and then 12.
        /// </summary>
        public XElement ToXml()
        {
            // fee_type is the enum name in upper case, so the default sends CNY; other nulls such
            // as attach or goods_tag go out as empty elements.
            return new XElement("xml",
                new XElement("appid",AppId),
                new XElement("sub_appid",SubAppId),
                new XElement("mch_id",MerchantId),
                new XElement("sub_mch_id",SubMerchantId),
                new XElement("device_info",DeviceInfo),
                new XElement("nonce_str",Nonce),
                new XElement("body",Body),
                new XElement("attach",Attach),
                new XElement("out_trade_no",OutTradeNo),
                new XElement("total_fee",Convert.ToInt32(TotalFee*100)),
                new XElement("fee_type",this.FeeType.ToString().ToUpperInvariant()),
                new XElement("spbill_create_ip",BillCreateIp),
                new XElement("goods_tag",GoodsTag),
                new XElement("auth_code",AuthCode),
                new XElement("scene_info",SceneInfo)
                );
        }
    }
}
