/*
 * Base for messages that are both read and written. ToXml writes the shared envelope fields and
 * then appends whatever the subclass yields from CreateXmlChildren. FromXml reads the two user
 * names and then hands the same element to ConvertFromXml. The message type is fixed by the
 * subclass constructor and is written first, as MsgType.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Sellaro;

namespace Sellaro.Weixin.Messages
{
    /// <summary>
    /// 消息实体类：基础消息类
    /// </summary>
    public abstract class UserMessage : IRequestMessage, IResponseMessage
    {
        protected abstract IEnumerable<object> CreateXmlChildren();

        private readonly string _messageType;

        protected abstract void ConvertFromXml(XElement element);

        public DateTime CreateTime { get; set; } = SystemClock.Now;

        public UserMessage(string messageType)
        {
            _messageType = messageType;
        }

        public string ToUserName { get; set; }

        public string FromUserName { get; set; }

        public XElement ToXml()
        {
            XElement element = new XElement("xml");
            element.Add(new XElement("MsgType", _messageType));
            element.Add(new XElement("ToUserName", ToUserName));
            element.Add(new XElement("FromUserName", FromUserName));

            // Whole seconds since 1970-01-01, with CreateTime treated as UTC and no conversion done;
            // 1970-01-02 00:00 gives 86400. Any fraction of a second is dropped.
            element.Add(new XElement("CreateTime", (long)(CreateTime - DateTime.UnixEpoch).TotalSeconds));
            foreach (var child in CreateXmlChildren())
            {
                element.Add(child);
            }

            return element;
        }

        /// <summary>
        /// Only ToUserName and FromUserName are read here. MsgType and CreateTime in the input are
        /// ignored, so CreateTime keeps the value it was given at construction.
        /// </summary>
        public void FromXml(XElement element)
        {
            ToUserName = (string)element.Element("ToUserName");
            FromUserName = (string)element.Element("FromUserName");

            ConvertFromXml(element);
        }
    }
}
