/*
 * Reads a scan event from its XML message into typed fields, turning CreateTime from Unix seconds
 * into local time.
 */
using Sellaro.Xml;
using System;
using System.Xml.Linq;

namespace Sellaro.Weixin
{
    public class ScanEventMessage : IRequestMessage
    {
        /// <summary>
        /// 开发者微信号
        /// </summary>
        public string ToUserName { get; set; }
        /// <summary>
        /// 发送方帐号（一个OpenID）
        /// </summary>
        public string FromUserName { get; set; }
        /// <summary>
        /// 消息创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// 事件KEY值
        /// </summary>
        public string EventKey { get; set; }
        /// <summary>
        /// 二维码的ticket，可用来换取二维码图片
        /// </summary>
        public string Ticket { get; set; }

        public void FromXml(XElement element)
        {
            this.ToUserName = (string)element.Element("ToUserName");
            // A missing string element becomes null through the explicit string cast.
            this.Ticket = (string)element.Element("Ticket");
            this.FromUserName = (string)element.Element("FromUserName");
            var eventKey = (string)element.Element("EventKey");
            var dt = DateTime.UnixEpoch;
            // The int cast throws when CreateTime is absent or not a number. A value of 60 gives
            // one minute past the Unix epoch in UTC, which ToLocalTime then shifts into the
            // server's zone.
            dt = dt.AddSeconds((int)element.Element("CreateTime"));
            this.CreateTime = dt.ToLocalTime();
            this.EventKey = eventKey;
        }
    }
}
