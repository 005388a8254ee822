/*
 * Reads a subscribe event from its XML message, converting CreateTime from Unix seconds to local
 * time and cutting the scene prefix off EventKey.
 */
using Sellaro.Xml;
using System;
using System.Xml.Linq;

namespace Sellaro.Weixin
{
    public class SubscribeEventMessage : IRequestMessage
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
            this.Ticket = (string)element.Element("Ticket");
            this.FromUserName = (string)element.Element("FromUserName");
            var eventKey = (string)element.Element("EventKey");
            var dt = DateTime.UnixEpoch;
            // Throws if CreateTime is missing or not an integer, since the explicit int cast needs
            // a value.
            dt = dt.AddSeconds((int)element.Element("CreateTime"));
            this.CreateTime = dt.ToLocalTime();
            // An absent or empty EventKey leaves the property null. Otherwise the first eight
            // characters are dropped without being checked, so qrscene_123 becomes 123, and a
            // shorter non-empty key makes Substring throw.
            if (!string.IsNullOrEmpty(eventKey))
            {
                this.EventKey = eventKey.Substring("qrscene_".Length);
            }
        }
    }
}
