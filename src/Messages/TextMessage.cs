/*
 * Text message that adds a Content element after the base envelope when written, and reads Content
 * back when parsed.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Sellaro.Weixin.Messages
{
    /// <summary>
    /// 消息实体类：文本消息请求
    /// </summary>
    public class TextMessage : UserMessage
    {
        public string Content { get; set; }

        protected override IEnumerable<object> CreateXmlChildren()
        {
            yield return new XElement("Content", Content);
        }

        protected override void ConvertFromXml(XElement element)
        {
            // A missing Content element yields null here rather than an exception.
            Content = (string)element.Element("Content");//用户发送的消息内容
        }

        public TextMessage()
            : base("text")
        {
        }
    }
}
