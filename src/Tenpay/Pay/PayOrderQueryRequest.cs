/*
 * Builds the XML body for querying one payment order and maps the reply into typed fields.
 * PayOrderQueryRequest.ToXml supplies the unsigned body, which TenpayClient.ExecuteXml or
 * PostAsync signs and posts to the address from GetUri or GetRequestUrl. The reply passes through
 * TenpayResponse.FromXml, which calls OnFromXml here only when both return_code and result_code
 * report SUCCESS, so on any failure the order fields keep their defaults.
 */
using System;
using System.Xml.Linq;
using Sellaro.Utility;

namespace Sellaro.Weixin.Tenpay.Pay
{
    /// <summary>
    /// Implements IPostRequest as well, so it can go through TenpayClient.PostAsync, which needs
    /// GetRequestUrl plus the IXmlSerializableObject inherited from XmlTenpayRequest.
    /// </summary>
    public class PayOrderQueryRequest : XmlTenpayRequest<PayOrderQueryResponse>, IPostRequest<PayOrderQueryResponse>
    {
        public string AppId { get; set; }
        public string SubAppId { get; set; }
        public string MerchantId { get; set; }
        public string SubMerchantId { get; set; }
        public string Nonce { get; set; }
        public string OutTradeNo { get; set; }
        public string TransactionId { get; set; }
        
        public override XElement ToXml()
        {
            // The five base elements are always written, and a null property gives an empty
            // element: an order looked up only by OutTradeNo still sends an empty transaction_id.
            var xml = new XElement("xml",
                new XElement("appid", AppId),
                new XElement("mch_id", MerchantId),
                new XElement("nonce_str", Nonce),
                new XElement("out_trade_no", OutTradeNo),
                new XElement("transaction_id", TransactionId));
            // The sub-merchant fields are appended after the base elements only when set, so a
            // plain merchant query carries no empty sub_appid or sub_mch_id.
            if (!string.IsNullOrEmpty(SubAppId))
            {
                xml.SetElementValue("sub_appid", SubAppId);
            }
            if (!string.IsNullOrEmpty(SubMerchantId))
            {
                xml.SetElementValue("sub_mch_id", SubMerchantId);
            }

            return xml;
        }

        public override string GetUri()
        {
            return "https://api.mch.weixin.qq.com/pay/orderquery";
        }

        public string GetRequestUrl()
        {
            return GetUri();
        }
    }

    /// <summary>
    /// Marked ISingable, so TenpayClient.ParseXml compares the sign element with one recomputed
    /// from the API key before filling this object.
    /// </summary>
    public class PayOrderQueryResponse : TenpayResponse, ISingable
    {
        protected override void OnFromXml(XElement data)
        {
            AppId = data.Element("appid","");
            MerchantId = data.Element("mch_id", "");
            SubAppId = data.Element("sub_appid", "");
            SubMerchantId = data.Element("sub_mch_id", "");
            
            DeviceInfo = data.Element("device_info", "");
            Nonce = data.Element("nonce_str", "");
            OpenId = data.Element("openid", "");
            IsSubscribe = data.Element("is_subscribe", "N") == "Y";
            
            SubIsSubscribe = data.Element("sub_is_subscribe", "N") == "Y";
            SubOpenId = data.Element("sub_openid", "");
            BankType = data.Element("bank_type", "");
            // Amounts arrive as integers and are divided by 100, so a total_fee of 1234 becomes
            // 12.34m; 0 is passed as the default for a missing element.
            TotalFee = data.Element("total_fee", 0) / 100m;
            // The fee type text is parsed into FeeType, with CNY given as the fallback value.
            FeeType = data.Element("fee_type", FeeType.CNY.ToString()).ToEnum(true, FeeType.CNY);
            CashFee = data.Element("cash_fee", 0) / 100m;
            CashFeeType = data.Element("cash_fee_type", FeeType.CNY.ToString()).ToEnum(true, FeeType.CNY);


            // These three use the null-conditional Value, so an absent element leaves the property
            // null rather than empty.
            TransactionId = data.Element("transaction_id")?.Value;
            OutTradeNo = data.Element("out_trade_no")?.Value;
            Attach = data.Element("attach")?.Value;
            // DateTime.Now is passed as the default for a missing time_end.
            TimeEnd = data.Element("time_end", DateTime.Now, DateTimeFormat.SingleText);

            Rate = data.Element("rate", 1m);
            
            // A trade_state that does not map to TradeState is read as PayError.
            TradeState = data.Element("trade_state","").ToEnum(true, TradeState.PayError);
            TradeStateDesc = data.Element("trade_state_desc", "");

        }
        
        public string AppId { get; set; }
        public string SubAppId { get; set; }
        public string MerchantId { get;  set; }
        public string SubMerchantId { get;  set; }

        public string Nonce { get; set; }

        public string DeviceInfo { get; set; }
        public TradeState TradeState { get; set; }
        public string TradeStateDesc { get; set; }

        public string OpenId { get; set; }
        public bool IsSubscribe { get; set; }

        public string SubOpenId { get; set; }
        public bool SubIsSubscribe { get; set; }
        public string BankType { get; set; }
        public decimal TotalFee { get; set; }

        public FeeType FeeType { get; set; }
        public FeeType CashFeeType { get; set; }
        public decimal CashFee { get; set; }

        public string TransactionId { get; set; }
        public string OutTradeNo { get; set; }
        public string Attach { get; set; }
        public DateTime TimeEnd { get; set; }
        public decimal Rate { get; set; }
    }
}
