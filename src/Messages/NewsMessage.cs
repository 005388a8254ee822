/*
 * Builds a news reply inside the base message envelope, adding a count and the list of article
 * items; reading one back from XML is refused.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;

namespace Sellaro.Weixin.Messages
{
    public class NewsMessage : UserMessage
    {
        public List<NewMessageArticle> Articles { get; set; } = new List<NewMessageArticle>();

        public NewsMessage(string fromUserName, string toUserName)
            : base("news")
        {
            FromUserName = fromUserName;
            ToUserName = toUserName;
        }

        /// <summary>
        /// ArticleCount is taken from the list size at the time of the call, so two articles give
        /// 2, and the Articles element then holds two item children.
        /// </summary>
        protected override IEnumerable<object> CreateXmlChildren()
        {
            yield return new XElement("ArticleCount", Articles.Count);
            yield return new XElement("Articles", Articles.Select(x => x.ToXml()));
        }

        protected override void ConvertFromXml(XElement element)
        {
            throw new System.NotSupportedException("News messages cannot be read from XML.");
        }
    }
}
